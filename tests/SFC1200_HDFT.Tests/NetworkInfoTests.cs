using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using SFC1200_HDFT;
using Xunit;

/// <summary>
/// NetworkInfo as Login uses it, against the device stand-in, started anew for each test on
/// 127.0.0.1; nothing listens on 127.0.0.2.
/// </summary>
public class NetworkInfoTests : IDisposable
{
    const string IP = "127.0.0.1";
    readonly Process m_device;

    public NetworkInfoTests()
    {
        m_device = Process.Start(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "device.exe"), IP);
        // Tries up to 100 times, 100 ms apart, for about 10 s. The sleep sits in the increment, so
        // a successful try breaks without waiting. A port that never opens just lets the tests
        // fail on their asserts.
        for (int i = 0; i < 100; i++, Thread.Sleep(100))
        {
            try
            {
                new TcpClient(IP, 9898).Close();
                break;
            }
            catch (SocketException) { }
        }
    }

    public void Dispose()
    {
        m_device.Kill();
        // Waiting for exit makes sure this device is gone before the next test starts another on
        // the same address.
        m_device.WaitForExit();
    }

    /// <summary>
    /// Connects as 접속 does and gives the device's entry.
    /// </summary>
    static DeviceInfo Connect(string ip, out NetworkInfo networkInfo)
    {
        Dictionary<string, DeviceInfo> dicdeviceInfo = new Dictionary<string, DeviceInfo>();
        networkInfo = new NetworkInfo(ref dicdeviceInfo, ip);
        networkInfo.NetworkWork();
        return dicdeviceInfo[ip];
    }

    [Fact]
    public void NetworkWorkFillsTheDeviceInfo()
    {
        NetworkInfo networkInfo;
        DeviceInfo deviceInfo = Connect(IP, out networkInfo);

        Assert.Equal("255.255.255.0", deviceInfo.DI_strSubnet);
        Assert.Equal("127.0.0.1", deviceInfo.DI_strGateway);
        Assert.Equal("1000M-Full", deviceInfo.DI_strLinkMode);
        Assert.Equal("up", deviceInfo.DI_strLinkStatus);
        Assert.Equal("Unicast Mode", deviceInfo.DI_strCastMode);
        Assert.Equal("1920x1080p60", deviceInfo.DI_strLocalVedioOutput);
        Assert.Equal("1", deviceInfo.DI_strChannel);
        string[] rows = deviceInfo.DI_strEdid.Split('\n');
        Assert.Equal(16, rows.Length);
        Assert.Equal("00 FF FF FF |  FF FF FF 00 |  4C C3 00 12 |  00 00 00 00 ", rows[0]);
        // Sixteen pieces with an empty last one mean fifteen rows, each ending in \n.
        Assert.Equal("", rows[15]);
    }

    [Fact]
    public void ChannelIsSetAndReadBack()
    {
        NetworkInfo networkInfo;
        DeviceInfo deviceInfo = Connect(IP, out networkInfo);

        Assert.True(networkInfo.testChannel("5"));
        networkInfo.SearchChannel();
        // This reads the DeviceInfo got from Connect, so it relies on SearchChannel updating that
        // entry in place.
        Assert.Equal("5", deviceInfo.DI_strChannel);
        networkInfo.testChannel1();
        networkInfo.SearchChannel();
        Assert.Equal("16", deviceInfo.DI_strChannel);
        Assert.False(networkInfo.testChannel("-1"));
    }

    [Fact]
    public void CastModeIsSwitchedOnTheDevice()
    {
        NetworkInfo networkInfo;
        Connect(IP, out networkInfo);

        Assert.True(Dialogs.Answer(() => networkInfo.SetMulticastMode(), DialogResult.OK));
        // Cast mode is checked through a fresh Connect, which also replaces networkInfo for the
        // next call.
        Assert.Equal("Multicast Mode", Connect(IP, out networkInfo).DI_strCastMode);
        Assert.True(Dialogs.Answer(() => networkInfo.SetUnicaseMode(), DialogResult.OK));
        Assert.Equal("Unicast Mode", Connect(IP, out networkInfo).DI_strCastMode);
    }

    [Fact]
    public void ConfigDefaultBringsBackChannelAndMode()
    {
        NetworkInfo networkInfo;
        Connect(IP, out networkInfo);
        networkInfo.testChannel("5");
        Dialogs.Answer(() => networkInfo.SetMulticastMode(), DialogResult.OK);

        Assert.True(networkInfo.ConfigDefault());
        DeviceInfo deviceInfo = Connect(IP, out networkInfo);
        Assert.Equal("1", deviceInfo.DI_strChannel);
        Assert.Equal("Unicast Mode", deviceInfo.DI_strCastMode);
    }

    [Fact]
    public void DeviceThatDoesNotAnswerLeavesItsFieldsEmpty()
    {
        NetworkInfo networkInfo;
        DeviceInfo deviceInfo = Connect("127.0.0.2", out networkInfo);

        Assert.Null(deviceInfo.DI_strSubnet);
        Assert.Null(deviceInfo.DI_strChannel);
        Assert.False(Dialogs.Answer(() => networkInfo.SetMulticastMode(), DialogResult.OK));
        Assert.False(networkInfo.ConfigDefault());
    }
}

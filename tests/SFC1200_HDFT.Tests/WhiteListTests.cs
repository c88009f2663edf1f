/*
 * Checks that whiteListCheck accepts a target only for its matching source, ignoring case, both
 * from a plain text list and from a list encrypted with managed_tdes_enc. Each test writes its
 * list to a temporary file, queries it, then deletes it.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using SFC1200_HDFT;
using Xunit;

public class WhiteListTests
{
    [Fact]
    public void PlainListAllowsAnyLaterTargetOfTheSourceIgnoringCase()
    {
        string file = Path.GetTempFileName();
        File.WriteAllLines(file, new[] { "wlan0:127.0.0.9", "ETH0:10.0.0.1:Device-A" });
        whiteListCheck check = new whiteListCheck();

        Assert.True(check.readWhiteList(file, "eth0", "device-a"));
        Assert.False(check.readWhiteList(file, "eth0", "127.0.0.9"));
        File.Delete(file);
    }

    [Fact]
    public void EncryptedListAllowsListedTargetsOfListedSourcesOnly()
    {
        // Sources are separated by '|' and targets by commas with padding, which the parser is
        // expected to trim.
        byte[] plain = Encoding.UTF8.GetBytes("wlan0:127.0.0.9|ETH0:10.0.0.1 ,  Device-A , 10.0.0.3");
        IntPtr inBuf = Marshal.AllocHGlobal(plain.Length);
        // The output gets eight bytes beyond the input, and the length returned by
        // managed_tdes_enc sizes the managed copy.
        IntPtr outBuf = Marshal.AllocHGlobal(plain.Length + 8);
        Marshal.Copy(plain, 0, inBuf, plain.Length);
        byte[] encrypted = new byte[whiteListCheck.managed_tdes_enc(inBuf, (uint)plain.Length, outBuf)];
        Marshal.Copy(outBuf, encrypted, 0, encrypted.Length);
        Marshal.FreeHGlobal(inBuf);
        Marshal.FreeHGlobal(outBuf);
        string file = Path.GetTempFileName();
        File.WriteAllBytes(file, encrypted);
        whiteListCheck check = new whiteListCheck();

        Assert.True(check.readWhiteListParser(file, "eth0", "device-a"));
        // eth1 does not appear in the list at all.
        Assert.False(check.readWhiteListParser(file, "eth1", "127.0.0.9"));
        Assert.False(check.readWhiteListParser(file, "eth0", "127.0.0.9"));
        File.Delete(file);
    }
}

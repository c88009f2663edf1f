/*
 * Checks that eth_hdr marshals to 14 bytes, an Ethernet header's size.
 */
using System.Runtime.InteropServices;
using SFC1200_HDFT;
using Xunit;

public class DechoNetworkTests
{
    [Fact]
    public void EthernetHeaderMarshalsToItsFourteenBytes()
    {
        Assert.Equal(14, Marshal.SizeOf(typeof(eth_hdr)));
    }
}

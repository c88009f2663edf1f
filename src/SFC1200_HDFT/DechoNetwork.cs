/*
 * Defines fixed-layout structures whose field order and sizes are pinned so they can be copied
 * byte for byte to and from unmanaged memory. Pack = 1 removes padding, so each field starts right
 * after the previous one and every struct has a constant size set by its SizeConst values. The two
 * plain string structs and the result delegate carry data only on the managed side.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using System.Security.Cryptography;
using System.Windows.Forms;

namespace SFC1200_HDFT
{
    /// <summary>
    /// Five 128-character ANSI slots make a 640-byte record; ByValTStr keeps room for a terminating
    /// null, so each string holds at most 127 characters and longer values are cut short.
    /// </summary>
    [System.Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Ansi)]
    public struct LISTDEVICE
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
        public string strMac;                    // MAC Address
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
        public string strIp;                             // IP Address
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
        public string strModel;                      // Model
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
        public string strVer;                            // H/W Version
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
        public string strStatus;                     // Status
    }

    /// <summary>
    /// Marshals to 6 + 6 + 2 = 14 bytes, the size of an Ethernet header. Each address array must be
    /// exactly 6 bytes when marshaled, since ByValArray length has to match SizeConst. eth_type is
    /// copied in the machine's byte order, so any conversion to network order has to happen before
    /// marshaling.
    /// </summary>
    [System.Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Ansi)]
    public struct eth_hdr
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
        public byte[] eth_dest;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
        public byte[] eth_source;
        public ushort eth_type;
    };



    [System.Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Ansi)]
    public struct manager_hdr
    {
        /// <summary>
        /// Four uints (16 bytes), two 16-character strings (32), three address uints (12) and 96
        /// reserve bytes give a 156-byte header; reserve must be a 96-byte array when marshaled.
        /// </summary>
        public uint magic;
        public uint len;
        public uint crc;
        public uint cmd;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
        public string model;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
        public string version;
        public uint ipaddr;
        public uint netmask;
        public uint gateway;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 96)]
        public byte[] reserve;
    };



    /// <summary>
    /// Two 6-byte MAC arrays plus four 4-byte fields give 28 bytes.
    /// </summary>
    [System.Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Ansi)]
    public struct SETIPDATA
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
        public byte[] destMacAddr;              // 원격 MAC Address
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
        public byte[] srcMacAddr;
        public uint ipaddr;                     // IP Address    
        public uint netmask;                    // Netmask Address
        public uint gateway;                    // Gateway Address
        public int nCount;
    }

    [System.Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Ansi)]
    public struct FirmFile
    {
        public int nFileType;               // File Type
        public int nLen;                    // strFileName Length
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string strDirPath;           // Directory Path
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 512)]
        public string strFileName;          // strFileName
    };

    /// <summary>
    /// One entry of FirmInfo.arrMacBody; nothing reads its contents.
    /// </summary>
    [System.Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Ansi)]
    public struct MACBODY
    {
    };

    /// <summary>
    /// Both arrays always marshal as 256 entries, whatever macCount and nFileCount hold. With 4 + 4
    /// + 256 + 512 = 776 bytes per FirmFile, arrFileBody alone takes 256 × 776 = 198,656 bytes.
    /// </summary>
    [System.Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Ansi)]
    public struct FirmInfo
    {
        public int nSo;                     // OS TYPE [LINUX, INTEGRITY]
        public int macCount;                   // Current Count
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
        public MACBODY[] arrMacBody;        // MAC Infomation
        public int nFileCount;          // Current Count
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
        public FirmFile[] arrFileBody;          // File Infomation
    };

    /// <summary>
    /// No layout attributes, so this is not shaped for marshaling.
    /// </summary>
    public struct StNetInform
    {
        public string strNetName;
        public string strMac;
    }

    public struct StNetWork
    {
        public string strNetReg;
        public string strNetIp;
    }

    /// <summary>
    /// Callback signature pairing a success flag with an IP address string.
    /// </summary>
    internal delegate void DelNetworkData_Result(bool isResult, string p_ip);
}

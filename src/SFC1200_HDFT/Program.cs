/*
 * Starts the application and defines two plain holders for network and device values. Main sets up
 * WinForms rendering and then runs the Login form.
 */
using System;
using System.Management;
using System.Windows.Forms;
using Microsoft.Win32;

namespace SFC1200_HDFT
{
    /// <summary>
    /// Only public string fields, all null until assigned; it has no behavior of its own.
    /// </summary>
    public class NWInfo
    {
        public string NW_strHello ;
        public string NW_strVersion ;
        public string NW_NetworkInfo ;
        public string NW_strLink;
        public string NW_strCastMode;
        public string NW_strSysOper;
        public string NW_Edid;
        public string NW_Vedio;
        public string NW_Channel;
    }
    /// <summary>
    /// One device's parsed values, kept by NetworkInfo under the device's IP.
    /// </summary>
    public class DeviceInfo
    {
        public string DI_strIP ;
        public string DI_strSubnet ;
        public string DI_strGateway ;
        public string DI_strCastMode;
        public string DI_strLinkStatus;
        public string DI_strLinkMode;
        public string DI_strEdid;
        public string DI_strLocalVedioOutput;
        public string DI_strChannel;

        /// <summary>
        /// Only the IP is set here; every other field stays null until filled in.
        /// </summary>
        public DeviceInfo(string ip)
        {
            DI_strIP = ip;
        }
    }
    static class Program
    {
        /// <summary>
        /// 해당 응용 프로그램의 주 진입점입니다.
        /// </summary>
        [STAThread]
        static void Main()
        {
                Application.EnableVisualStyles();
                // Must run before any window is created, which is why it precedes Application.Run.
                Application.SetCompatibleTextRenderingDefault(false);
                // Blocks until the Login form closes, and the program then ends.
                Application.Run(new Login());
        }
    }
}

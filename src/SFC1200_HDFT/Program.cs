using System;
using System.Management;
using System.Windows.Forms;
using Microsoft.Win32;

namespace SFC1200_HDFT
{
    /// <summary>
    /// Plain holder of string fields with no behaviour; every field starts as null until something
    /// assigns it.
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
    static class Program
    {
        /// <summary>
        /// 해당 응용 프로그램의 주 진입점입니다.
        /// </summary>
        [STAThread]
        static void Main()
        {
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                // The message loop runs only while the Login form is open; closing it ends the
                // application.
                Application.Run(new Login());
        }
    }
}

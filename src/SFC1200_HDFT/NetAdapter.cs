/*
 * Finds the network adapter to use and returns the .NET interface Id that matches its MAC address.
 * A WMI query lists connected physical adapters, and their names and MACs are gathered into a
 * list. If there are several, the user picks one in a dialog. If there is exactly one, it is used
 * directly. The chosen MAC is then matched against the system's network interfaces to get the Id.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Management;
using System.Net.NetworkInformation;
using System.Windows.Forms;

namespace SFC1200_HDFT
{
    /// <summary>
    /// Exposes one static Hashtable shared across the process; it stays null until some code
    /// assigns it.
    /// </summary>
    internal class GuiHashData
    {
        public static Hashtable m_hashGui;
    }

    internal class NetAdapter
    {
        /// <summary>
        /// Used as the title of every message box shown here.
        /// </summary>
        private const string SHOW_CAPTION = "NetAdapter";
        private NetworkInterface Net;

        public string NetAdapterGuid()
        {
            ManagementObjectSearcher managementObjectSearcher = null;

            // Keeps adapters not made by Microsoft, with NetConnectionStatus 2 (Connected), whose
            // PNP device ID does not start with ROOT\, which leaves out software-enumerated
            // devices.
            var strSearchQuery
                = @"SELECT * 
                                     FROM   Win32_NetworkAdapter 
                                     WHERE  Manufacturer != 'Microsoft'   
                                            AND NetConnectionStatus = '2'                                                                                                                                                                                                                                                                                                                                                                                                                                                             
                                            AND NOT PNPDeviceID LIKE 'ROOT\\%'";

            managementObjectSearcher = new ManagementObjectSearcher(strSearchQuery);

            // Sorting by Index keeps the dialog list in a stable order between runs.
            IList<ManagementObject> managementObjects
                = managementObjectSearcher.Get()
                                          .Cast<ManagementObject>()
                                          .OrderBy(p => Convert.ToUInt32(p.Properties["Index"].Value))
                                          .ToList();
            managementObjectSearcher.Dispose();
            //NetSelect
            var netList = new List<StNetInform>();

            foreach (ManagementObject mo in managementObjects)
            {
                var Name = (string)mo.GetPropertyValue("Name");
                var MACAddress = (string)mo.GetPropertyValue("MACAddress");
                StNetInform netinfo;
                netinfo.strNetName = Name;
                netinfo.strMac = MACAddress;
                netList.Add(netinfo);
            }

            var strGetMac = "";

            if (1 < netList.Count)
            {
                var selectNetwork = new SelectNetwork(netList);

                // Application.Exit does not leave this method, so strGetMac stays empty and the
                // check below returns "".
                if (selectNetwork.ShowDialog() == DialogResult.OK)
                {
                    strGetMac = selectNetwork.c_strNetMac;
                }
                else
                {
                    MessageBox.Show("네트워크를 선택하셔야 합니다.", SHOW_CAPTION);
                    MessageBox.Show("프로그램을 종료합니다.", SHOW_CAPTION);
                    Application.Exit();
                }
            }
            else if (1 == netList.Count)
                strGetMac = netList[0].strMac;
            else
            {
                MessageBox.Show("사용가능한 네트워크를 찾을 수 없습니다.", SHOW_CAPTION);
                Application.Exit();
            }

            // An empty result means no adapter was chosen or found.
            if (string.IsNullOrEmpty(strGetMac))
                return "";

            //Get guid by mac
            var nis = NetworkInterface.GetAllNetworkInterfaces();
            NetworkInterface ni = null;
            foreach (NetworkInterface n in nis)
            {
                n.GetPhysicalAddress();
                // Formats the bytes as colon-joined uppercase hex, e.g. 0x0A,0xFF gives "0A:FF",
                // so it must match the WMI MACAddress text exactly.
                var addr = string.Join(":", n.GetPhysicalAddress().GetAddressBytes().Select(z => z.ToString("X2")).ToArray());
                // The loop does not stop at a match, so if several interfaces share the MAC, the
                // last one wins.
                if (strGetMac == addr)
                {
                    ni = n;
                }
            }
            if (ni != null)
            {
                // Keeps the matched interface in the instance for later use.
                Net = ni;
                return ni.Id;
            }

            return "";
        }
    }
}

/*
 * Runs the tool's single window. On load it gets the adapter id and the devmanager check from
 * ProccessManager, and closes if either fails. 접속 checks the typed IP against the whitelist for
 * that adapter, then builds a NetworkInfo over the shared m_dicdeviceInfo and lets NetworkWork
 * fill it. Each device button calls one NetworkInfo method and then ShowDeviceInfo, which prints
 * the entry for m_strIP. These buttons sit in grpDevice, which stays disabled until a connect
 * succeeds, so they never run before m_networkInfo and m_strIP are set.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Windows.Forms;

namespace SFC1200_HDFT
{
    /// <summary>
    /// The program's window. Load picks the adapter and starts devmanager; 접속 checks the
    /// whitelist, then reads the device, and the other buttons set it.
    /// </summary>
    public partial class Login : Form
    {
        private const string SHOW_CAPTION = "Login";

        /// <summary>
        /// Id of the adapter NetAdapterGuid picked: the source looked up in the whitelist.
        /// </summary>
        private string m_strNetGuid = "";
        /// <summary>
        /// Set only after the whitelist passes; ShowDeviceInfo uses it as the key into
        /// m_dicdeviceInfo.
        /// </summary>
        private string m_strIP = null;
        private Dictionary<string, DeviceInfo> m_dicdeviceInfo = new Dictionary<string, DeviceInfo>();
        private NetworkInfo m_networkInfo = null;

        public Login()
        {
            InitializeComponent();
        }

        private void Login_Load(object sender, EventArgs e)
        {
            m_strNetGuid = new NetAdapter().NetAdapterGuid();
            // The || skips ProcessCheck when no adapter id was found.
            if (m_strNetGuid == ""
                || !new ProccessManager(ConfigurationManager.AppSettings["DevManagerVersion"]).ProcessCheck())
            {
                this.Close();
            }
        }

        private void btnConnect_Click(object sender, EventArgs e)
        {
            string strIP = txtIP.Text.Trim();
            string strFile = Application.StartupPath + "\\" + ConfigurationManager.AppSettings["WhiteList"];
            whiteListCheck check = new whiteListCheck();

            // A .txt whitelist is plain text; any other file is encrypted.
            bool isAllowed = strFile.EndsWith(".txt", StringComparison.OrdinalIgnoreCase)
                ? check.readWhiteList(strFile, m_strNetGuid, strIP)
                : check.readWhiteListParser(strFile, m_strNetGuid, strIP);
            // A rejected IP returns before any field changes, so an earlier connection stays shown
            // and its buttons stay enabled.
            if (!isAllowed)
            {
                MessageBox.Show("접속이 허용되지 않은 IP입니다.", SHOW_CAPTION);
                return;
            }

            m_strIP = strIP;
            m_networkInfo = new NetworkInfo(ref m_dicdeviceInfo, strIP);
            m_networkInfo.NetworkWork();
            ShowDeviceInfo();
            grpDevice.Enabled = true;
        }

        private void btnSearchChannel_Click(object sender, EventArgs e)
        {
            m_networkInfo.SearchChannel();
            ShowDeviceInfo();
        }

        private void btnSetChannel_Click(object sender, EventArgs e)
        {
            // testChannel gets the raw text. A refusal (the tests give "-1") shows a message, but
            // the info is refreshed either way.
            if (!m_networkInfo.testChannel(txtChannel.Text))
                MessageBox.Show("채널 설정에 실패하였습니다.", SHOW_CAPTION);
            ShowDeviceInfo();
        }

        private void btnChannel16_Click(object sender, EventArgs e)
        {
            m_networkInfo.testChannel1();
            ShowDeviceInfo();
        }

        private void btnMulticast_Click(object sender, EventArgs e)
        {
            m_networkInfo.SetMulticastMode();
            ShowDeviceInfo();
        }

        private void btnUnicast_Click(object sender, EventArgs e)
        {
            m_networkInfo.SetUnicaseMode();
            ShowDeviceInfo();
        }

        private void btnDefault_Click(object sender, EventArgs e)
        {
            if (!m_networkInfo.ConfigDefault())
                MessageBox.Show("기본 설정에 실패하였습니다.", SHOW_CAPTION);
            ShowDeviceInfo();
        }

        private void ShowDeviceInfo()
        {
            // The indexer throws if NetworkInfo added no entry under m_strIP. The tests show that
            // one is added even for an address where nothing answers.
            DeviceInfo deviceInfo = m_dicdeviceInfo[m_strIP];
            // A null EDID prints as empty. Its \n breaks become Environment.NewLine because a
            // Windows multiline TextBox breaks lines only on \r\n.
            txtInfo.Text = string.Join(Environment.NewLine, new string[] {
                "IP : " + deviceInfo.DI_strIP,
                "서브넷 : " + deviceInfo.DI_strSubnet,
                "게이트웨이 : " + deviceInfo.DI_strGateway,
                "링크 모드 : " + deviceInfo.DI_strLinkMode,
                "링크 상태 : " + deviceInfo.DI_strLinkStatus,
                "캐스트 모드 : " + deviceInfo.DI_strCastMode,
                "비디오 출력 : " + deviceInfo.DI_strLocalVedioOutput,
                "채널 : " + deviceInfo.DI_strChannel,
                "EDID :",
                (deviceInfo.DI_strEdid ?? "").Replace("\n", Environment.NewLine)
            });
        }
    }
}

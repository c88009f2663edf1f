/*
 * Queries and configures a networked device over a line-based TCP text protocol, opening a new
 * connection for each command, and copies the replies into a dictionary of DeviceInfo entries
 * keyed by the selected IP. Each command method passes its command text and optional body to
 * cmd_message_send, which frames it with build_message, sends it, and extracts the reply body with
 * is_response_message. Read-only queries store raw reply strings in m_nwInfo, and InputData later
 * parses those strings into DeviceInfo fields, so NetworkWork must run the queries (GetData)
 * before InputData. Set methods change the channel or cast mode on the device; the cast-mode
 * methods also update the dictionary entry and show a message box.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Net.Sockets;
using System.IO;
using System.Text;

namespace SFC1200_HDFT
{
    class NetworkInfo
    {
        private const string MGY_CMD_TEST_SERVER_IP = "192.168.10.100";   /* test server pc ip address */
        private const string MGY_CMD_TEST_CLIENT_IP = "192.168.10.103";   /* client pc ip address */
        /// <summary>
        /// Reply bodies arrive with this character in place of line breaks; is_response_message
        /// turns each one back into '\n', and makeEDID needs those breaks to split the EDID rows.
        /// </summary>
        private const char CARRIAGE_RETRUN_MARK_CHAR = '`';   /* carriage return mark char for string data */
        /// <summary>
        /// The header, delimiter and tailer include their surrounding spaces, so
        /// is_response_message only finds fields separated by exactly " ** ", " :: " and " ## ".
        /// </summary>
        private const string CMD_MSG__START_HDR = " ** ";    /* 명령어 메시지 구간 구분을 위한 시작 header */
        private const string CMD_MSG__DELIMITER = " :: ";    /* 명령어 메시지 구간 구분을 위한 delimiter ( ":" ) */
        private const string CMD_MSG_END_TAILER = " ## ";    /* 명령어 메시지 구간 구분을 위한 끝 tailer */
        private const string CMD_MSG__TYPE_REQ = "request";    /* 명령어 메시지 type으로 요청 */
        private const string CMD_MSG__TYPE_RES = "response";   /* 명령어 메시지 type으로 응답 */
        private const string CMD_MSG__HELLO = "hello";   /* 명령어 message command hello */
        private const string CMD_MSG__GET_VERSION = "get version";   /* 명령어 message command get version */
        private const string CMD_MSG__CMD_GET_NET_INFO = "get network info";   /* 명령어 message command get network information */
        private const string CMD_MSG__CMD_GET_LINK_STATUS = "get link status";   /* 명령어 message command get link status */
        private const string CMD_MSG__CMD_GET_CASTING_MODE = "get casting mode";   /* 명령어 message command get casting mode */
        private const string CMD_MSG__CMD_GET_SYSTEM_OPER_STATUS = "get system operation status";   /* 명령어 message command get system operation status */
        private const string CMD_MSG__CMD_GET_EDID = "get edid info";   /* 명령어 message command get edid */
        private const string CMD_MSG__CMD_GET_VIDEO_STATUS = "get video status";
        private const string CMD_MSG__CMD_GET_CH_INFO = "get channel info";   /* 명령어 message command get channel info */
        private const string CMD_MSG__CMD_SET_CH_INFO = "set channel info";   /* 명령어 message command set channel info */
        private const string CMD_MSG__CMD_SET_DEFAULT_CONFIGS = "set default configs";   /* 명령어 message command set default configs */
        private const string CMD_MSG__CMD_SET_MULTICAST_MODE = "set multicast mode";   /* 명령어 message command set multicast mode */
        private const string CMD_MSG__CMD_SET_UNICAST_MODE = "set unicast mode";   /* 명령어 message command set unicast mode */
        /// <summary>
        /// Serves both as the TCP host for every command and as the dictionary key that replies are
        /// written under; it stays null after the parameterless constructor, so every send then
        /// fails in the TcpClient constructor and returns false.
        /// </summary>
        private string m_SelectedIP = null;
        /// <summary>
        /// The ref constructor and SetNetworkInfo replace this with the caller's dictionary object,
        /// so entries written here are visible to the caller; otherwise the class keeps its own
        /// empty dictionary.
        /// </summary>
        private Dictionary<string, DeviceInfo> m_dicdeviceInfo = new Dictionary<string, DeviceInfo>();
        /// <summary>
        /// Holds the raw body of the latest successful reply for each query; fields are assigned
        /// only on success and never cleared, so a failed query leaves the previous value for
        /// InputData to parse again.
        /// </summary>
        private NWInfo m_nwInfo = new NWInfo();

        /// <summary>
        /// Number of extra attempts GetData makes after a query's first failure; with 1, each query
        /// is tried at most twice.
        /// </summary>
        private int m_retryCnt = 1;

        public NetworkInfo() { }

        /// <summary>
        /// Stores the caller's dictionary object itself, so results of later InputData calls land
        /// in the caller's map.
        /// </summary>
        public NetworkInfo(ref Dictionary<string, DeviceInfo> main_dicdeviceInfo, string ip)
        {
            this.m_SelectedIP = ip;
            this.m_dicdeviceInfo = main_dicdeviceInfo;
        }

        /// <summary>
        /// Same assignments as the matching constructor, letting one instance be pointed at another
        /// device and dictionary.
        /// </summary>
        public void SetNetworkInfo(ref Dictionary<string, DeviceInfo> main_dicdeviceInfo, string ip)
        {
            this.m_SelectedIP = ip;
            this.m_dicdeviceInfo = main_dicdeviceInfo;
        }

        public NetworkInfo(string ip)
        {
            this.m_SelectedIP = ip;
        }

        /// <summary>
        /// Convert.ToInt32 throws FormatException for non-numeric text and turns null into 0. The
        /// method returns true for any value of 0 or more, whatever SetChannel returns, because
        /// that result is not checked.
        /// </summary>
        public bool testChannel(string ch) {
            bool isResult = false;
            if (Convert.ToInt32(ch) > -1) {
                SetChannel(ch);
                isResult = true;
            }

            return isResult;
        }
        /// <summary>
        /// Sends the fixed body "channel-16" through SetChannel1.
        /// </summary>
        public void testChannel1()
        {
            SetChannel1();
        }

        /// <summary>
        /// Returns true when the exchange completes; the reply body is not used.
        /// </summary>
        public bool ConfigDefault()
        {
            string cmd = CMD_MSG__CMD_SET_DEFAULT_CONFIGS;
            string body = null;
            string res_body = string.Empty;

            if (cmd_message_send(cmd, body, ref res_body)) {
                return true;
            }
            return false;
        }

        /// <summary>
        /// On success, writes the new mode into the selected device's entry. The indexer throws
        /// KeyNotFoundException if that IP has no entry yet, and nothing here catches it. The
        /// message box tells the user that a reboot follows to apply the change.
        /// </summary>
        public bool SetMulticastMode()
        {
            if (SetMultiCast()) {
                this.m_dicdeviceInfo[this.m_SelectedIP].DI_strCastMode = "Multicast Mode";
                MessageBox.Show("Multicast Mode로 변경되었습니다. 적용을 위해 재부팅합니다.");
                return true;
            }
            else {
                MessageBox.Show("Multicast Mode 변경에 실패하였습니다.");
                return false;
            }
        }

        /// <summary>
        /// Unicast counterpart of SetMulticastMode, with the same KeyNotFoundException risk on a
        /// missing entry.
        /// </summary>
        public bool SetUnicaseMode()
        {
            if (SetUniCast()) {
                this.m_dicdeviceInfo[this.m_SelectedIP].DI_strCastMode = "Unicast Mode";
                MessageBox.Show("Unicast Mode로 변경되었습니다. 적용을 위해 재부팅합니다.");
                return true;
            }
            else {
                MessageBox.Show("Unicast Mode 변경에 실패하였습니다.");
                return false;
            }
        }

        /// <summary>
        /// Refreshes only the channel. InputChannel can throw if the entry is missing or the reply
        /// has no '-', and no catch surrounds it here.
        /// </summary>
        public void SearchChannel() {
            GetChannel();
            InputChannel();
        }

        /// <summary>
        /// The local flags only satisfy GetData's signature; their values are discarded.
        /// </summary>
        public void NetworkWork()
        {
            bool result = true;
            bool isThreadRun = true;
            GetData(ref result, ref isThreadRun);
            InputData();
        }


        public void NetworkWork(ref bool isresult, ref bool isThreadRun)
        {
            GetData(ref isresult, ref isThreadRun);
            InputData();
        }

        /// <summary>
        /// Runs the queries in a fixed order, and each one is retried up to m_retryCnt times. A
        /// failure does not stop the later queries. isThreadRun is cleared at the start and result
        /// is set true at the end whatever happened, so callers cannot detect failures from these
        /// flags.
        /// </summary>
        private void GetData(ref bool result, ref bool isThreadRun)
        {
            isThreadRun = false;

            if (!this.GetHello()) {
                for (int i = 0; i < m_retryCnt; i++)
                    if (this.GetHello())
                        break;
            }

            if (!this.GetVersion()) {
                for (int i = 0; i < m_retryCnt; i++)
                    if (this.GetVersion())
                        break;
            }
            if (!this.GetNetInfo()) {
                for (int i = 0; i < m_retryCnt; i++)
                    if (this.GetNetInfo())
                        break;
            }
            if (!this.GetLinkStatus()) {
                for (int i = 0; i < m_retryCnt; i++)
                    if (this.GetLinkStatus())
                        break;
            }
            if (!this.GetCastMode()) {
                for (int i = 0; i < m_retryCnt; i++)
                    if (this.GetCastMode())
                        break;
            }
            if (!this.GetSystemOperStatus()) {
                for (int i = 0; i < m_retryCnt; i++)
                    if (this.GetSystemOperStatus())
                        break;
            }
            if (!this.GetEDID()) {
                for (int i = 0; i < m_retryCnt; i++)
                    if (this.GetEDID())
                        break;
            }
            if (!this.GetVedioStatus()) {
                for (int i = 0; i < m_retryCnt; i++)
                    if (this.GetVedioStatus())
                        break;
            }
            if (!this.GetChannel()) {
                for (int i = 0; i < m_retryCnt; i++)
                    if (this.GetChannel())
                        break;
            }

            result = true;
        }




        /// <summary>
        /// The hello reply goes into NW_strVersion; in GetData, a successful GetVersion runs right
        /// after and overwrites it.
        /// </summary>
        private bool GetHello()
        {
            string cmd = CMD_MSG__HELLO;
            string body = "hi, my name is jdoe";
            string res_body = string.Empty;

            if (cmd_message_send(cmd, body, ref res_body))
            {
                this.m_nwInfo.NW_strVersion = res_body;
                return true;
            }

            return false;
        }

        private bool GetVersion()
        {
            string cmd = CMD_MSG__GET_VERSION;
            string body = null;
            string res_body = string.Empty;

            if (cmd_message_send(cmd, body, ref res_body))
            {
                this.m_nwInfo.NW_strVersion = res_body;
                return true;
            }

            return false;
        }

        /// <summary>
        /// The raw reply is kept whole; InputData splits it to get the subnet and gateway.
        /// </summary>
        private bool GetNetInfo()
        {
            string cmd = CMD_MSG__CMD_GET_NET_INFO;
            string body = null;
            string res_body = string.Empty;

            if (cmd_message_send(cmd, body, ref res_body))
            {
                this.m_nwInfo.NW_NetworkInfo = res_body;
                return true;
            }
            return false;
        }

        private bool GetLinkStatus()
        {
            string cmd = CMD_MSG__CMD_GET_LINK_STATUS;
            string body = null;
            string res_body = string.Empty;

            if (cmd_message_send(cmd, body, ref res_body)) {
                this.m_nwInfo.NW_strLink = res_body;
                return true;
            }
            return false;
        }

        private bool GetSystemOperStatus() {
            string cmd = CMD_MSG__CMD_GET_SYSTEM_OPER_STATUS;
            string body = null;
            string res_body = string.Empty;

            if (cmd_message_send(cmd, body, ref res_body)) {
                this.m_nwInfo.NW_strSysOper = res_body;
                return true;
            }
            return false;
        }

        private bool GetEDID()
        {
            string cmd = CMD_MSG__CMD_GET_EDID;
            string body = null;
            string res_body = string.Empty;

            if (cmd_message_send(cmd, body, ref res_body))
            {
                this.m_nwInfo.NW_Edid = res_body;
                return true;
            }
            return false;
        }

        private bool GetVedioStatus() {
            string cmd = CMD_MSG__CMD_GET_VIDEO_STATUS;
            string body = null;
            string res_body = string.Empty;

            if (cmd_message_send(cmd, body, ref res_body)) {
                this.m_nwInfo.NW_Vedio = res_body;
                return true;
            }
            return false;
        }
        /// <summary>
        /// The raw reply replaces NW_Channel; InputData and InputChannel keep only the text after
        /// the first '-'. With reply "channel-5" the log reads "message is Response and cmd is get
        /// channel info , server message is channel-5".
        /// </summary>
        private bool GetChannel() {
            string cmd = CMD_MSG__CMD_GET_CH_INFO;
            string body = null;
            string res_body = string.Empty;

            if (cmd_message_send(cmd, body, ref res_body)) {
                this.m_nwInfo.NW_Channel = res_body;
                string _str = string.Format(
                    "message is Response and cmd is {0} {1} {2}",
                    cmd,
                    (res_body.Length > 0 ? ", server message is" : ""),
                    (res_body.Length > 0 ? res_body : "")
                );
                Console.WriteLine(_str);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Builds the body as "channel-" plus the argument, so "5" sends "channel-5". The device's
        /// reply body then replaces NW_Channel, so a following InputChannel reads what the device
        /// answered.
        /// </summary>
        public bool SetChannel(string channel) {
            string cmd = CMD_MSG__CMD_SET_CH_INFO;
            string body = "channel-" + channel;
            string res_body = string.Empty;

            if (cmd_message_send(cmd, body, ref res_body)) {
                this.m_nwInfo.NW_Channel = res_body;
                string _str = string.Format(
                    "message is Response and cmd is {0} {1} {2}",
                    cmd,
                    (res_body.Length > 0 ? ", server message is" : ""),
                    (res_body.Length > 0 ? res_body : "")
                );
                Console.WriteLine(_str);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Same exchange as SetChannel but always requests channel 16.
        /// </summary>
        public bool SetChannel1()
        {
            string cmd = CMD_MSG__CMD_SET_CH_INFO;
            string body = "channel-16";
            string res_body = string.Empty;

            if (cmd_message_send(cmd, body, ref res_body))
            {
                this.m_nwInfo.NW_Channel = res_body;
                string _str = string.Format(
                    "message is Response and cmd is {0} {1} {2}",
                    cmd,
                    (res_body.Length > 0 ? ", server message is" : ""),
                    (res_body.Length > 0 ? res_body : "")
                );
                Console.WriteLine(_str);
                return true;
            }
            return false;
        }


        /// <summary>
        /// Reports only whether the exchange completed; the reply body is not stored.
        /// </summary>
        private bool SetMultiCast()
        {
            string cmd = CMD_MSG__CMD_SET_MULTICAST_MODE;
            string body = null;
            string res_body = string.Empty;

            if (cmd_message_send(cmd, body, ref res_body))
            {
                return true;
            }

            return false;
        }

        private bool SetUniCast()
        {
            string cmd = CMD_MSG__CMD_SET_UNICAST_MODE;
            string body = null;
            string res_body = string.Empty;

            if (cmd_message_send(cmd, body, ref res_body))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// InputData copies this body verbatim into DI_strCastMode.
        /// </summary>
        private bool GetCastMode()
        {
            string cmd = CMD_MSG__CMD_GET_CASTING_MODE;
            string body = null;
            string res_body = string.Empty;

            if (cmd_message_send(cmd, body, ref res_body))
            {
                this.m_nwInfo.NW_strCastMode = res_body;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Thin wrapper over string.Split on one character; empty tokens are kept, so "a  b" gives
        /// "a", "" and "b". A null string throws NullReferenceException.
        /// </summary>
        private string[] SplitData(string str, char token)
        {
            return str.Split(token);
        }

        /// <summary>
        /// Returns the characters in reverse order, so "abc" gives "cba"; a null argument throws.
        /// </summary>
        public static string Reverse(string s)
       {
           char[] charArray = s.ToCharArray();
           Array.Reverse(charArray);
           return new string(charArray);
       }

        /// <summary>
        /// Skips the write when no cast mode reply has been stored; the entry for the selected IP
        /// must already exist or the indexer throws.
        /// </summary>
        private void InputCastMode()
        {
            string strkey = this.m_SelectedIP;
            if (this.m_nwInfo.NW_strCastMode != null)
            {
                string strBody = this.m_nwInfo.NW_strCastMode;
                this.m_dicdeviceInfo[strkey].DI_strCastMode = strBody;
            }
        }

        /// <summary>
        /// Takes the token after the first '-', so "channel-16" gives "16" and "a-b-c" gives "b"; a
        /// body with no '-' throws IndexOutOfRangeException here.
        /// </summary>
        private void InputChannel()
        {
            string strkey = this.m_SelectedIP;
            if (this.m_nwInfo.NW_Channel != null)
            {
                string strBody = this.m_nwInfo.NW_Channel;
                string[] strChannel = SplitData(strBody, '-');
                this.m_dicdeviceInfo[strkey].DI_strChannel = strChannel[1];
            }
        }


        /// <summary>
        /// The catch swallows every exception, such as an index error from a shorter reply than
        /// expected. Fields written before the failure stay set, and later fields are skipped.
        /// </summary>
        private void InputData()
        {
            try
            {
                string strkey = this.m_SelectedIP;
                string strBody;
                string[] strsResult;
                DeviceInfo deviceInfo = new DeviceInfo(strkey);
                // Creates the entry the first time a device is seen, so the writes by key below do
                // not throw.
                if (!this.m_dicdeviceInfo.ContainsKey(strkey) && strkey != null)
                {
                    this.m_dicdeviceInfo.Add(strkey, deviceInfo);
                }
                if (this.m_dicdeviceInfo.ContainsKey(strkey))
                {
                    if (this.m_nwInfo.NW_NetworkInfo != "" && this.m_nwInfo.NW_NetworkInfo != null)
                    {
                        strBody = this.m_nwInfo.NW_NetworkInfo;
                        // The body is split on spaces; tokens 1 and 2 are each split on ':', and
                        // the part after the first ':' is taken. "a:b c:d e:f" gives subnet "d"
                        // and gateway "f"; token 0 is ignored.
                        strsResult = SplitData(strBody, ' ');

                        string[] strSub = SplitData(strsResult[1], ':');
                        this.m_dicdeviceInfo[strkey].DI_strSubnet = strSub[1];
                        string[] strGw = SplitData(strsResult[2], ':');
                        this.m_dicdeviceInfo[strkey].DI_strGateway = strGw[1];
                    }
                    if (this.m_nwInfo.NW_strCastMode != "" && this.m_nwInfo.NW_strCastMode != null)
                    {
                        strBody = this.m_nwInfo.NW_strCastMode;
                        this.m_dicdeviceInfo[strkey].DI_strCastMode = strBody;
                    }
                    if (this.m_nwInfo.NW_strLink != "" && this.m_nwInfo.NW_strLink != null)
                    {
                        strBody = this.m_nwInfo.NW_strLink;
                        // Expects at least two space-separated words: "X Y" gives link mode "X"
                        // and link status "Y".
                        strsResult = SplitData(strBody, ' ');
                        this.m_dicdeviceInfo[strkey].DI_strLinkStatus = strsResult[1];
                        this.m_dicdeviceInfo[strkey].DI_strLinkMode = strsResult[0];
                    }
                    if (this.m_nwInfo.NW_Edid != "" && this.m_nwInfo.NW_Edid != null)
                    {
                        strBody = this.m_nwInfo.NW_Edid;
                        // makeEDID keeps 15 hex rows without their leading label, Makebar adds a
                        // bar after every four bytes, and the result is stored in upper case.
                        strBody = makeEDID(strBody);
                        strBody = Makebar(strBody);
                        this.m_dicdeviceInfo[strkey].DI_strEdid = strBody.ToUpper();
                    }
                    if (this.m_nwInfo.NW_Vedio != "" && this.m_nwInfo.NW_Vedio != null)
                    {
                        strBody = this.m_nwInfo.NW_Vedio;
                        this.m_dicdeviceInfo[strkey].DI_strLocalVedioOutput = strBody;
                    }
                    if (this.m_nwInfo.NW_Channel != "" && this.m_nwInfo.NW_Channel != null)
                    {
                        strBody = this.m_nwInfo.NW_Channel;
                        // Same '-' split as InputChannel, so "channel-16" stores "16".
                        strsResult = SplitData(strBody, '-');
                        this.m_dicdeviceInfo[strkey].DI_strChannel = strsResult[1];
                    }
                }
            }
            catch (Exception) {
            }

            
        }

        /// <summary>
        /// For command "get version" and no body the result is " ** request :: get version ##  ##
        /// "; a non-empty body such as "channel-5" is inserted after another " :: ".
        /// </summary>
        private string build_message(string cmd, string body)
        {
            string _str = CMD_MSG__START_HDR + CMD_MSG__TYPE_REQ + CMD_MSG__DELIMITER + cmd;

            if (body != null && body.Length > 0)
            {
                _str += (CMD_MSG__DELIMITER + body);
            }

            // Closes the command fields; together with the next line, every request ends in two
            // tailers.
            _str += CMD_MSG_END_TAILER;

            /* message end mark */
            _str += CMD_MSG_END_TAILER;

            return _str;
        }

        /// <summary>
        /// Trace: " ** response :: get channel info :: channel-5 ## " becomes "response :: get
        /// channel info :: channel-5" after the header and tailer splits, then "response", "get
        /// channel info" and "channel-5" after the delimiter split. The type matches and the
        /// command equals cmd, so body becomes "channel-5".
        /// </summary>
        private bool is_response_message(string res_msg, string cmd, ref string body)
        {
            /* 응답 메시지인 경우에 참 */

            string[] r1 = res_msg.Split(new string[] { CMD_MSG__START_HDR }, StringSplitOptions.RemoveEmptyEntries);
            string[] r2 = r1[0].Split(new string[] { CMD_MSG_END_TAILER }, StringSplitOptions.RemoveEmptyEntries);
            string[] r3 = r2[0].Split(new string[] { CMD_MSG__DELIMITER }, StringSplitOptions.RemoveEmptyEntries);
            int _c = r3.Length;
            // Rejects any reply whose first field is not the response type, including an echoed
            // request.
            if (r3[0] != CMD_MSG__TYPE_RES)
            {
                return false;
            }

            // A response for a different command still returns true, but body keeps the value it
            // was passed. A reply with only a type field throws IndexOutOfRangeException here,
            // which _cmd_message_send catches.
            if (r3[1] == cmd)
            {   /* 참조될 cmd가 명령어가 동일하면 잘라낼 수 있도록 함 */
                // Callers pass string.Empty rather than null, so a third field is copied whenever
                // one exists; a reply with no body leaves body empty.
                if (body != null && _c > 2)
                {
                    body = r3[2].Replace(CARRIAGE_RETRUN_MARK_CHAR, '\n');
                }
            }

            return true;
        }

        /// <summary>
        /// Each call opens a new connection, writes one request line, reads one non-blank reply
        /// line and closes everything in finally.
        /// </summary>
        private bool _cmd_message_send(string cmd, string body, ref string res_body) /* pairing 명령어 message 전송 */
        {
            bool res = false;

            // The device is always contacted on this fixed TCP port.
            int port = 9898;
            string strIP = m_SelectedIP;//디바이스 IP 입력

            TcpClient sock_client = null;
            NetworkStream strm = null;
            StreamReader read = null;
            StreamWriter write = null;

            try
            {

                sock_client = new TcpClient(strIP, port);// 디바이스에 연결

                strm = sock_client.GetStream();

                read = new StreamReader(strm, Encoding.UTF8);    // 응답 읽기
                write = new StreamWriter(strm, Encoding.UTF8);   // 명령어 보내기

                string req_str = build_message(cmd, body);
                string res_str = string.Empty;

                // WriteLine appends the line terminator the device reads up to. Flush pushes the
                // buffered request onto the socket before the blocking read; without it the
                // request could stay buffered while the read waits.
                write.WriteLine(req_str);
                write.Flush();

                // Blank lines are skipped. If the device closes the stream, ReadLine returns null,
                // the Length check throws, and the catch turns that into a false result.
                do
                {
                    res_str = read.ReadLine();
                } while (res_str.Length <= 0);


                if (is_response_message(res_str, cmd, ref res_body))
                {
                    Console.WriteLine("message is Response and cmd is {0}", cmd);
                    if (res_body.Length > 0)
                    {
                        Console.WriteLine("message body is {0}", res_body);
                    }
                }

                // The result is true whenever the exchange finished without an exception, even if
                // the reply was not a matching response; only res_body depends on the parse.
                res = true;

            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
            finally
            {
                // Closing the writer first flushes any remaining output; the client is closed
                // last.
                if (write != null) { write.Close(); }
                if (read != null) { read.Close(); }
                if (sock_client != null) { sock_client.Close(); }
            }


            return res;
        }

        private bool cmd_message_send(string cmd, string body, ref string res_body)
        {
            bool result = false;
            // The loop bound is 1, so each command gets one connection attempt here; retries come
            // only from GetData's loops.
            for (int i = 0; i < 1; i++)
            {
                result = _cmd_message_send(cmd, body, ref res_body);
                if (result)
                    break;
            }


            return result;
        }

        private string makeEDID(string str)
        {
            string[] sResult = SplitData(str, '\n');
            string strReturn = null;
            for (int i = 1; i < 16; i++)
            {

                string[] sRowEDID = SplitData(sResult[i], ' ');

                for (int j = 0; j < 18; j++)
                {
                    if (i == 1)
                    {
                        // Moving j from 0 to 1 before the read skips the first token, and the
                        // loop's own increment then continues with j = 2, so tokens 1 to 17 are
                        // copied.
                        if (j == 0) { j++; }
                        if (sRowEDID[j] != null && sRowEDID[j] != "")
                            strReturn = strReturn + string.Format("{0,-3}", sRowEDID[j]);
                    }
                    else {
                        if (j == 0) { j++; }
                        if (sRowEDID[j] != null && sRowEDID[j] != "")
                            strReturn = strReturn + string.Format("{0,-3}", sRowEDID[j]);
                    }

                }
                strReturn = strReturn + "\n";

            }
            return strReturn;
        }
        /// <summary>
        /// Expects makeEDID's 15 rows and reads the first 16 space-separated tokens of each row.
        /// Before every fourth token it inserts a "|" padded to width 3, so "a b c d e" becomes "a
        /// b  c  d  |  e  ". A row with fewer than 16 tokens throws IndexOutOfRangeException. Split
        /// never yields null elements, so empty tokens from double spaces are also counted and
        /// padded.
        /// </summary>
        private string Makebar(string str)
        {
            string[] sResult = SplitData(str, '\n');
            str = null;
            int a = 0;
            for (int i = 0; i < 15; i++)
            {
                string[] sRowEDID = SplitData(sResult[i], ' ');
                for (int j = 0; j < 16; j++)
                {
                    if (sRowEDID[j] != null)
                    {
                        // a counts the tokens written in the current row, so bars go before the
                        // 5th, 9th and 13th tokens; resetting it after each row keeps the bars
                        // aligned per line.
                        if (a % 4 == 0 && a != 0)
                        {
                            str = str + string.Format("{0,-3}", "|");
                        }
                        str = str + string.Format("{0,-3}", sRowEDID[j]);
                        a++;

                    }
                }
                str = str + "\n";
                a = 0;
            }
            return str;
        }
    }
}

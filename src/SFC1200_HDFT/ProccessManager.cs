/*
 * Makes sure one devmanager process, whose file version equals the version string given to the
 * constructor, ends up running. ProcessCheck finds running processes whose name starts with
 * "devmanager" and asks WMI for each one's executable path. getFileInfoString reads that file's
 * version, and checkFileVersion compares it; whether or not the versions match, the user must
 * agree to kill that process. A fresh copy is then started with argument "h". The first place
 * tried is the startup folder, then the path registered under the App Paths key, then DevManager3
 * under the 32-bit Program Files folder. The last two start only when their file version matches.
 */
using System;
using System.Linq;
using System.Diagnostics;
using Microsoft.Win32;
using System.Windows.Forms;
using System.Management;
using System.Runtime.InteropServices;
using System.IO;

namespace SFC1200_HDFT
{
    class ProccessManager
    {
        /// <summary>
        /// Caption shared by every message box this class shows.
        /// </summary>
        const string SHOW_PROCESS_CAPTION = "프로세스관리";
        /// <summary>
        /// Relative to HKEY_LOCAL_MACHINE; startRegistryPathFile reads the executable path from
        /// this key's default value.
        /// </summary>
        const string REGISTRY_PATH = "Software\\Microsoft\\Windows\\CurrentVersion\\App Paths\\devmanager.exe";

        [DllImport("kernel32.dll", SetLastError = true)]
        static extern bool Wow64DisableWow64FsRedirection(ref IntPtr ptr);
        [DllImport("kernel32.dll", SetLastError = true)]
        static extern bool Wow64RevertWow64FsRedirection(IntPtr ptr);



        /// <summary>
        /// Set once by the constructor; checkFileVersion compares every file version against it.
        /// </summary>
        string m_strFilever = "";

        public ProccessManager(string strVer)
        {
            m_strFilever = strVer;
        }


        /// <summary>
        /// Returns false when the user declines to kill a running copy, or when no copy could be
        /// started from any of the three locations; otherwise returns true after starting one.
        /// </summary>
        public bool ProcessCheck()
        {
           
            //실행중인 프로세스 확인
            // The names are read before any question, as Windows' snapshot holds them: mono reads a
            // name when asked, and throws for a process that ended while a question was open.
            foreach (Process proc in Process.GetProcesses().Where(p => p.ProcessName.StartsWith("devmanager")).ToList())
            {
                //프로세스리스트의 이름이 devmanager 인지 확인합니다.
                if (proc.ProcessName.StartsWith("devmanager"))
                {
                    //WMI를 이용하여 프로세스의 정보를 구합니다.
                    int processId = proc.Id;
                    // processId is an int, so the WHERE clause is a plain number and selects at
                    // most the one process.
                    String query = "SELECT ProcessId, ExecutablePath FROM Win32_Process WHERE ProcessId= " + processId;

                    using (ManagementObjectSearcher searcher = new ManagementObjectSearcher(query))
                    {
                        using (ManagementObjectCollection results = searcher.Get())
                        {
                            // Null here, for instance when the process ended before WMI answered,
                            // skips this process without a prompt.
                            ManagementObject mo = results.Cast<ManagementObject>().FirstOrDefault();
                            if (mo != null)  //ScanManager 가 실행중일때
                            {
                                //프로세스가 실행되어있는 폴더를 얻는다.
                                string exe_path = (string)mo["ExecutablePath"];

                                //프로세스의 파일정보를 구합니다. 버전정보가 없는 경우도 있으므로 체크하구 있으면 처리합니다.
                                string strFileVersion = getFileInfoString(exe_path);
                                // A running copy whose file has no readable version is left
                                // running and never asked about.
                                if (strFileVersion != null)
                                {
                                    // Both branches ask the same kill question; only the message
                                    // text differs, by whether the version differs.
                                    if (this.checkFileVersion(strFileVersion) == false)  //이전버전실행중
                                    {
                                        if (MessageBox.Show("버전이 다른 ScanManager가 실행중입니다 종료하셔야 합니다.", SHOW_PROCESS_CAPTION, MessageBoxButtons.YesNo) == DialogResult.Yes)
                                        {
                                            proc.Kill();    //프로세스종료
                                            // Waiting for exit ensures the old process is gone
                                            // before a new copy is started below.
                                            proc.WaitForExit();
                                        }
                                        else
                                        {
                                            MessageBox.Show("ScanManager를 종료후 실행해 주세요", SHOW_PROCESS_CAPTION);
                                            // Declining stops everything at once: remaining
                                            // processes are not examined and nothing is started.
                                            return false;
                                        }
                                    }
                                    else   //버전일치 실행중이면
                                    {
                                        //이미실행중메세지처리
                                        //실행중입니다 종료하시겠습니까 예를 누르면 실행중지후 다시 실행 아니요는 막음
                                        if (MessageBox.Show("ScanManager가 실행중입니다 종료하셔야 합니다.", SHOW_PROCESS_CAPTION, MessageBoxButtons.YesNo) == DialogResult.Yes)
                                        {
                                            proc.Kill();    //프로세스종료
                                            proc.WaitForExit();
                                        }
                                        else
                                        {
                                            MessageBox.Show("ScanManager를 종료후 실행해 주세요", SHOW_PROCESS_CAPTION);
                                            return false;
                                        }
                                     }

                                }
                            }
                        }
                    }
                }
            }

            //다른 버전이던 같은 버전이던 ScanManager 가 종료되었으므로 실행한다.

            //new process start
            string path = Application.StartupPath;
            // A copy in the startup folder is started without any version check.
            string filefullname = path + "\\devmanager.exe";

            FileInfo fi = new FileInfo(filefullname);

                if (fi.Exists)
                {
                    Process.Start(filefullname, "h");
                    
                }
                else
                {
                    // Any failure in the registry path (key missing, no version, or version
                    // mismatch) falls through to the default install folder.
                    if (startRegistryPathFile() == false)
                    {		
                        MessageBox.Show("기본 설치폴더를 참조합니다.", SHOW_PROCESS_CAPTION);
                        if (startDefaultPathFile() == false) {
                            MessageBox.Show("스캔매니저파일이 존재하지 않습니다.", SHOW_PROCESS_CAPTION);
                        }
                        else {
                            return true;
                        }
                        return false;
                    }
                }

               return true;
            }

        /// <summary>
        /// Returns null for a null or empty path or when GetVersionInfo throws, for example for a
        /// missing file; otherwise returns FileVersion as read, which can itself be null.
        /// </summary>
        public string getFileInfoString(string strPath)
        {
            if (string.IsNullOrEmpty(strPath))
                return null;

            //파일의 정보가 없는 경우도 있으므로 체크합니다.
            FileVersionInfo fileInfo;
            try
            {
                fileInfo = FileVersionInfo.GetVersionInfo(strPath);
            }
            catch
            {
                return null;
            }

            return fileInfo.FileVersion;
        }

        private Boolean startRegistryPathFile()
		{
			//HKEY_LOCAL_MACHINE\Software\Microsoft\Windows\CurrentVersion\App Paths

			//레지스트리 체크
            RegistryKey rkey = Registry.LocalMachine.OpenSubKey(REGISTRY_PATH);
            if (rkey == null)
                return false;

			// The empty name reads the key's default value.
			string exe_path = (string)rkey.GetValue("");
			rkey.Close();

			string strFileVersion = getFileInfoString(exe_path);

			if (strFileVersion != null)
			{
				// A mismatch returns false silently; ProcessCheck then shows its message and tries
				// the default folder.
				if (checkFileVersion(strFileVersion) == false)  //이전버전.........
				{
					return false;
				}
				else   //버전일치
				{
					Process.Start(exe_path, "h");
					return true;
				}
			}
			return false;
		}

        private Boolean startDefaultPathFile()
        {
            Boolean rslt = false;

            string exe_path = ProgramfilesX86() + "\\DevManager3\\devmanager.exe";

            if (exe_path != null)
            {
                FileInfo fi = new FileInfo(exe_path);

                // A missing file or missing version leaves rslt false with no message here; the
                // caller reports it.
                if (fi.Exists)
                {
                    string strFileVersion = getFileInfoString(exe_path);

                    if (strFileVersion != null)
                    {
                        if (checkFileVersion(strFileVersion) == false)  //이전버전.........
                        {
                            // This is the only path that tells the user the version did not match.
                            MessageBox.Show("파일 버젼이 일치 하지 않아 종료합니다.", SHOW_PROCESS_CAPTION);
                            rslt = false;
                        }
                        else
                        {   // 버전일치
                            Process.Start(exe_path, "h");
                            rslt = true;
                        }
                    }
                }
            }
            return rslt;
        }

        /// <summary>
        /// An 8-byte IntPtr means a 64-bit process, and PROCESSOR_ARCHITEW6432 is set for a 32-bit
        /// process on 64-bit Windows; both use ProgramFiles(x86), while 32-bit Windows falls back
        /// to ProgramFiles.
        /// </summary>
        private string ProgramfilesX86()
        {
            if (8 == IntPtr.Size || !string.IsNullOrEmpty(Environment.GetEnvironmentVariable("PROCESSOR_ARCHITEW6432")))
            {
                return Environment.GetEnvironmentVariable("ProgramFiles(x86)");
            }
            return Environment.GetEnvironmentVariable("ProgramFiles");
        }

        public bool checkFileVersion(string strVer)
        {
            //버전을 체크해서 실행할것인지 판단합니다.
            //외부에서 받은 버전과 파일 버젼이 일치하는지 테스트해서 처리합니다.
            if (strVer != m_strFilever)
            {
                return false;
            }
            else
            {
                return true;
            }

        }
    }
}

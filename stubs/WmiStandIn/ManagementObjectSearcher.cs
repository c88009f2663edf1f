// Stand-in for WMI (System.Management), which does not run under mono: only the members the
// program calls. Rows come from this machine (/sys/class/net and /proc), filtered by the
// query's WHERE clause: AND, NOT, =, !=, LIKE with %, quoted or bare values.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;

namespace System.Management
{
    public class ManagementObjectSearcher : IDisposable
    {
        private readonly string m_strQuery;

        public ManagementObjectSearcher(string queryString)
        {
            m_strQuery = queryString;
        }

        public ManagementObjectCollection Get()
        {
            Match m = Regex.Match(m_strQuery, @"\bFROM\s+(\w+)(?:\s+WHERE\s+(.*))?\s*$",
                RegexOptions.IgnoreCase | RegexOptions.Singleline);
            string strClass = m.Groups[1].Value.ToUpperInvariant();
            // A class other than these two gives no rows here, whereas real WMI fails the query as
            // an invalid class.
            IEnumerable<ManagementObject> rows = strClass == "WIN32_NETWORKADAPTER" ? NetworkAdapters()
                : strClass == "WIN32_PROCESS" ? Processes()
                : Enumerable.Empty<ManagementObject>();
            if (m.Groups[2].Success)
            {
                List<string> tokens = Regex.Matches(m.Groups[2].Value, @"'(?:[^']|'')*'|""[^""]*""|!=|<>|=|[^\s=!<>]+")
                    .Cast<Match>().Select(t => t.Value).ToList();
                rows = rows.Where(row => new Condition(tokens, row).Evaluate());
            }
            return new ManagementObjectCollection(rows.ToList());
        }

        public void Dispose() { }

        /// <summary>
        /// One row a network interface. Those under /sys/devices/virtual/net are software ones,
        /// whose PNPDeviceID starts with ROOT\.
        /// </summary>
        private static IEnumerable<ManagementObject> NetworkAdapters()
        {
            foreach (string dir in Directory.GetDirectories("/sys/class/net"))
            {
                string name = Path.GetFileName(dir);
                string device = Path.Combine(dir, "device");
                bool isVirtual = ReadLink(dir).Contains("/devices/virtual/");
                ManagementObject row = new ManagementObject();
                row["Index"] = uint.Parse(Read(dir, "ifindex"));
                row["Name"] = name;
                row["MACAddress"] = Read(dir, "address").ToUpperInvariant();
                row["Manufacturer"] = isVirtual || !File.Exists(Path.Combine(device, "vendor")) ? "Linux" : Read(device, "vendor");
                row["NetConnectionStatus"] = (ushort)(Read(dir, "operstate") == "up" ? 2 : 0);
                row["PNPDeviceID"] = isVirtual ? "ROOT\\NET\\" + name.ToUpperInvariant()
                    : (Path.GetFileName(ReadLink(Path.Combine(device, "subsystem"))) + "\\"
                       + Path.GetFileName(ReadLink(device))).ToUpperInvariant();
                yield return row;
            }
        }

        /// <summary>
        /// A process that mono runs (mono, or the devmanager stand-in's link to it) names its .exe
        /// on its command line, and that .exe is its ExecutablePath.
        /// </summary>
        private static IEnumerable<ManagementObject> Processes()
        {
            foreach (string dir in Directory.GetDirectories("/proc"))
            {
                uint pid;
                if (!uint.TryParse(Path.GetFileName(dir), out pid))
                    continue;
                string cmdline;
                try
                {
                    cmdline = File.ReadAllText(Path.Combine(dir, "cmdline"));
                }
                catch (Exception)
                {
                    continue;   // ended meanwhile
                }
                ManagementObject row = new ManagementObject();
                row["ProcessId"] = pid;
                row["ExecutablePath"] = cmdline.Split('\0').Skip(1).FirstOrDefault(a => a.EndsWith(".exe", StringComparison.OrdinalIgnoreCase))
                    ?? ReadLink(Path.Combine(dir, "exe"));
                yield return row;
            }
        }

        private static string Read(string dir, string file)
        {
            return File.ReadAllText(Path.Combine(dir, file)).Trim();
        }

        [DllImport("libc", SetLastError = true)]
        private static extern int readlink(string path, byte[] buf, int bufsiz);

        /// <summary>
        /// The target of a symbolic link, or null where there is none (a kernel thread's exe).
        /// </summary>
        private static string ReadLink(string path)
        {
            byte[] buf = new byte[4096];
            int len = readlink(path, buf, buf.Length);
            return len < 0 ? null : Encoding.UTF8.GetString(buf, 0, len);
        }

        /// <summary>
        /// Evaluates the WHERE clause's tokens on one row: conditions joined by AND, each maybe
        /// preceded by NOT.
        /// </summary>
        private class Condition
        {
            private readonly List<string> m_tokens;
            private readonly ManagementObject m_row;
            private int m_pos;

            public Condition(List<string> tokens, ManagementObject row)
            {
                m_tokens = tokens;
                m_row = row;
            }

            public bool Evaluate()
            {
                bool result = true;
                do
                {
                    bool negate = Next("NOT");
                    object value = m_row[m_tokens[m_pos++]];
                    string op = m_tokens[m_pos++].ToUpperInvariant();
                    string literal = Literal(m_tokens[m_pos++]);
                    string text = Convert.ToString(value);
                    bool match = op == "LIKE"
                        ? Regex.IsMatch(text, "^" + Regex.Escape(literal).Replace("%", ".*") + "$", RegexOptions.IgnoreCase | RegexOptions.Singleline)
                        : string.Equals(text, literal, StringComparison.OrdinalIgnoreCase) == (op == "=");
                    result &= value != null && match != negate;
                } while (Next("AND"));
                return result;
            }

            private bool Next(string keyword)
            {
                if (m_pos < m_tokens.Count && string.Equals(m_tokens[m_pos], keyword, StringComparison.OrdinalIgnoreCase))
                {
                    m_pos++;
                    return true;
                }
                return false;
            }

            /// <summary>
            /// A quoted WQL string, whose backslashes are doubled, or a bare value.
            /// </summary>
            private static string Literal(string token)
            {
                if (token.Length >= 2 && (token[0] == '\'' || token[0] == '"'))
                    return token.Substring(1, token.Length - 2).Replace("''", "'").Replace("\\\\", "\\");
                return token;
            }
        }
    }

    public class ManagementObjectCollection : IEnumerable, IDisposable
    {
        private readonly List<ManagementObject> m_rows;

        internal ManagementObjectCollection(List<ManagementObject> rows)
        {
            m_rows = rows;
        }

        public IEnumerator GetEnumerator()
        {
            return m_rows.GetEnumerator();
        }

        public void Dispose() { }
    }

    public class ManagementObject
    {
        private readonly Dictionary<string, object> m_values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        public object this[string propertyName]
        {
            // An unknown name gives null here, whereas System.Management throws a
            // ManagementException (not found) for it.
            get { object value; m_values.TryGetValue(propertyName, out value); return value; }
            internal set { m_values[propertyName] = value; }
        }

        public PropertyDataCollection Properties
        {
            get { return new PropertyDataCollection(this); }
        }

        public object GetPropertyValue(string propertyName)
        {
            return this[propertyName];
        }
    }

    public class PropertyDataCollection
    {
        private readonly ManagementObject m_owner;

        internal PropertyDataCollection(ManagementObject owner)
        {
            m_owner = owner;
        }

        public PropertyData this[string propertyName]
        {
            // An unknown name likewise gives a PropertyData whose Value is null, where the library
            // throws.
            get { return new PropertyData(m_owner[propertyName]); }
        }
    }

    public class PropertyData
    {
        internal PropertyData(object value)
        {
            Value = value;
        }

        public object Value { get; private set; }
    }
}

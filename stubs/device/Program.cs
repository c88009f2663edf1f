// Stand-in for the device that SFC1200-HDFT reads and sets, which is not rebuilt here: it listens
// on port 9898 of the address on its command line (127.0.0.1 by default), keeps a small state and
// answers each command of NetworkInfo, one line a connection, in the form NetworkInfo parses.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;

static class Program
{
    const string DEFAULT_CHANNEL = "channel-1";
    const string DEFAULT_MODE = "Unicast Mode";

    static string s_ip;
    static string s_channel = DEFAULT_CHANNEL;
    static string s_mode = DEFAULT_MODE;

    static void Main(string[] args)
    {
        s_ip = args.Length > 0 ? args[0] : "127.0.0.1";
        TcpListener listener = new TcpListener(IPAddress.Parse(s_ip), 9898);
        listener.Start();
        Console.WriteLine("device stand-in listening on {0}:9898", s_ip);
        while (true)
        {
            using (TcpClient client = listener.AcceptTcpClient())
            using (NetworkStream stream = client.GetStream())
            {
                // A request reads " ** request :: <cmd> [:: <body>] ##  ## ".
                string request = new StreamReader(stream, Encoding.UTF8).ReadLine();
                if (request == null)
                    continue;
                string[] parts = request.Split(new[] { " ** ", " :: ", " ## " }, StringSplitOptions.RemoveEmptyEntries);
                string cmd = parts.Length > 1 ? parts[1].Trim() : "";
                string body = Answer(cmd, parts.Length > 2 ? parts[2].Trim() : null);
                Console.WriteLine("{0} -> {1}", cmd, body);
                StreamWriter writer = new StreamWriter(stream, Encoding.UTF8);
                writer.WriteLine(" ** response :: " + cmd + " :: " + body.Replace('\n', '`') + " ## ");
                writer.Flush();
            }
        }
    }

    static string Answer(string cmd, string body)
    {
        switch (cmd)
        {
            case "hello": return "hello, this is the device stand-in";
            case "get version": return "device stand-in 1.0";
            case "get system operation status": return "running";
            case "get network info":
                return "ip:" + s_ip + " subnet:255.255.255.0 gateway:" + s_ip.Substring(0, s_ip.LastIndexOf('.')) + ".1";
            case "get link status": return "1000M-Full up";
            case "get casting mode": return s_mode;
            case "set multicast mode": s_mode = "Multicast Mode"; return s_mode;
            case "set unicast mode": s_mode = "Unicast Mode"; return s_mode;
            case "get edid info": return Edid();
            case "get video status": return "1920x1080p60";
            case "get channel info": return s_channel;
            case "set channel info": s_channel = body; return s_channel;
            case "set default configs": s_channel = DEFAULT_CHANNEL; s_mode = DEFAULT_MODE; return "done";
            default: return "unknown command";
        }
    }

    /// <summary>
    /// A 256-byte EDID (base block and one extension, each with its checksum) as a dump: a header
    /// row, then one row a 16 bytes: its offset, the bytes in hex and the bytes as text.
    /// </summary>
    static string Edid()
    {
        byte[] edid = new byte[256];
        new byte[] { 0x00, 0xff, 0xff, 0xff, 0xff, 0xff, 0xff, 0x00, 0x4c, 0xc3, 0x00, 0x12 }.CopyTo(edid, 0);
        edid[18] = 1;       // EDID 1.3
        edid[19] = 3;
        edid[126] = 1;      // one extension block
        edid[128] = 2;      // CEA-861 extension, revision 3
        edid[129] = 3;
        for (int block = 0; block < 256; block += 128)
            edid[block + 127] = (byte)(256 - edid.Skip(block).Take(127).Sum(b => b) % 256);

        StringBuilder dump = new StringBuilder("addr " + string.Join(" ", Enumerable.Range(0, 16).Select(i => i.ToString("x2"))) + " text");
        for (int row = 0; row < 256; row += 16)
        {
            byte[] bytes = edid.Skip(row).Take(16).ToArray();
            dump.Append("\n" + row.ToString("x2") + ": " + string.Join(" ", bytes.Select(b => b.ToString("x2"))) + " "
                + new string(bytes.Select(b => b > 0x20 && b < 0x7f && b != '`' ? (char)b : '.').ToArray()));
        }
        return dump.ToString();
    }
}

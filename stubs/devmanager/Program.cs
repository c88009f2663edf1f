// Stand-in for devmanager.exe, the device manager program that SFC1200-HDFT starts and that these
// machines lack: it does nothing but stay running until it is ended.
// Other processes see a program that mono runs by the runtime's file name (mono-sgen), and
// ProcessCheck looks for the name devmanager: so it first runs itself again under a link to the
// runtime named devmanager.
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;

static class Program
{
    [DllImport("libc", SetLastError = true)]
    static extern int link(string oldpath, string newpath);

    [DllImport("libc", SetLastError = true)]
    static extern int execv(string path, string[] argv);

    static void Main(string[] args)
    {
        string runtime = Process.GetCurrentProcess().MainModule.FileName;
        if (Path.GetFileName(runtime) != "devmanager")
        {
            string named = Path.Combine(Path.GetTempPath(), "devmanager-runtime", "devmanager");
            if (!File.Exists(named))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(named));
                if (link(runtime, named) != 0)
                    File.Copy(runtime, named);
            }
            execv(named, new[] { named, Assembly.GetEntryAssembly().Location }.Concat(args).Concat(new string[] { null }).ToArray());
        }
        Thread.Sleep(Timeout.Infinite);
    }
}

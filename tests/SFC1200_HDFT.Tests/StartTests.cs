/*
 * Each test places devmanager.exe in one of three ways: beside the test executable, under the App
 * Paths key, or in DevManager3 under a temporary ProgramFiles(x86). It then runs Login or
 * ProcessCheck and looks for the started copy by process name. Started insists on exactly one
 * copy, so a test also fails when a second one starts.
 */
using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using SFC1200_HDFT;
using Xunit;

/// <summary>
/// The start: Login's Load and ProcessCheck's ways to devmanager. Each test ends the devmanager
/// copies and undoes the files, registry key and folder it set up.
/// </summary>
public class StartTests : IDisposable
{
    const string REGISTRY_PATH = "Software\\Microsoft\\Windows\\CurrentVersion\\App Paths\\devmanager.exe";
    static readonly string VERSION = ConfigurationManager.AppSettings["DevManagerVersion"];
    static readonly string BUILT = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "devmanager.exe");
    static readonly string BESIDE_EXE = Path.Combine(Application.StartupPath, "devmanager.exe");
    /// <summary>
    /// Kept so Dispose can restore the variable that PlaceInDefaultFolder changes for this process.
    /// </summary>
    readonly string m_strProgramFiles = Environment.GetEnvironmentVariable("ProgramFiles(x86)");
    /// <summary>
    /// Set only when this test made the copy, so a devmanager.exe that was already there is never
    /// deleted.
    /// </summary>
    bool m_isPlaced = false;
    string m_strDefaultFolder = null;

    public void Dispose()
    {
        foreach (Process proc in Running())
        {
            proc.Kill();
            proc.WaitForExit(5000);
        }
        if (m_isPlaced)
            File.Delete(BESIDE_EXE);
        if (m_strDefaultFolder != null)
            Directory.Delete(m_strDefaultFolder, true);
        Environment.SetEnvironmentVariable("ProgramFiles(x86)", m_strProgramFiles);
        // With false, a key that was never created is no error.
        Registry.LocalMachine.DeleteSubKeyTree(REGISTRY_PATH, false);
    }

    void PlaceBesideExe()
    {
        if (!File.Exists(BESIDE_EXE))
        {
            File.Copy(BUILT, BESIDE_EXE);
            m_isPlaced = true;
        }
    }

    void PlaceInRegistry()
    {
        Registry.LocalMachine.CreateSubKey(REGISTRY_PATH).SetValue("", BUILT);
    }

    void PlaceInDefaultFolder()
    {
        m_strDefaultFolder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        Directory.CreateDirectory(Path.Combine(m_strDefaultFolder, "DevManager3"));
        File.Copy(BUILT, Path.Combine(m_strDefaultFolder, "DevManager3", "devmanager.exe"));
        Environment.SetEnvironmentVariable("ProgramFiles(x86)", m_strDefaultFolder);
    }

    /// <summary>
    /// Starts a copy from a shell, which ends with it, and lets it take its name before this
    /// process looks: mono names a process that it saw first as mono-sgen, or started itself, by
    /// its runtime's path, not the name devmanager.
    /// </summary>
    static Process StartOutside()
    {
        // pgrep -x prints the pid once a process has exactly the name devmanager. wait then keeps
        // the shell alive until mono's copy ends, so the shell's exit marks that end.
        ProcessStartInfo info = new ProcessStartInfo("sh", "-c \"mono '" + BUILT
            + "' & until pgrep -x devmanager; do sleep 0.1; done; wait\"");
        info.UseShellExecute = false;
        info.RedirectStandardOutput = true;
        Process shell = Process.Start(info);
        // Blocks until pgrep's first line, so the copy carries its name before Started looks for
        // it.
        shell.StandardOutput.ReadLine();
        return shell;
    }

    /// <summary>
    /// The one running devmanager copy, waiting a little for one that was just started.
    /// </summary>
    static Process Started()
    {
        for (int i = 0; i < 50 && Running().Length == 0; i++)
            Thread.Sleep(100);
        // Waits up to 50 times for 100 ms each. Single throws when no copy or more than one runs.
        return Running().Single();
    }

    static Process[] Running()
    {
        // GetFileName reduces a name that mono gives as a path to its last part.
        return Process.GetProcesses().Where(p => Path.GetFileName(NameOf(p)) == "devmanager").ToArray();
    }

    static string NameOf(Process proc)
    {
        try
        {
            return proc.ProcessName;
        }
        catch (InvalidOperationException)
        {
            return "";  // ended meanwhile
        }
    }

    [Fact]
    public void LoginPicksTheAdapterStartsDevManagerAndShows()
    {
        PlaceBesideExe();
        using (Login login = new Login())
        {
            login.Show();
            Application.DoEvents();

            // Load closes the window when either check fails, so staying visible shows both
            // passed.
            Assert.True(login.Visible);
            Started();
        }
    }

    [Fact]
    public void StartsTheCopyFromTheRegistry()
    {
        PlaceInRegistry();

        Assert.True(new ProccessManager(VERSION).ProcessCheck());
        Started();
    }

    [Fact]
    public void StartsTheCopyFromTheDefaultFolderWhenTheRegistryHasNone()
    {
        PlaceInDefaultFolder();

        Assert.True(Dialogs.Answer(() => new ProccessManager(VERSION).ProcessCheck(), DialogResult.OK));
        Started();
    }

    [Fact]
    public void StartsNoCopyOfAnotherVersion()
    {
        PlaceInRegistry();
        PlaceInDefaultFolder();

        Assert.False(Dialogs.Answer(() => new ProccessManager("0.0.0.1").ProcessCheck(),
            DialogResult.OK, DialogResult.OK, DialogResult.OK));
        // Another version starts nothing, whichever place holds the copy.
        Assert.Empty(Running());
    }

    [Fact]
    public void RunningCopyStaysOnNoAndIsReplacedOnYes()
    {
        PlaceBesideExe();
        ProccessManager manager = new ProccessManager(VERSION);
        Process shell = StartOutside();
        int first = Started().Id;

        Assert.False(Dialogs.Answer(() => manager.ProcessCheck(), DialogResult.No, DialogResult.OK));
        // No leaves the running copy, which keeps the same process id.
        Assert.Equal(first, Started().Id);

        Assert.True(Dialogs.Answer(() => manager.ProcessCheck(), DialogResult.Yes));
        // Yes ends the old copy, so its shell returns, and a new copy with another id runs.
        Assert.True(shell.WaitForExit(5000));
        Assert.NotEqual(first, Started().Id);
    }
}

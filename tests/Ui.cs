using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Drives the real forms and the monitor file of the WMI stand-in.</summary>
static class Ui
{
    const BindingFlags Members = BindingFlags.NonPublic | BindingFlags.Instance;

    public static T Get<T>(object target, string field) => (T)target.GetType().GetField(field, Members).GetValue(target);

    public static void Call(object target, string method, params object[] args) => target.GetType().GetMethod(method, Members).Invoke(target, args);

    public static void Pump(int milliseconds = 300)
    {
        var watch = Stopwatch.StartNew();
        do
        {
            Application.DoEvents();
            Thread.Sleep(10);
        } while (watch.ElapsedMilliseconds < milliseconds);
    }

    /// <summary>Points the WMI stand-in at a new monitor file ("levels\ncurrent"), or at none for null.</summary>
    public static string Monitor(string text)
    {
        string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        if (text != null)
            File.WriteAllText(path, text);
        System.Environment.SetEnvironmentVariable("GALRONIX_MONITOR", path);
        return path;
    }

    public static string Current(string monitor) => File.ReadAllLines(monitor)[1];

    /// <summary>Runs a program of the build under mono and returns its exit code and output.</summary>
    public static (int code, string output) Run(string exe, string args, string variable, string value)
    {
        var start = new ProcessStartInfo("mono", exe + " " + args) { UseShellExecute = false, RedirectStandardOutput = true };
        start.EnvironmentVariables[variable] = value;
        using (var process = Process.Start(start))
        {
            bool ended = process.WaitForExit(30000);
            if (!ended)
                process.Kill();
            Assert.True(ended, exe + " did not end");
            return (process.ExitCode, process.StandardOutput.ReadToEnd());
        }
    }
}

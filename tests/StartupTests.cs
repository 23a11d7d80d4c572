/*
 * Checks the two pieces that startup uses: the shared logger and the named mutex. The logger must
 * write tagged lines to NetClient.log and survive repeated stops. The mutex must let a later copy
 * see that the first copy holds the name. The mutex test runs the second copy on its own thread
 * and uses a fresh name each run.
 */
using System;
using System.IO;
using System.Threading;
using ELVIRIA.Windows.Client.Infrastructure.Log;
using ELVIRIA.Windows.Client.Infrastructure.Utilities;
using ELVIRIA.Windows.Client.UI;
using Xunit;

/// <summary>
/// What ELVIRIAStartup relies on: the log and the single-instance mutex.
/// </summary>
public class StartupTests
{
    [Fact]
    public void LogLinesReachTheFileAndLoggingAfterStopDoesNotThrow()
    {
        string file = Path.Combine(AGNUIUtils.GetLogPath, "NetClient.log");
        // A per-run marker picks this run's lines out of a log file that earlier runs may have
        // written to.
        string marker = Guid.NewGuid().ToString("N");

        ILoggerFactory.InitLogger();
        ILoggerFactory.GetLogger().LogError("first " + marker);
        ILoggerFactory.SetDefaultLoggingSource(LogSource.NetGM);
        ILoggerFactory.GetLogger().LogInfoBanner(90, " done " + marker);
        ILoggerFactory.StopLogger();
        ILoggerFactory.StopLogger();
        ILoggerFactory.GetLogger().LogInfo("after stop " + marker);
        ILoggerFactory.StopLogger();

        string log = File.ReadAllText(file);
        Assert.Matches(@"ERROR \[NetClient\] first " + marker, log);
        // Lines logged after SetDefaultLoggingSource carry the NetGM tag, so the check looks only
        // past the first line, which was logged under NetClient.
        Assert.Contains("[NetGM]", log.Substring(log.IndexOf("first " + marker)));
        Assert.Contains(" done " + marker, log);
        // Stopping twice does not throw, and a line logged after the stop is still expected in the
        // file.
        Assert.Contains("after stop " + marker, log);
    }

    [Fact]
    public void MutexTellsTheFirstCopyFromLaterOnes()
    {
        string name = "Global\\NetClientTest_" + Guid.NewGuid().ToString("N");
        using var first = new ELVIRIAMutex();
        using var second = new ELVIRIAMutex();
        using var probe = new ELVIRIAMutex();

        Assert.False(probe.OpenExisting(name));
        Assert.True(first.Create(name, true, out bool firstIsNew));
        Assert.True(firstIsNew);
        Assert.True(probe.OpenExisting(name));

        // Another copy (here another thread) finds the name taken and cannot acquire it while it is owned.
        OnOtherThread(() =>
        {
            Assert.True(second.Create(name, true, out bool secondIsNew));
            Assert.False(secondIsNew);
            Assert.False(second.Acquire());
            Assert.Throws<ApplicationException>(() => second.Release());
        });

        first.Release();
        OnOtherThread(() =>
        {
            Assert.True(second.Acquire());
            second.Release();
        });
    }

    /// <summary>
    /// Runs the action on a new thread and waits for it, then rethrows any exception on the test
    /// thread, so an assert that fails there fails this test.
    /// </summary>
    private static void OnOtherThread(Action action)
    {
        Exception failure = null;
        var thread = new Thread(() =>
        {
            try { action(); }
            catch (Exception ex) { failure = ex; }
        });
        thread.Start();
        thread.Join();
        if (failure != null)
            throw failure;
    }
}

/*
 * Runs the engine through one Wi-Fi session and has it write its history into the event log
 * folder. It then checks what ConnectionHistoryDataAccess reads back: the events, their grouping,
 * the summary rows and the date range. The second test writes the history file by hand to check
 * how an unknown event name and a US-style date are parsed.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using ELVIRIA.Windows.Client.UI;
using ELVIRIA.Windows.Client.UI.ConnectionHistory;
using ELVIRIAWindowsClientCOMAdapterServerLib;
using Xunit;

/// <summary>
/// The history the engine writes for GenerateEventLog, read back through the window's own reader.
/// Both tests use the reader's one file, so they stay in this class and run one after the other.
/// </summary>
public class ConnectionHistoryTests
{
    /// <summary>
    /// The same file the reader opens; the second test overwrites it with a single event of its
    /// own.
    /// </summary>
    private static readonly string HistoryFile = Path.Combine(AGNUIUtils.GetEventLogPath, "ConnectionHistory.xml");

    [Fact]
    public void ReadsTheEngineHistoryGroupedByConnection()
    {
        string folder = Path.Combine(Path.GetTempPath(), "netclient-engine-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        // A hotspot list naming CafeNet, the network that the Wi-Fi connect below asks for.
        File.WriteAllText(Path.Combine(folder, "Hotspots.txt"), "CafeNet\t80\n");
        var engine = new ConnectionEngine(folder);
        var connected = new ManualResetEventSlim();
        engine.Connected += (connection, up, left) => connected.Set();

        engine.Initialize();
        Assert.True(engine.Connect(COMADAPTER_CONNECTION_TYPE.COMADAPTER_CONNECTION_TYPE_WIFI, "CafeNet", null));
        // The test waits up to ten seconds for Connected before it disconnects, so the session is
        // complete before the history is written.
        Assert.True(connected.Wait(TimeSpan.FromSeconds(10)));
        engine.Disconnect();
        engine.Close();
        engine.GenerateEventLog(AGNUIUtils.GetEventLogPath);

        var reader = new ConnectionHistoryDataAccess();
        var events = reader.GetConnectionEventsData();
        // The session's Start and Stop share one group ID, and the Wi-Fi connection's two events
        // share a different one.
        Assert.Equal(new[] { ConnectionType.Start, ConnectionType.WiFi, ConnectionType.WiFi, ConnectionType.Stop }, events.Select(e => e.EventType));
        Assert.Equal(events[1].ConnectionId, events[2].ConnectionId);
        Assert.NotEqual(events[0].ConnectionId, events[1].ConnectionId);
        Assert.Equal(events[0].ConnectionId, events[3].ConnectionId);
        Assert.Equal(DateTime.Today, events[1].ConDateTime.Date);

        reader.LoadSummaryList();
        Assert.Equal(new[] { ConnectionType.Start, ConnectionType.WiFi }, reader.GetSummaryList().Select(s => s.EventType));
        var summary = Assert.Single(reader.GetConnectionEventsSummaryData());
        Assert.Equal("Wi-Fi", summary.Comment);
        Assert.Equal("Connections: 1", summary.Results);
        // The range is expected in en-US short-date form whatever the machine's culture, so the
        // expected text is built with that culture.
        string today = DateTime.Today.ToString("d", new CultureInfo("en-US"));
        Assert.Equal(today + " - " + today, reader.GetConnectionsDateRange());
        Directory.Delete(folder, true);
    }

    [Fact]
    public void AnEventNameItDoesNotKnowReadsAsNone()
    {
        Directory.CreateDirectory(Path.GetDirectoryName(HistoryFile));
        // The date is month/day with a 12-hour time, which the reader is expected to parse as
        // 19:05 on 13 December.
        File.WriteAllText(HistoryFile, "<ConnectionHistory><Event><EventGroupNum>1</EventGroupNum><DateTime>12/13/2026 7:05:00 PM</DateTime>" +
            "<Duration>0:00:00</Duration><Traffic>0 B</Traffic><EventName>satellite</EventName><Description>?</Description></Event></ConnectionHistory>");

        var data = Assert.Single(new ConnectionHistoryDataAccess().GetConnectionEventsData());
        Assert.Equal(ConnectionType.None, data.EventType);
        Assert.Equal("satellite", data.EventCode);
        Assert.Equal(new DateTime(2026, 12, 13, 19, 5, 0), data.ConDateTime);
    }
}

/*
 * Reads the connection-history XML file from the event log folder with LINQ to XML and turns it
 * into rows for the history window. Event elements become detail rows, Summary elements become one
 * row per connection group, ConnectionsSummary elements become totals, and
 * ConnectionsSummaryDateRange gives the date-range text. Each Get method reloads the whole file
 * into one shared document field. GetConnectionsDateRange reads that field without loading, so a
 * Get call must come first on the same instance. Event names are mapped to ConnectionType by exact
 * text match.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Xml.Linq;
using ELVIRIA.Windows.Client.Infrastructure.Log;
using ELVIRIA.Windows.Client.Infrastructure.NetClientDLL;
using ELVIRIA.Windows.Client.Model;
using ELVIRIA.Windows.Client.Infrastructure;

namespace ELVIRIA.Windows.Client.UI.ConnectionHistory
{
    /// <summary>
    /// Lets the window and the group-header converters read the history file through list-returning
    /// methods.
    /// </summary>
    public interface IConnectionHistoryData
    {
        List<ConnectionHistoryData> GetConnectionEventsData();
        List<ConnectionHistoryData> GetConnectionEventGroupSummaryData();
        List<ConnectionHistorySummaryData> GetConnectionEventsSummaryData();
        void LoadSummaryList();
        List<ConnectionHistoryData> GetSummaryList();
        string GetConnectionsDateRange();
    }

    /// <summary>
    /// Event kinds derived from event-name text. None is the fallback for unrecognised names, and
    /// the image converters pick a picture for some of these values.
    /// </summary>
    public enum ConnectionType
    {
        None,
        WiFi,
        Ethernet,
        Broadband,
        Mobile,
        Dial,
        VPN,
        Info,
        Error,
        SMSAlert,
        NewInstall,
        Start,
        Stop,
    }

    internal class ConnectionHistoryDataAccess : IConnectionHistoryData
    {
        /// <summary>
        /// Static readonly, so the path is computed once during type initialization; a later change
        /// in the event log path is not seen by this class.
        /// </summary>
        static private readonly string filePath = Path.Combine(AGNUIUtils.GetEventLogPath, "ConnectionHistory.xml"); 

        /// <summary>
        /// Holds the document from the most recent Get call. It is null until one runs, so calling
        /// GetConnectionsDateRange first throws NullReferenceException.
        /// </summary>
        XDocument xDoc;
        /// <summary>
        /// Filled only by LoadSummaryList and returned by GetSummaryList, which gives null before a
        /// load.
        /// </summary>
        private List<ConnectionHistoryData> m_SummaryDataList;

        /// <summary>
        /// Matching is exact and case-sensitive: Wi-Fi, Ethernet and VPN are capitalised while the
        /// rest are lower case. So an event named ethernet or wifi maps to None, as do null and any
        /// unlisted name.
        /// </summary>
        private static ConnectionType ConvertCodeToConnectionType(string type)
        {
            var returnType = ConnectionType.None;

            switch (type)
            {
                case "Wi-Fi":
                    returnType = ConnectionType.WiFi;
                    break;
                case "Ethernet":
                    returnType = ConnectionType.Ethernet;
                    break;
                case "broadband":
                    returnType = ConnectionType.Broadband;
                    break;
                case "dial":
                    returnType = ConnectionType.Dial;
                    break;
                case "mobile":
                    returnType = ConnectionType.Mobile;
                    break;
                case "start":
                    returnType = ConnectionType.Start;
                    break;
                case "stop":
                    returnType = ConnectionType.Stop;
                    break;
                case "error":
                    returnType = ConnectionType.Error;
                    break;
                case "alert":
                    returnType = ConnectionType.SMSAlert;
                    break;
                case "install":
                    returnType = ConnectionType.NewInstall;
                    break;
                case "VPN":
                    returnType = ConnectionType.VPN;
                    break;
                case "info":
                    returnType = ConnectionType.Info;
                    break;
            }

            return returnType;
        }

        public List<ConnectionHistoryData> GetConnectionEventsData()
        {
            // Every Event element at any depth becomes a row. Each must carry EventGroupNum,
            // DateTime, Duration, Traffic, EventName and Description child elements; a missing
            // child makes Element return null, and reading Value throws. Dates are parsed with
            // en-US rules, month before day, whatever the user's culture.
            xDoc = XDocument.Load(filePath);
            List<ConnectionHistoryData> eventDetailList;

            eventDetailList = (from x in xDoc.Descendants("Event")
                               select new ConnectionHistoryData
                               {
                                   ConnectionId = x.Element("EventGroupNum").Value,
                                   ConDateTime = Convert.ToDateTime(x.Element("DateTime").Value, new CultureInfo("en-US")),
                                   Duration = x.Element("Duration").Value,
                                   Traffic = x.Element("Traffic").Value,
                                   EventCode = x.Element("EventName").Value,
                                   Comment = x.Element("Description").Value,
                               }).ToList();

            foreach (var detail in eventDetailList)
            {
                detail.EventType = ConvertCodeToConnectionType(detail.EventCode);
            }

            return (eventDetailList);
        }

        /// <summary>
        /// Reads Summary elements, whose values are attributes rather than child elements. GroupNum
        /// is the key the header converters compare with an Event's EventGroupNum. A missing
        /// attribute makes Attribute return null, and reading Value throws.
        /// </summary>
        public List<ConnectionHistoryData> GetConnectionEventGroupSummaryData()
        {
                xDoc = XDocument.Load(filePath);
                List<ConnectionHistoryData> eventDetailList;

                eventDetailList = (from x in xDoc.Descendants("Summary")
                                   select new ConnectionHistoryData
                                   {
                                       ConnectionId = x.Attribute("GroupNum").Value,
                                       ConDateTime = Convert.ToDateTime(x.Attribute("DateTime").Value, new CultureInfo("en-US")),
                                       Duration = x.Attribute("Duration").Value,
                                       Traffic = x.Attribute("Traffic").Value,
                                       EventCode = x.Attribute("EventName").Value,
                                       Comment = x.Attribute("Description").Value,
                                   }).ToList();

                foreach (var detail in eventDetailList)
                {
                    detail.EventType = ConvertCodeToConnectionType(detail.EventCode);
                }

                return (eventDetailList);
        }

        /// <summary>
        /// Reads totals from ConnectionsSummary attributes. Descendants matches the name exactly,
        /// so ConnectionsSummaryDateRange elements are not picked up here, and no date or event
        /// type is read for these rows.
        /// </summary>
        public List<ConnectionHistorySummaryData> GetConnectionEventsSummaryData()
        {
            xDoc = XDocument.Load(filePath);
            List<ConnectionHistorySummaryData> eventDetailList;

            eventDetailList = (from x in xDoc.Descendants("ConnectionsSummary")
                               select new ConnectionHistorySummaryData
                               {
                                   Duration = x.Attribute("Duration").Value,
                                   Traffic = x.Attribute("Traffic").Value,
                                   Results = x.Attribute("Results").Value,
                                   Comment = x.Attribute("Description").Value,
                               }).ToList();
            return (eventDetailList);
        }

        /// <summary>
        /// Returns the text of the first ConnectionsSummaryDateRange element in the last loaded
        /// document; First throws InvalidOperationException when there is none.
        /// </summary>
        public string GetConnectionsDateRange()
        {
            return xDoc.Descendants("ConnectionsSummaryDateRange").First().Value;
        }

        public void LoadSummaryList()
        {
            m_SummaryDataList = GetConnectionEventGroupSummaryData();
        }

        public List<ConnectionHistoryData> GetSummaryList()
        {
            return m_SummaryDataList;
        }
    }

    /// <summary>
    /// Row type for detail and group-summary rows. ConnectionId stays a string, so grouping and
    /// matching compare text: 01 and 1 are different groups.
    /// </summary>
    public sealed class ConnectionHistoryData
    {
        public string ConnectionId { get; set; }
        public DateTime ConDateTime { get; set; }
        public string Duration { get; set; }
        public string Traffic { get; set; }
        public string Comment { get; set; }
        public string EventCode { get; set; }
        public ConnectionType EventType { get; set; }
    }

    /// <summary>
    /// Row type for the totals grid, filled only by GetConnectionEventsSummaryData.
    /// </summary>
    public sealed class ConnectionHistorySummaryData
    {
        public string Comment { get; set; }
        public string Duration { get; set; }
        public string Traffic { get; set; }
        public string Results { get; set; }
    }
}

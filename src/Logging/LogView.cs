/*
 * Shows log messages as rows of a four-column details list, adding each new message at the bottom
 * and scrolling it into view.
 */
namespace TorteDex.SensorExplorer.Views.Logging
{
    using System;
    using System.Windows.Forms;
    using Model.Logging;

    /// <summary>
    /// The Log page: one row a message, newest last.
    /// </summary>
    public class LogView : UserControl, ILogView
    {
        private readonly ListView _list;

        public LogView()
        {
            _list = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, HeaderStyle = ColumnHeaderStyle.Nonclickable };
            _list.Columns.Add("Time", 140);
            _list.Columns.Add("Level", 70);
            _list.Columns.Add("System", 110);
            _list.Columns.Add("Message", 600);
            Controls.Add(_list);
        }

        public void AppendLogDisplay(DateTime logTime, LogLevel logLevel, string associatedSystemName, string logMessage)
        {
            // Uses 24-hour time with milliseconds, so messages within the same second still show
            // their order.
            var item = _list.Items.Add(logTime.ToString("yyyy-MM-dd HH:mm:ss.fff"));
            item.SubItems.Add(logLevel.ToString());
            item.SubItems.Add(associatedSystemName);
            item.SubItems.Add(logMessage);
            // Scrolls the list so the row just added is visible.
            item.EnsureVisible();
        }
    }
}

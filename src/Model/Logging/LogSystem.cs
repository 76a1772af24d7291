using System;
using TorteDex.SensorExplorer.Views.Logging;

namespace TorteDex.SensorExplorer.Model.Logging
{
    public enum LogLevel
    {
        Info,
        Warning,
        Error
    }

    /// <summary>
    /// What the program reports, shown on the Log page with its time and level.
    /// </summary>
    public class LogSystem
    {
        private readonly ILogView _logView;

        public LogSystem(ILogView logView)
        {
            _logView = logView;
        }

        public void Log(LogLevel level, string systemName, string message)
        {
            _logView.AppendLogDisplay(DateTime.Now, level, systemName, message);
        }
    }
}

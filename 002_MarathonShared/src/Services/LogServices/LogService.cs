/*
 * Gives one shared logger that appends lines with the local time and level to Log.txt, in a
 * Marathon folder under the application data folder. The static lock serializes writes within this
 * process, and the folder is created on every write in case it is missing.
 */
using System;
using System.IO;

namespace Marathon.Shared.Services.LogServices
{
    /// <summary>
    /// Appends time-stamped lines to Log.txt in the settings folder, for messages at or below the
    /// current level.
    /// </summary>
    public class LogService
    {
        private static readonly LogService _instance = new LogService();
        private static readonly object _lock = new object();

        public static DeviceLogLevel CurrentDeviceLogLevel { get; set; }

        public static string LogFile
        {
            get
            {
                return Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Marathon"), "Log.txt");
            }
        }

        public static LogService Get()
        {
            return _instance;
        }

        public void WriteLine(DeviceLogLevel level, string message)
        {
            // A message passes only when its level's enum value is not above
            // CurrentDeviceLogLevel.
            if (level > CurrentDeviceLogLevel)
                return;
            lock (_lock)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(LogFile));
                File.AppendAllText(LogFile, string.Format("{0:yyyy-MM-dd HH:mm:ss} {1}: {2}{3}", DateTime.Now, level, message, Environment.NewLine));
            }
        }
    }
}

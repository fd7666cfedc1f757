/*
 * Writes time-stamped log lines to the console and, when file logging is on, appends them to a
 * log file beside the configuration file. Logging never throws into its caller.
 */
using System;
using System.IO;
using GhostBridge.Core;

namespace GhostBridge.Utils
{
    /// <summary>
    /// Severity of a log line
    /// </summary>
    public enum LogLevel
    {
        Info,
        WARN
    }

    /// <summary>
    /// Application-wide logger for the console and an optional log file
    /// </summary>
    public static class Logger
    {
        private const string LOG_FILENAME = "AG_Bridge.log";
        private static readonly object _fileLock = new object();

        /// <summary>
        /// Append log lines to LogFilePath; off by default, like AppConfig.EnableFileLogging
        /// </summary>
        public static bool FileLoggingEnabled { get; set; }

        /// <summary>
        /// Get the log file path in the same folder as the configuration file
        /// </summary>
        public static string LogFilePath =>
            Path.Combine(Path.GetDirectoryName(AppConfig.ConfigFilePath)!, LOG_FILENAME);

        /// <summary>
        /// Write one line with time stamp, level and message
        /// </summary>
        public static void Log(string message, LogLevel level)
        {
            string line = $"{DateTime.Now:yyyy-MM-dd HH:mm:ss} [{level}] {message}";
            try
            {
                Console.WriteLine(line);
                if (FileLoggingEnabled)
                {
                    lock (_fileLock) // Saves may log from several threads
                    {
                        File.AppendAllText(LogFilePath, line + Environment.NewLine);
                    }
                }
            }
            catch
            {
                // A failed log write must not break the caller's catch block or save path.
            }
        }

        /// <summary>
        /// Log a message with the exception's text
        /// </summary>
        public static void LogException(string message, Exception ex)
        {
            Log($"{message}: {ex.Message}", LogLevel.WARN);
        }
    }
}

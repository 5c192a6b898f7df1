using NLog;
using NLog.Config;
using NLog.Targets;

namespace ObnoNor
{
    /// <summary>
    /// 日志: writes to Logs/yyyy-MM-dd.log beside the exe.
    /// </summary>
    public static class CyvotorNLog
    {
        /// <summary>
        /// Built once on first use of the class, so the file target exists before any message is
        /// written.
        /// </summary>
        private static readonly Logger logger = CreateLogger();

        private static Logger CreateLogger()
        {
            LoggingConfiguration config = new LoggingConfiguration();
            FileTarget fileTarget = new FileTarget("file");
            fileTarget.FileName = System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "Logs", "${shortdate}.log");
            fileTarget.Layout = "${longdate} ${level:uppercase=true} ${message}";
            config.AddRule(LogLevel.Debug, LogLevel.Fatal, fileTarget);
            // Replaces the process-wide NLog configuration, so any configuration set earlier is
            // lost.
            LogManager.Configuration = config;
            return LogManager.GetLogger("ObnoNor");
        }

        public static void Debug(string message)
        {
            logger.Debug(message);
        }

        public static void Info(string message)
        {
            logger.Info(message);
        }
    }
}

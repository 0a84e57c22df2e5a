using System;
using System.Collections.Generic;
using System.IO;
using Torlalor.INSITE.MessageLogger;

namespace Torlalor.INSITE.BRIMEZA.FIRSTRuleFileManager
{
    /// <summary>
    /// Writes the trace of the Rules File manager: each log category has its own text file,
    /// FIRSTRuleFileManager.&lt;category&gt;.log in the running program's folder. A logging failure
    /// never reaches the caller.
    /// </summary>
    public static class FirstRuleFileManagerTraceLogger
    {
        /// <summary>
        /// The open log file of each category.
        /// </summary>
        private static readonly Dictionary<LogCategory, StreamWriter> _loggers = new Dictionary<LogCategory, StreamWriter>();

        /// <summary>
        /// Logs a message.
        /// </summary>
        /// <param name="logCategory">The log to write to.</param>
        /// <param name="message">The message.</param>
        public static void TryLog(LogCategory logCategory, string message)
        {
            Write(logCategory, null, message);
        }

        /// <summary>
        /// Logs an exception.
        /// </summary>
        /// <param name="logCategory">The log to write to.</param>
        /// <param name="exp">The exception.</param>
        public static void TryLog(LogCategory logCategory, Exception exp)
        {
            Write(logCategory, null, exp);
        }

        /// <summary>
        /// Logs an exception under a code.
        /// </summary>
        /// <param name="logCategory">The log to write to.</param>
        /// <param name="code">The code of the failure.</param>
        /// <param name="exp">The exception.</param>
        public static void TryLog(LogCategory logCategory, string code, Exception exp)
        {
            Write(logCategory, code, exp);
        }

        /// <summary>
        /// Closes the log file of a category. A later entry opens it again.
        /// </summary>
        /// <param name="logCategory">The log to close.</param>
        public static void CloseLogger(LogCategory logCategory)
        {
            try
            {
                lock (_loggers)
                {
                    if (_loggers.Remove(logCategory, out StreamWriter logger))
                    {
                        logger.Dispose();
                    }
                }
            }
            catch (Exception)
            {
                // A logging failure is not the caller's.
            }
        }

        /// <summary>
        /// Appends one entry, with the time and the code where one is given, and flushes it.
        /// </summary>
        private static void Write(LogCategory logCategory, string code, object entry)
        {
            try
            {
                lock (_loggers)
                {
                    if (!_loggers.TryGetValue(logCategory, out StreamWriter logger))
                    {
                        string path = Path.Combine(AppContext.BaseDirectory, "FIRSTRuleFileManager." + logCategory + ".log");
                        logger = new StreamWriter(new FileStream(path, FileMode.Append, FileAccess.Write, FileShare.ReadWrite));
                        logger.AutoFlush = true;
                        _loggers[logCategory] = logger;
                    }
                    logger.WriteLine(code == null ? "{0:O} {2}" : "{0:O} {1} {2}", DateTime.Now, code, entry.ToString());
                }
            }
            catch (Exception)
            {
                // A logging failure is not the caller's.
            }
        }
    }
}

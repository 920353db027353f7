using System;
using System.Globalization;
using System.Runtime.CompilerServices;

namespace TrackIt.Utility.Common.Logging
{
    /// <summary>
    /// Writes log entries to the standard error stream, one line an entry.
    /// </summary>
    public static class Log
    {
        #region Entries
        /// <summary>
        /// Writes an information entry.
        /// </summary>
        /// <param name="format">The message format.</param>
        /// <param name="args">The message arguments.</param>
        public static void Info(string format, params object[] args)
        {
            Write("INFO", null, null, format, args);
        }

        /// <summary>
        /// Writes a debug entry.
        /// </summary>
        /// <param name="format">The message format.</param>
        /// <param name="args">The message arguments.</param>
        public static void Debug(string format, params object[] args)
        {
            Write("DEBUG", null, null, format, args);
        }

        /// <summary>
        /// Writes an error entry.
        /// </summary>
        /// <param name="format">The message format.</param>
        /// <param name="args">The message arguments.</param>
        public static void Error(string format, params object[] args)
        {
            Write("ERROR", null, null, format, args);
        }

        /// <summary>
        /// Writes an error entry for an exception.
        /// </summary>
        /// <param name="exception">The exception.</param>
        /// <param name="format">The message format.</param>
        /// <param name="args">The message arguments.</param>
        public static void Error(Exception exception, string format, params object[] args)
        {
            Write("ERROR", null, exception, format, args);
        }

        /// <summary>
        /// Writes an error entry for an exception.
        /// </summary>
        /// <param name="exception">The exception.</param>
        public static void Error(Exception exception)
        {
            Write("ERROR", null, exception, null, null);
        }

        /// <summary>
        /// Writes an error entry for an exception in a category.
        /// </summary>
        /// <param name="category">The logging category.</param>
        /// <param name="exception">The exception.</param>
        public static void Error(LoggingCategory category, Exception exception)
        {
            Write("ERROR", category, exception, null, null);
        }

        /// <summary>
        /// Writes a warning entry in a category.
        /// </summary>
        /// <param name="category">The logging category.</param>
        /// <param name="message">The message.</param>
        public static void Warn(LoggingCategory category, string message)
        {
            Write("WARN", category, null, "{0}", new object[] { message });
        }
        #endregion

        #region Tracing
        /// <summary>
        /// Writes the entry into a method and starts timing it.
        /// </summary>
        /// <param name="category">The logging category.</param>
        /// <param name="memberName">The method entered; the compiler fills it in.</param>
        /// <returns>The started <see cref="Stopwatch"/> to hand to <see cref="TraceOut"/>.</returns>
        public static Stopwatch TraceIn(LoggingCategory category, [CallerMemberName] string memberName = null)
        {
            Write("TRACE", category, null, "In {0}", new object[] { memberName });
            Stopwatch stopwatch = new Stopwatch();
            stopwatch.Start();
            return stopwatch;
        }

        /// <summary>
        /// Writes the exit from a method with the time spent in it.
        /// </summary>
        /// <param name="category">The logging category.</param>
        /// <param name="stopwatch">The <see cref="Stopwatch"/> returned by <see cref="TraceIn"/>.</param>
        /// <param name="memberName">The method left; the compiler fills it in.</param>
        public static void TraceOut(LoggingCategory category, Stopwatch stopwatch, [CallerMemberName] string memberName = null)
        {
            stopwatch.Stop();
            Write("TRACE", category, null, "Out {0} after {1} ms", new object[] { memberName, stopwatch.ElapsedMilliseconds });
        }
        #endregion

        #region Writing
        /// <summary>
        /// Writes one line: time, level, category, message and exception.
        /// </summary>
        private static void Write(string level, LoggingCategory category, Exception exception, string format, object[] args)
        {
            string message = (format == null) ? string.Empty : string.Format(CultureInfo.InvariantCulture, format, args);

            if (exception != null)
            {
                message = (message + " " + exception).Trim();
            }

            string line = string.Format(CultureInfo.InvariantCulture, "{0:yyyy-MM-dd HH:mm:ss.fff} {1} [{2}] {3}",
                DateTime.Now, level, (category == null) ? "General" : category.Name, message);

            Console.Error.WriteLine(line.Replace(Environment.NewLine, " | "));
        }
        #endregion
    }
}

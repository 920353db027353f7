using System;
using System.IO;

namespace TrackIt.Utility.Common
{
    /// <summary>
    /// Checks of the running process.
    /// </summary>
    public static class ProcessUtility
    {
        #region Assertions
        /// <summary>
        /// Throws an <see cref="InvalidOperationException"/> when the current process runs the named program.
        /// </summary>
        /// <param name="programName">File name of the program, for example <c>Client.exe</c>.</param>
        public static void AssertNotInProcess(string programName)
        {
            // The first command line argument is the program that runs, also under Mono, where
            // the runtime itself is left out.
            string currentProgramName = Path.GetFileName(Environment.GetCommandLineArgs()[0]);

            if (string.Equals(currentProgramName, programName, StringComparison.OrdinalIgnoreCase))
            {
                throw new InvalidOperationException("This operation cannot run in the process of " + programName + ".");
            }
        }
        #endregion
    }
}

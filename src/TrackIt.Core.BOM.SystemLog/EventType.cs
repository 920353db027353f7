namespace TrackIt.Core.BOM.SystemLog
{
    /// <summary>
    /// The kind of a system log entry.
    /// </summary>
    public enum EventType
    {
        /// <summary>
        /// Information.
        /// </summary>
        Info,

        /// <summary>
        /// An error.
        /// </summary>
        Error,

        /// <summary>
        /// An event for the administrator, such as a configuration to mend.
        /// </summary>
        Administrator
    }
}

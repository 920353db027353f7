namespace TrackIt.Core.BOM.SystemLog
{
    /// <summary>
    /// The part of the program that a system log entry concerns.
    /// </summary>
    public enum Context
    {
        /// <summary>
        /// The system as a whole.
        /// </summary>
        System,

        /// <summary>
        /// The System Health component.
        /// </summary>
        SystemHealth
    }
}

namespace TrackIt.Core.BOM.SystemHealth
{
    /// <summary>
    /// The status of a health item.
    /// </summary>
    public enum HealthStatusType
    {
        /// <summary>
        /// Not evaluated yet.
        /// </summary>
        Unknown,

        /// <summary>
        /// The item is healthy.
        /// </summary>
        Healthy,

        /// <summary>
        /// The item needs attention.
        /// </summary>
        Unhealthy,

        /// <summary>
        /// The evaluation failed.
        /// </summary>
        Error,

        /// <summary>
        /// The item is not monitored.
        /// </summary>
        Disabled,

        /// <summary>
        /// The item cannot be monitored here.
        /// </summary>
        NotSupported
    }
}

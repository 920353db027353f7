using System;

namespace TrackIt.Framework.Component
{
    /// <summary>
    /// Tells of a component instance and the process that it runs in.
    /// </summary>
    [Serializable]
    public class InstanceInformation
    {
        #region PROPERTIES
        /// <summary>
        /// Gets or sets the component name.
        /// </summary>
        public string ComponentName { get; set; }

        /// <summary>
        /// Gets or sets the name of the machine that runs the instance.
        /// </summary>
        public string MachineName { get; set; }

        /// <summary>
        /// Gets or sets the id of the process that runs the instance.
        /// </summary>
        public int ProcessId { get; set; }

        /// <summary>
        /// Gets or sets the name of the process that runs the instance.
        /// </summary>
        public string ProcessName { get; set; }

        /// <summary>
        /// Gets or sets the time that the process started.
        /// </summary>
        public DateTime ProcessStartTime { get; set; }
        #endregion
    }
}

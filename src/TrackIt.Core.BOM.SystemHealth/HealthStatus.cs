using TrackIt.Core.Localization;

namespace TrackIt.Core.BOM.SystemHealth
{
    /// <summary>
    /// The outcome of one evaluation of a health item.
    /// </summary>
    public class HealthStatus
    {
        #region Construction
        /// <summary>
        /// Initializes a new instance of the <see cref="HealthStatus"/> class.
        /// </summary>
        /// <param name="statusType">The status type.</param>
        /// <param name="statusDescription">The description of the status.</param>
        /// <param name="statusDetails">The details of the status; may be null.</param>
        public HealthStatus(HealthStatusType statusType, LocalizedStringWithNoSubstitutions statusDescription, LocalizedString statusDetails)
        {
            StatusType = statusType;
            StatusDescription = statusDescription;
            StatusDetails = statusDetails;
        }
        #endregion

        #region PROPERTIES
        /// <summary>
        /// Gets the status type.
        /// </summary>
        public HealthStatusType StatusType { get; private set; }

        /// <summary>
        /// Gets the description of the status.
        /// </summary>
        public LocalizedStringWithNoSubstitutions StatusDescription { get; private set; }

        /// <summary>
        /// Gets the details of the status; may be null.
        /// </summary>
        public LocalizedString StatusDetails { get; private set; }
        #endregion
    }
}

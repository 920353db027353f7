namespace TrackIt.Core.BOM.SystemHealth
{
    /// <summary>
    /// A monitored item and its stored status.
    /// </summary>
    public class HealthItem
    {
        #region Construction
        /// <summary>
        /// Initializes a new instance of the <see cref="HealthItem"/> class, not stored yet.
        /// </summary>
        /// <param name="name">The item name.</param>
        /// <param name="nameUIFieldId">The UI field id of the localized name; may be null.</param>
        public HealthItem(string name, int? nameUIFieldId)
        {
            Name = name;
            NameUIFieldId = nameUIFieldId;
        }
        #endregion

        #region PROPERTIES
        /// <summary>
        /// Gets the id of the stored item; 0 until it is stored.
        /// </summary>
        public int Id { get; internal set; }

        /// <summary>
        /// Gets the item name.
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// Gets the UI field id of the localized name; may be null.
        /// </summary>
        public int? NameUIFieldId { get; private set; }

        /// <summary>
        /// Gets the status type.
        /// </summary>
        public HealthStatusType StatusType { get; internal set; }

        /// <summary>
        /// Gets the description of the status, as text.
        /// </summary>
        public string StatusDescription { get; internal set; }

        /// <summary>
        /// Gets the details of the status, as text; may be null.
        /// </summary>
        public string StatusDetails { get; internal set; }
        #endregion

        #region Methods
        /// <summary>
        /// Sets the status of the item.
        /// </summary>
        /// <param name="status">The status.</param>
        public void SetStatus(HealthStatus status)
        {
            StatusType = status.StatusType;
            StatusDescription = status.StatusDescription.ToString();
            StatusDetails = (status.StatusDetails == null) ? null : status.StatusDetails.ToString();
        }
        #endregion
    }
}

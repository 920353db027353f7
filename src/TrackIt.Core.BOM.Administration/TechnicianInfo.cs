namespace TrackIt.Core.BOM.Administration
{
    /// <summary>
    /// A technician, known by name.
    /// </summary>
    public class TechnicianInfo
    {
        #region Construction
        /// <summary>
        /// Initializes a new instance of the <see cref="TechnicianInfo"/> class.
        /// </summary>
        /// <param name="name">The technician name.</param>
        public TechnicianInfo(string name)
        {
            Name = name;
        }
        #endregion

        #region PROPERTIES
        /// <summary>
        /// Gets the technician name.
        /// </summary>
        public string Name { get; private set; }
        #endregion
    }
}

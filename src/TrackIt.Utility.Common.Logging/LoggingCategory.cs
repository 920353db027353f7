namespace TrackIt.Utility.Common.Logging
{
    /// <summary>
    /// Names the part of the program that writes a log entry.
    /// </summary>
    public class LoggingCategory
    {
        #region Construction
        /// <summary>
        /// Initializes a new instance of the <see cref="LoggingCategory"/> class.
        /// </summary>
        /// <param name="name">Name of the category.</param>
        public LoggingCategory(string name)
        {
            Name = name;
        }
        #endregion

        #region PROPERTIES
        /// <summary>
        /// Gets the name of the category.
        /// </summary>
        public string Name { get; private set; }
        #endregion
    }
}

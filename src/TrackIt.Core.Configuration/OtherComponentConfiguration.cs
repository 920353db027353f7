namespace TrackIt.Core.Configuration
{
    /// <summary>
    /// Base of a component's other configuration, bound to the component's name.
    /// </summary>
    public class OtherComponentConfiguration
    {
        #region Construction
        /// <summary>
        /// Initializes a new instance of the <see cref="OtherComponentConfiguration"/> class.
        /// </summary>
        /// <param name="componentName">The component name.</param>
        protected OtherComponentConfiguration(string componentName)
        {
            ComponentName = componentName;
        }
        #endregion

        #region PROPERTIES
        /// <summary>
        /// Gets the component name.
        /// </summary>
        public string ComponentName { get; private set; }
        #endregion
    }
}

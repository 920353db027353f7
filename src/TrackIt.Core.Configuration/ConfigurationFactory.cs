namespace TrackIt.Core.Configuration
{
    /// <summary>
    /// Hands out the configuration component.
    /// </summary>
    public static class ConfigurationFactory
    {
        #region FACTORY METHODS
        /// <summary>
        /// Gets the configuration component; dispose it to let other threads save.
        /// </summary>
        /// <returns>The configuration component.</returns>
        public static ConfigurationComponent GetInstance()
        {
            return new ConfigurationComponent();
        }
        #endregion
    }
}

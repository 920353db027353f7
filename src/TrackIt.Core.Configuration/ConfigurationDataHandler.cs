using System.Collections.Generic;

namespace TrackIt.Core.Configuration
{
    /// <summary>
    /// Base of the objects that read settings from a component configuration and save their changes to it.
    /// </summary>
    public abstract class ConfigurationDataHandler
    {
        #region FIELDS
        /// <summary>
        /// The component name.
        /// </summary>
        private readonly string _componentName;

        /// <summary>
        /// The names of the parameters changed since the last save.
        /// </summary>
        private readonly Dictionary<string, bool> _configurationUpdateFlags = new Dictionary<string, bool>();
        #endregion

        #region Construction
        /// <summary>
        /// Initializes a new instance of the <see cref="ConfigurationDataHandler"/> class and reads the component configuration.
        /// </summary>
        /// <param name="componentName">The component name.</param>
        protected ConfigurationDataHandler(string componentName)
        {
            _componentName = componentName;
            ComponentRootSection = RampComponentConfiguration.GetComponentConfiguration(componentName);
        }
        #endregion

        #region PROPERTIES
        /// <summary>
        /// Gets the root section of the component configuration, as read at construction.
        /// </summary>
        protected ConfigurationSection ComponentRootSection { get; private set; }

        /// <summary>
        /// Gets the flags of the parameters changed since the last save, by parameter name.
        /// </summary>
        protected Dictionary<string, bool> ConfigurationUpdateFlags
        {
            get
            {
                return _configurationUpdateFlags;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Gets a handler with the default values.
        /// </summary>
        /// <returns>The handler with the default values.</returns>
        public abstract ConfigurationDataHandler GetDefaultValues();

        /// <summary>
        /// Writes the values of this handler into the given root section.
        /// </summary>
        /// <param name="latestComponentRootSection">The latest stored root section of the component configuration.</param>
        protected abstract void SaveChangesCore(ConfigurationSection latestComponentRootSection);

        /// <summary>
        /// Hands the latest stored root section to <see cref="SaveChangesCore"/> and stores it.
        /// </summary>
        public void SaveChanges()
        {
            using (ConfigurationFactory.GetInstance())
            {
                ConfigurationSection latestComponentRootSection = RampComponentConfiguration.GetComponentConfiguration(_componentName);
                SaveChangesCore(latestComponentRootSection);
                RampComponentConfiguration.SaveComponentConfiguration(_componentName, latestComponentRootSection);
            }

            ConfigurationUpdateFlags.Clear();
        }

        /// <summary>
        /// Gets a nested section, adding an empty one when there is none of that name.
        /// </summary>
        /// <param name="parentSection">The section that holds it.</param>
        /// <param name="name">The section name.</param>
        /// <returns>The nested section.</returns>
        protected ConfigurationSection GetOrCreateSubsection(ConfigurationSection parentSection, string name)
        {
            ConfigurationSection subsection = parentSection.GetSubsection(name);

            if (subsection == null)
            {
                subsection = new ConfigurationSection(name);
                parentSection.SetSubsection(subsection);
            }

            return subsection;
        }
        #endregion
    }
}

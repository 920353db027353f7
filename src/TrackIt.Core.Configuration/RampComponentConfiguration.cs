using System;
using System.IO;
using System.Xml.Linq;

namespace TrackIt.Core.Configuration
{
    /// <summary>
    /// Reads and saves component configurations: one XML file a component in the folder
    /// <c>Configuration</c> under the application's base directory.
    /// </summary>
    public static class RampComponentConfiguration
    {
        #region CONSTANTS
        /// <summary>
        /// Ending of the file of a component configuration.
        /// </summary>
        private const string ConfigurationFileEnding = ".config";

        /// <summary>
        /// Ending of the file of a component remote configuration.
        /// </summary>
        private const string RemoteConfigurationFileEnding = ".remote.config";

        /// <summary>
        /// Ending of the file of a component default configuration.
        /// </summary>
        private const string DefaultConfigurationFileEnding = ".default.config";
        #endregion

        #region PROPERTIES
        /// <summary>
        /// Gets the folder of the configuration files.
        /// </summary>
        internal static string ConfigurationFolder
        {
            get
            {
                return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Configuration");
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Gets the component configuration.
        /// </summary>
        /// <param name="componentName">The component name.</param>
        /// <returns>The root section; an empty one named after the component when there is no file.</returns>
        public static ConfigurationSection GetComponentConfiguration(string componentName)
        {
            return Load(componentName, ConfigurationFileEnding);
        }

        /// <summary>
        /// Gets the component remote configuration.
        /// </summary>
        /// <param name="componentName">The component name.</param>
        /// <returns>The root section; an empty one named after the component when there is no file.</returns>
        public static ConfigurationSection GetComponentRemoteConfiguration(string componentName)
        {
            return Load(componentName, RemoteConfigurationFileEnding);
        }

        /// <summary>
        /// Gets the component default configuration.
        /// </summary>
        /// <param name="componentName">The component name.</param>
        /// <returns>The root section; an empty one named after the component when there is no file.</returns>
        public static ConfigurationSection GetComponentConfigurationDefault(string componentName)
        {
            return Load(componentName, DefaultConfigurationFileEnding);
        }

        /// <summary>
        /// Saves the component configuration.
        /// </summary>
        /// <param name="componentName">The component name.</param>
        /// <param name="componentConfiguration">The root section.</param>
        public static void SaveComponentConfiguration(string componentName, ConfigurationSection componentConfiguration)
        {
            Save(componentName, ConfigurationFileEnding, componentConfiguration);
        }

        /// <summary>
        /// Saves the component remote configuration.
        /// </summary>
        /// <param name="componentName">The component name.</param>
        /// <param name="componentConfiguration">The root section.</param>
        public static void SaveComponentRemoteConfiguration(string componentName, ConfigurationSection componentConfiguration)
        {
            Save(componentName, RemoteConfigurationFileEnding, componentConfiguration);
        }

        /// <summary>
        /// Reads one configuration file.
        /// </summary>
        private static ConfigurationSection Load(string componentName, string fileEnding)
        {
            string path = Path.Combine(ConfigurationFolder, componentName + fileEnding);

            if (!File.Exists(path))
            {
                return new ConfigurationSection(componentName);
            }

            return new ConfigurationSection(XDocument.Load(path).Root);
        }

        /// <summary>
        /// Writes one configuration file while no other thread saves.
        /// </summary>
        private static void Save(string componentName, string fileEnding, ConfigurationSection componentConfiguration)
        {
            using (ConfigurationFactory.GetInstance())
            {
                Directory.CreateDirectory(ConfigurationFolder);
                new XDocument(new XElement(componentConfiguration.Element)).Save(Path.Combine(ConfigurationFolder, componentName + fileEnding));
            }
        }
        #endregion
    }
}

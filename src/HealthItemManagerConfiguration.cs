using System;
using System.Collections.Generic;
using System.Linq;
using TrackIt.Core.Configuration;
using TrackIt.Utility.Common.Logging;
using TrackIt.Utility.Common;

namespace TrackIt.Core.SystemHealth
{
    /// <summary>
    /// Handles the extraction of System Health Monitored Item descriptors from configuration file.
    /// </summary>
    /// <remarks>
    /// Allows the caller to set the Monitored Item names it is interested in.
    /// </remarks>
    public class HealthItemManagerConfiguration : ConfigurationDataHandler
    {
        #region CONSTANTS
        /// <summary>
        /// Name of the <see cref="TrackIt.Core.Configuration.ConfigurationSection"/> containing the health item descriptors.
        /// </summary>
        private const string HealthItemDescriptorsSectionName = "HealthItemDescriptors";

        /// <summary>
        /// Name of the <see cref="TrackIt.Core.Configuration.ConfigurationSection"/> containing the properties for each health item.
        /// </summary>
        private const string PropertiesSectionName = "Properties";

        /// <summary>
        /// Name of the attribute containing the property value.
        /// </summary>
        private const string PropertyValueAttributeName = "value";

        /// <summary>
        /// Name of the parameter containing the Monitored Item Manager fully qualified type name. 
        /// </summary>
        private const string ManagerTypeNameParameterName = "ManagerType";

        /// <summary>
        /// Name of the parameter containing the Monitored Item Status Changed Handler fully qualified type name.
        /// </summary>
        private const string StatusChangedHandlerParameterName = "StatusChangedHandler";

        /// <summary>
        /// Name of the parameter containing the Monitored Item Support Article URL.
        /// </summary>
        private const string SupportArticleUrlParameterName = "SupportArticleUrl";    

        #endregion

        #region FIELDS
        /// <summary>
        /// Configuration section containing health item descriptors.
        /// </summary>
        private ConfigurationSection _systemHealthManagerConfig;

        /// <summary>
        /// List of health item descriptors.
        /// </summary>
        private List<HealthItemDescriptor> _healthItemDescriptors;

        #endregion

        #region PROPERTIES
        /// <summary>
        /// Gets the root <see cref="TrackIt.Core.Configuration.ConfigurationSection"/> that contains all the parameters for this as well as nested objects. 
        /// </summary>
        public ConfigurationSection RootConfigurationSection
        {
            get
            {
                return _systemHealthManagerConfig;
            }
        }

        /// <summary>
        /// Gets a list of <see cref="HealthItemDescriptor"/> objects from config file.
        /// </summary>
        /// <remarks>
        /// Initializes the <see cref="_healthItemDescriptors"/> field from the configuration file
        /// if it is not already set, else, returns the field value.
        /// </remarks>
        public List<HealthItemDescriptor> HealthItemDescriptors
        {
            get
            {
                List<HealthItemDescriptor> healthItemDescriptors = null;

                // The list is built once and cached; later reads return the same list, including
                // any properties that GetProperty later replaced with defaults.
                if (_healthItemDescriptors == null)
                {
                    try
                    {
                        // The section is read in the constructor, so a missing
                        // HealthItemDescriptors section is only detected here, on first access.
                        if (_systemHealthManagerConfig != null)
                        {
                            // The list is cached only once every descriptor is read, so a
                            // failure part way through leaves nothing cached.
                            healthItemDescriptors = new List<HealthItemDescriptor>();

                            // for each descriptor defined in the configuration file create a new HealthItemDescriptor object
                            foreach (ConfigurationSection descriptorConfigurationSection in _systemHealthManagerConfig.GetSubsections().Values)
                            {
                                // get descriptor basic info from configuration
                                HealthItemDescriptor descriptor = new HealthItemDescriptor(descriptorConfigurationSection.Name,
                                    descriptorConfigurationSection.GetStringParameterValue(ManagerTypeNameParameterName),
                                    descriptorConfigurationSection.GetStringParameterValue(StatusChangedHandlerParameterName),
                                    descriptorConfigurationSection.GetStringParameterValue(SupportArticleUrlParameterName)
                                    );

                                // A descriptor with no Properties subsection is still added, with
                                // an empty property dictionary.
                                ConfigurationSection propertiesConfigurationSection = descriptorConfigurationSection.GetSubsection(PropertiesSectionName);

                                // if properties subsection is defined
                                if (propertiesConfigurationSection != null)
                                {
                                    // get all properties for the descriptor
                                    foreach (ConfigurationParameter propertyParameter in propertiesConfigurationSection.GetParameters().Values)
                                    {
                                        // A property parameter without a value attribute makes
                                        // this throw, which aborts loading and makes this call
                                        // return null; a repeated property name keeps the last
                                        // value read.
                                        descriptor.Properties.AddOrSetProperty(propertyParameter.Name, propertyParameter.GetAttribute(PropertyValueAttributeName).Value);
                                    }
                                }

                                // add the new descriptor to the list
                                healthItemDescriptors.Add(descriptor);
                            }

                            _healthItemDescriptors = healthItemDescriptors;
                        }
                        else
                        {
                            // failed to retrieve the fields from the configuration file
                            Log.Error("Could not read {0} from configuration", HealthItemDescriptorsSectionName);
                            // Returning null rather than an empty list tells callers that the
                            // descriptors could not be read.
                            return null;
                        }
                    }
                    catch (Exception ex)
                    {
                        Log.Error(ex, "Could not read {0} from configuration", HealthItemDescriptorsSectionName);
                        // On any failure the caller gets null, and a later read tries again.
                        return null;
                    }
                }

                return _healthItemDescriptors;
            }
        }
        
        #endregion

        #region Construction

        /// <summary>
        /// Initializes a new instance of the <see cref="HealthItemManagerConfiguration"/> class.
        /// </summary>
        /// <remarks>
        /// It also loads the service configuration.
        /// </remarks>
        internal HealthItemManagerConfiguration()
            : base(typeof(SystemHealth).Namespace)
        {
            // Only the HealthItemDescriptors subsection is kept; it is null when that subsection
            // is absent, which the descriptor getter checks.
            _systemHealthManagerConfig = ComponentRootSection.GetSubsection(HealthItemDescriptorsSectionName);
        }
        #endregion

        #region Methods

        /// <summary>
        /// Gets and sets the default System Health Monitored Item manager configuration values.
        /// </summary>
        /// <returns>A <see cref="HealthItemManagerConfiguration"></see> instance with default System Health Monitored Item manager configuration values.</returns>
        public override ConfigurationDataHandler GetDefaultValues()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Update in-memory properties to the given <see cref="TrackIt.Core.Configuration.ConfigurationSection"/>.
        /// </summary>
        /// <param name="latestComponentRootSection">Component root configuration section.</param>
        protected override void SaveChangesCore(ConfigurationSection latestComponentRootSection)
        {
            throw new NotSupportedException();
        }

        #endregion
    }
}

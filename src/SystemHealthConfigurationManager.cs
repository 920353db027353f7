using TrackIt.Core.Configuration;

namespace TrackIt.Core.SystemHealth
{
    /// <summary>
    /// Component configuration manager for System Health.
    /// </summary>
    [System.Diagnostics.DebuggerNonUserCode()]
    public class SystemHealthConfigurationManager
    {
        #region FIELDS

        /// <summary>
        /// The <see cref="ComponentDeploymentSpec"/> instance.
        /// </summary>
        private ComponentDeploymentSpec _componentDeploymentSpec;

        /// <summary>
        /// The <see cref="OtherSystemHealthConfiguration"/> instance.
        /// </summary>
        private OtherSystemHealthConfiguration _otherSystemHealthConfiguration;

        #endregion

        #region PROPERTIES

        /// <summary>
        /// Gets the Monitored Item configuration information.
        /// </summary>
        /// <value>Returns a new instance of <see cref="HealthItemManagerConfiguration"/> class which holds Monitored Item setting.</value>
        public HealthItemManagerConfiguration HealthItemManagerConfiguration
        {
            get
            {
                // A new configuration object is built on every read, so each access reloads the
                // section and rebuilds the descriptor list; callers should keep the instance if
                // they read it more than once.
                return new HealthItemManagerConfiguration();
            }
        }

        /// <summary>
        /// Gets the System Health Work Order Generation configuration information.
        /// </summary>
        /// <value>Returns a new instance of <see cref="SystemHealthWorkOrderGenerationConfiguration"/> class which holds Monitored Item setting.</value>
        public SystemHealthWorkOrderGenerationConfiguration WorkOrderGenerationConfiguration
        {
            get
            {
                // As with the Monitored Item configuration, every read builds a new object and
                // reloads the values, so changes set on one instance are not seen through this
                // property.
                return new SystemHealthWorkOrderGenerationConfiguration();
            }
        }

        #endregion

        #region Construction
        /// <summary>
        /// Initializes a new instance of the <see cref="SystemHealthConfigurationManager"/> class.
        /// </summary>
        internal SystemHealthConfigurationManager()
        {

        }
        #endregion

        #region Methods

        /// <summary>
        /// Gets the related deployment information about the component.
        /// </summary>
        /// <value>A <see cref="ComponentDeploymentSpec"/> object with details of how the component is supposed to be deployed.</value>
        public virtual ComponentDeploymentSpec DeploymentSpec
        {
            get
            {
                // Created lazily and cached for the life of this manager, with no locking;
                // concurrent first reads may each create an instance, and the last one stored
                // wins.
                if (_componentDeploymentSpec == null)
                {
                    _componentDeploymentSpec = new ComponentDeploymentSpec("TrackIt.Core.SystemHealth");
                }

                return _componentDeploymentSpec;
            }
        }

        /// <summary>
        /// Gets the other configuration information.
        /// </summary>
        /// <value>A <see cref="OtherSystemHealthConfiguration"/> object with other configurations.</value>
        public virtual OtherSystemHealthConfiguration OtherConfiguration
        {
            get
            {
                // Same lazy caching as the deployment spec; one instance is shared by every later
                // caller.
                if (_otherSystemHealthConfiguration == null)
                {
                    _otherSystemHealthConfiguration = new OtherSystemHealthConfiguration();
                }

                return _otherSystemHealthConfiguration;
            }
        }

        /// <summary>
        /// Saves the configuration.
        /// </summary>
        /// <param name="componentRootSection">The component root configuration section.</param>
        public void SaveConfiguration(ConfigurationSection componentRootSection)
        {
            // The component name string must match the one used in SystemHealth and in the
            // deployment spec, or the save targets a different component.
            RampComponentConfiguration.SaveComponentConfiguration("TrackIt.Core.SystemHealth", componentRootSection);
        }

        #endregion
    }
}

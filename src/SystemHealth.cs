using System;
using TrackIt.Core.Configuration;
using TrackIt.Core.DataAccess;
using TrackIt.Framework.Component;
using TrackIt.Utility.CodeGeneration;
using TrackIt.Utility.Common.Logging;

namespace TrackIt.Core.SystemHealth
{
    /// <summary>
    /// Defines the System Health service.
    /// </summary>
    [ComponentName("SystemHealth")]
    [ComponentType("Service")]
    public abstract class SystemHealth : IService, IFrameworkComponent, IDisposable
    {
        #region FIELDS
        /// <summary>
        /// The service logging category.
        /// </summary>
        private static LoggingCategory _serviceLoggingCategory;

        /// <summary>
        /// The <see cref="SystemHealthConfigurationManager"/> instance.
        /// </summary>
        private static SystemHealthConfigurationManager _configurationManager;

        /// <summary>
        /// The default component configuration.
        /// </summary>
        private static ConfigurationSection _componentConfigurationDefault;
        #endregion

        #region Construction
        /// <summary>
        /// Initializes a new instance of the <see cref="SystemHealth"/> class.
        /// </summary>
        protected SystemHealth()
        {
        }
        #endregion

        #region SECURED INTERFACE
        /// <summary>
        /// Monitors System Health Status.
        /// </summary>
        [ComponentMethodType("visible")]
        public abstract void MonitorSystemHealth();

        /// <summary>
        /// Gets the Monitored Item support article URL.
        /// </summary>
        /// <param name="healthItemName">Monitored Item Name.</param>
        /// <returns>The support article URL.</returns>
        [ComponentMethodType("visible")]
        public abstract string GetHealthItemSupportArticleUrl(string healthItemName);

        /// <summary>
        /// Enables the health item.
        /// </summary>
        /// <param name="dbSession">The database session.</param>
        /// <param name="healthItemId">The health item id.</param>
        [ComponentMethodType("visible")]
        public abstract void EnableHealthItem(DBSession dbSession, int healthItemId);

        /// <summary>
        /// Disables the health item.
        /// </summary>
        /// <param name="dbSession">The database session.</param>
        /// <param name="healthItemId">The health item id.</param>
        [ComponentMethodType("visible")]
        public abstract void DisableHealthItem(DBSession dbSession, int healthItemId);
        #endregion

        #region FRAMEWORK MEMBERS
        /// <summary>
        /// Disposes the component.
        /// </summary>
        public abstract void OnDispose();

        /// <summary>
        /// Initializes the component.
        /// </summary>
        /// <param name="initData">The initialization data.</param>
        public abstract void OnInit(object initData);

        /// <summary>
        /// Reinitializes the component.
        /// </summary>
        /// <param name="initData">The initialization data.</param>
        public abstract void OnReinit(object initData);

        /// <summary>
        /// Called when the component is registered.
        /// </summary>
        public abstract void OnRegister();

        /// <summary>
        /// Releases the component.
        /// </summary>
        public abstract void OnRelease();

        /// <summary>
        /// Gets the instance information.
        /// </summary>
        /// <returns>The instance information.</returns>
        public abstract InstanceInformation GetInstanceInformation();

        /// <summary>
        /// Releases the component resources.
        /// </summary>
        public abstract void Dispose();

        /// <summary>
        /// Gets a value indicating whether the service is running.
        /// </summary>
        public abstract bool IsRunning { get; }

        /// <summary>
        /// Gets or sets the <see cref="AbstractSystemHealthObserver"/> instance.
        /// </summary>
        public abstract AbstractSystemHealthObserver Observer { get; set; }

        /// <summary>
        /// Gets or sets the host.
        /// </summary>
        public abstract string Host { get; set; }

        /// <summary>
        /// Gets or sets the port.
        /// </summary>
        public abstract int Port { get; set; }
        #endregion

        #region STATIC MEMBERS
        /// <summary>
        /// Gets the service logging category.
        /// </summary>
        public static LoggingCategory ServiceLoggingCategory
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                // Lazy and unlocked; concurrent first reads may create separate category objects,
                // which only matters if the category relies on object identity.
                if (_serviceLoggingCategory == null)
                {
                    _serviceLoggingCategory = new LoggingCategory("SystemHealth");
                }

                return _serviceLoggingCategory;
            }
        }

        /// <summary>
        /// Gets the <see cref="SystemHealthConfigurationManager"/> instance.
        /// </summary>
        public static SystemHealthConfigurationManager ConfigurationManager
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                // Lazy and unlocked; concurrent first reads may create two managers, and each
                // would then cache its own deployment spec.
                if (_configurationManager == null)
                {
                    _configurationManager = new SystemHealthConfigurationManager();
                }

                return _configurationManager;
            }
        }

        /// <summary>
        /// Gets the component configuration.
        /// </summary>
        public static ConfigurationSection Configuration
        {
            // Not cached, so each read goes back to the component configuration store.
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return RampComponentConfiguration.GetComponentConfiguration("TrackIt.Core.SystemHealth");
            }
        }

        /// <summary>
        /// Gets the component remote configuration.
        /// </summary>
        public static ConfigurationSection RemoteConfiguration
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return RampComponentConfiguration.GetComponentRemoteConfiguration("TrackIt.Core.SystemHealth");
            }
        }

        /// <summary>
        /// Gets the default component configuration.
        /// </summary>
        public static ConfigurationSection ConfigurationDefault
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                // Cached after the first read, so changes to the default configuration are not
                // seen until the process restarts.
                if (_componentConfigurationDefault == null)
                {
                    _componentConfigurationDefault = RampComponentConfiguration.GetComponentConfigurationDefault("TrackIt.Core.SystemHealth");
                }

                return _componentConfigurationDefault;
            }
        }

        /// <summary>
        /// Saves the component configuration.
        /// </summary>
        /// <param name="componentConfiguration">The component configuration.</param>
        public static void SaveConfiguration(ConfigurationSection componentConfiguration)
        {
            // Same component name used in the other static members; all must match for reads and
            // saves to target one component.
            RampComponentConfiguration.SaveComponentConfiguration("TrackIt.Core.SystemHealth", componentConfiguration);
        }

        /// <summary>
        /// Saves the component remote configuration.
        /// </summary>
        /// <param name="componentConfiguration">The component remote configuration.</param>
        public static void SaveRemoteConfiguration(ConfigurationSection componentConfiguration)
        {
            RampComponentConfiguration.SaveComponentRemoteConfiguration("TrackIt.Core.SystemHealth", componentConfiguration);
        }
        #endregion
    }
}

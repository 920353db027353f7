using System;
using TrackIt.Core.DataAccess;
using TrackIt.Core.Credential;
using TrackIt.Framework.Component;
using TrackIt.Utility.Common.Logging;
using TrackIt.Framework.ErrorHandling;
using TrackIt.Core.Localization;
using TrackIt.Utility.Common;
using TrackIt.Core.Configuration;
using TrackIt.Utility.CodeGeneration;

namespace TrackIt.Core.SystemHealth
{
    /// <summary>
    /// Implements SystemHealth factory.
    /// </summary>
    [System.Diagnostics.DebuggerNonUserCode()]
    public static class SystemHealthFactory
    {
        #region FIELDS
        /// <summary>
        /// Locking object for initialization.
        /// </summary>
        private static object FactoryInitializationLock = new object();

        /// <summary>
        /// Determines if the factory was initialized.
        /// </summary>
        private static bool _isInitialized;

        /// <summary>
        /// The wrapper implementation class.
        /// </summary>
        private static string _wrapperImplementationClass;

        /// <summary>
        /// Type of the wrapper implementation class.
        /// </summary>
        private static Type _wrapperImplementationClassType;

        /// <summary>
        /// Configured instance type.
        /// </summary>
        private static string _configuredInstanceType;

        /// <summary>
        /// The <see cref="AbstractSystemHealthObserver"/> instance.
        /// </summary>
        private static AbstractSystemHealthObserver _observer;

        /// <summary>
        /// The observer class.
        /// </summary>
        private static string _observerClass;

        /// <summary>
        /// The type of the observer class.
        /// </summary>
        private static Type _observerClassType;
        #endregion

        #region PROPERTIES
        /// <summary>
        /// Gets or sets the <see cref="AbstractSystemHealthObserver"/> instance.
        /// </summary>
        /// <value>
        /// The <see cref="AbstractSystemHealthObserver"/> instance.
        /// </value>
        private static AbstractSystemHealthObserver Observer
        {
            get
            {
                return _observer;
            }

            set
            {
                _observer = value;
            }
        }
        #endregion

        #region HELPER METHODS

        /// <summary>
        /// Initializes the deployment information.
        /// </summary>
        private static void InitializeDeploymentInformation()
        {
            // These three values are read once, under the factory lock; later configuration
            // changes are picked up only after the process restarts.
            _wrapperImplementationClass = SystemHealth.ConfigurationManager.DeploymentSpec.ImplementationClass;
            _observerClass = SystemHealth.ConfigurationManager.DeploymentSpec.ObserverClass;
            _configuredInstanceType = SystemHealth.ConfigurationManager.DeploymentSpec.InstanceType;
        }

        #endregion       

        #region UNSECURED INTERFACE
        /// <summary>
        /// Gets a value indicating whether this instance is running.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is running; otherwise, <c>false</c>.
        /// </value>
        public static bool IsRunning
        {
            get
            {
                // Passes null credentials, so IsRunning and GetInstanceInformation work without a
                // logged-in user and build a new instance on every call.
                return GetInstance(null).IsRunning;
            }
        }

        /// <summary>
        /// Gets the instance information.
        /// </summary>
        /// <returns>
        /// A <see cref="InstanceInformation"/> instance.
        /// </returns>
        public static InstanceInformation GetInstanceInformation()
        {
            return GetInstance(null).GetInstanceInformation();
        }

        #endregion

        #region FACTORY METHODS

        /// <summary>
        /// Gets an instance based on the supplied parameters.
        /// </summary>
        /// <param name="credentials">The credentials.</param>
        /// <remarks>
        /// <para>This method will check the component configuration in order to have its environment configured and the instance type determined.</para>
        /// </remarks>
        /// <returns>
        /// A <see cref="SystemHealth"/> implementation which exposes the System Health. 
        /// </returns>
        public static SystemHealth GetInstance(SecurityCredentials credentials)
        {
            // DefaultRuntimeSetting means the configured instance type is used, and null host with
            // port 0 keeps the defaults.
            return GetInstance(ComponentInstanceType.DefaultRuntimeSetting, credentials, null, 0);
        }

        /// <summary>
        /// Gets an instance based on the supplied parameters.
        /// </summary>
        /// <param name="credentials">The credentials.</param>
        /// <param name="host">
        /// Remoting host name which corresponds to the server where the instance is to be remoted. A <c><strong>null</strong></c> value will refer to the default host name for the active remoting application.
        /// </param>
        /// <param name="port">
        /// Remoting port which corresponds to the server where the instance is to be remoted. A value of <c><strong>0</strong></c> will refer to the default port value for the active remoting application.
        /// </param>
        /// <remarks>
        /// <para>This method will check the component configuration in order to have its environment configured and the instance type determined.</para>
        /// </remarks>
        /// <returns>
        /// A <see cref="SystemHealth"/> implementation which exposes the System Health. 
        /// </returns>
        public static SystemHealth GetInstance(SecurityCredentials credentials, string host, int port)
        {
            return GetInstance(ComponentInstanceType.DefaultRuntimeSetting, credentials, host, port);
        }

        /// <summary>
        /// Gets an instance based on the supplied parameters.
        /// </summary>
        /// <param name="requestedInstanceType">Type of the instance to override.</param>
        /// <param name="credentials">The credentials.</param>
        /// <param name="host">
        /// Remoting host name which corresponds to the server where the instance is to be remoted. A <c><strong>null</strong></c> value will refer to the default host name for the active remoting application.
        /// </param>
        /// <param name="port">
        /// Remoting port which corresponds to the server where the instance is to be remoted. A value of <c><strong>0</strong></c> will refer to the default port value for the active remoting application.
        /// </param>
        /// <remarks>
        /// <para>This method will check the component configuration in order to have its environment configured and the instance type determined.</para>
        /// </remarks>
        /// <returns>
        /// A <see cref="SystemHealth"/> implementation which exposes the System Health. 
        /// </returns>
        private static SystemHealth GetInstance(ComponentInstanceType requestedInstanceType, SecurityCredentials credentials, string host, int port)
        {
            try
            {
                // Checked once without the lock and again inside it, so only the first caller does
                // the setup and later calls skip the lock.
                if (_isInitialized == false)
                {
                    lock (FactoryInitializationLock)
                    {
                        if (_isInitialized == false)
                        {
                            InitializeDeploymentInformation();

                            if (ValueUtility.IsEmptyOrNullString(_wrapperImplementationClass))
                            {
                                throw new ConfigurationException(ConfigurationErrorCode.ConfigurationBootstrapError, "Implementation class not specified in configuration.");
                            }

                            // When no instance type is configured and none is requested,
                            // StandAlone is used.
                            string type = ComponentInstanceType.StandAlone.ToString();

                            // The instance type is decided only on the first call; a different
                            // requestedInstanceType passed later has no effect because setup is
                            // skipped.
                            if (ComponentInstanceType.DefaultRuntimeSetting == requestedInstanceType)
                            {
                                if (ValueUtility.IsNotEmptyOrNullString(_configuredInstanceType))
                                {
                                    type = _configuredInstanceType;
                                }
                            }
                            else
                            {
                                type = requestedInstanceType.ToString();
                            }

                            Stopwatch sw = Log.TraceIn(SystemHealth.ServiceLoggingCategory);

                            string[] split = _wrapperImplementationClass.Split(',');
                            // The implementation class must be in "Namespace.Type, Assembly" form;
                            // the type name is replaced with SystemHealth plus the instance type.
                            // For example "A.B.Impl, Lib" with StandAlone gives
                            // "A.B.SystemHealthStandAlone, Lib". Without a comma, split[1] throws.
                            string assemblyTypeName = split[0].Substring(0, split[0].LastIndexOf(".")) + ".SystemHealth" + type + "," + split[1];

                            _wrapperImplementationClassType = Type.GetType(assemblyTypeName);

                            if (_wrapperImplementationClassType == null)
                            {
                                throw new ConfigurationException(ConfigurationErrorCode.ConfigurationBootstrapError, "Cannot load type: " + assemblyTypeName);
                            }

                            if (ValueUtility.IsNotEmptyOrNullString(_observerClass))
                            {
                                // The observer is optional; when it is configured but cannot be
                                // loaded, setup fails instead of running without it.
                                _observerClassType = Type.GetType(_observerClass);

                                if (_observerClassType == null)
                                {
                                    throw new ConfigurationException(ConfigurationErrorCode.ConfigurationBootstrapError, "Cannot load type: " + _observerClass);
                                }
                            }

                            Log.TraceOut(SystemHealth.ServiceLoggingCategory, sw);
                            // Set last, so if any step above throws, the next call repeats the
                            // whole setup.
                            _isInitialized = true;
                        }
                    }
                }

                SystemHealth instance = null;

                if (_wrapperImplementationClassType != null)
                {
                    // A new wrapper is built on every call; only the observer is shared.
                    instance = (SystemHealth)Activator.CreateInstance(_wrapperImplementationClassType);

                    if (ValueUtility.IsNotEmptyOrNullString(host))
                    {
                        instance.Host = host;
                    }

                    if (port > 0)
                    {
                        instance.Port = port;
                    }

                    // The credentials are handed over before the observer is attached, and no
                    // credential check is done here.
                    instance.OnInit(credentials);

                    if (_observerClassType != null)
                    {
                        lock (FactoryInitializationLock)
                        {
                            if (Observer == null)
                            {
                                // One observer is created lazily, under the factory lock, and
                                // shared by all instances.
                                Observer = (AbstractSystemHealthObserver)Activator.CreateInstance(_observerClassType);
                            }
                        }

                        instance.Observer = Observer;
                    }
                }

                return instance;
            }
            catch (BaseException)
            {
                // Exceptions already in the framework hierarchy, including the configuration
                // errors above, pass through unchanged; anything else is logged and wrapped.
                throw;
            }
            catch (Exception ex)
            {
                Log.Error(SystemHealth.ServiceLoggingCategory, ex);
                throw new SystemHealthException(ex, ErrorCode.ComponentInitializationError);
            }
        }

        #endregion
    }
}

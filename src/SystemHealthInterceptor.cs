using System;
using System.Linq;
using TrackIt.Core.Configuration;
using TrackIt.Framework.ErrorHandling;
using TrackIt.Core.BOM;
using TrackIt.Core.BOM.SystemLog;
using TrackIt.Core.SystemLog;
using TrackIt.Utility.Common.Logging;
using System.Diagnostics;
using TrackIt.Utility.Common;
using TrackIt.Core.Localization;
using TrackIt.Framework.Component;
using TrackIt.Core.Credential;
using TrackIt.Core.DataAccess;

namespace TrackIt.Core.SystemHealth
{
    /// <summary>
    /// Implements <see cref="SystemHealth"/> as a wrapper to intercept the security processing before it reaches the actual System Health component functionalities.
    /// </summary>
    [DebuggerNonUserCode()]
    public class SystemHealthInterceptor : SystemHealth
    {        

        #region PRIVATE FIELDS
        /// <summary>
        /// Determines if the error is displayed for observer release.
        /// </summary>
        private static bool _logOnReleaseError = true;

        /// <summary>
        /// Determines if the error is displayed for observer dispose.
        /// </summary>
        private static bool _logOnDisposeError = true;

        /// <summary>
        /// The security credentials
        /// </summary>
        private SecurityCredentials _credentials;

        /// <summary>
        /// The secure delegator.
        /// </summary>
        private ISystemHealthSecureDelegator _secureDelegator;

        /// <summary>
        /// The <see cref="AbstractSystemHealthObserver"/> instance.
        /// </summary>
        private AbstractSystemHealthObserver _observer;
        #endregion

        #region PUBLIC PROPERTIES

        /// <summary>
        /// Gets or sets the secure delegator.
        /// </summary>
        /// <value>
        /// <see cref="ISystemHealthSecureDelegator"/>
        /// </value>
        public ISystemHealthSecureDelegator SecureDelegator
        {
            get
            {
                return _secureDelegator;
            }

            set
            {
                _secureDelegator = value;
            }
        }

        /// <summary>
        /// Gets or sets the host.
        /// </summary>
        /// <remarks>
        /// Invalid for this implementation.
        /// </remarks>
        /// <value>
        /// The host.
        /// </value>
        public override string Host
        {
            get
            {
                // Always runs in process, so host and port are fixed and values set by the factory
                // are ignored.
                return "N/A";
            }
            set
            {

            }
        }

        /// <summary>
        /// Gets or sets the port.
        /// </summary>
        /// <remarks>
        /// Invalid for this implementation.
        /// </remarks>
        /// <value>
        /// The port.
        /// </value>
        public override int Port
        {
            get
            {
                return -1;
            }
            set
            {
                
            }
        }

        #endregion

        #region UNSECURED INTERFACE
        /// <summary>
        /// Determines if SystemHealth service is running.
        /// </summary>
        public override bool IsRunning
        {
            get
            {
                // These members use the delegator without a null check and throw if it was never
                // set or was cleared by Dispose.
                return SecureDelegator.IsRunning;
            }
        } 
        #endregion

        #region ABSTRACT MEMBER IMPLEMENTATION
        #region CONSTRUCTION
        /// <summary>
        /// Initializes a new instance of the <see cref="SystemHealthInterceptor"/> class.
        /// </summary>
        public SystemHealthInterceptor()
        {

        }        
        #endregion
        #region SECURED INTERFACE

        /// <summary>
        /// Monitors System Health Status.
        /// </summary>
        public override void MonitorSystemHealth()
        {
            if (_observer != null)
            {
                _observer.PreMonitorSystemHealth();
            }

            // Every secured call passes the credentials stored by OnInit, so OnInit must run
            // first.
            SecureDelegator.MonitorSystemHealth(_credentials);

            if (_observer != null)
            {
                _observer.PostMonitorSystemHealth();
            }
        }

        /// <summary>
        /// Gets the Monitored Item support article URL.
        /// </summary>
        /// <param name="healthItemName">Monitored Item Name.</param>
        /// <returns>A string representing the underlying concrete class support article url.</returns>
        public override string GetHealthItemSupportArticleUrl(string healthItemName)
        {
            if (_observer != null)
            {
                _observer.PreGetHealthItemSupportArticleUrl(healthItemName);
            }

            string result = SecureDelegator.GetHealthItemSupportArticleUrl(_credentials, healthItemName);

            if (_observer != null)
            {
                _observer.PostGetHealthItemSupportArticleUrl(healthItemName);
            }

            return result;
        }

        /// <summary>
        /// Enables the health item.
        /// </summary>
        /// <param name="dbSession">The database session.</param>
        /// <param name="healthItemId">The health item id.</param>
        public override void EnableHealthItem(DBSession dbSession, int healthItemId)
        {
            if (_observer != null)
            {
                _observer.PreEnableHealthItem(dbSession, healthItemId);
            }

            SecureDelegator.EnableHealthItem(_credentials, dbSession, healthItemId);

            if (_observer != null)
            {
                _observer.PostEnableHealthItem(dbSession, healthItemId);
            }
        }

        /// <summary>
        /// Disables the health item.
        /// </summary>
        /// <param name="dbSession">The database session.</param>
        /// <param name="healthItemId">The health item id.</param>
        public override void DisableHealthItem(DBSession dbSession, int healthItemId)
        {
            if (_observer != null)
            {
                _observer.PreDisableHealthItem(dbSession, healthItemId);
            }

            SecureDelegator.DisableHealthItem(_credentials, dbSession, healthItemId);

            if (_observer != null)
            {
                _observer.PostDisableHealthItem(dbSession, healthItemId);
            }
        }
        #endregion
        #endregion
        #region ABSTRACT FRAMEWORK MEMBER IMPLEMENTATION
        #region FRAMEWORKCOMPONENT
        #region METHODS
        /// <summary>
        /// Called whenever <see cref="TrackIt.Core.Configuration.ConfigurationComponent.Initialize()"/> is being called for related factories.
        /// </summary>
        /// <param name="initData"><see cref="SecurityCredentials"/> instance that was used to get the <see cref="TrackIt.Core.SystemHealth.SystemHealth"/> factory.</param>
        public override void OnInit(object initData)
        {
            // Throws InvalidCastException if initData is not SecurityCredentials; a null is
            // accepted and stored.
            _credentials = (SecurityCredentials)initData;
        }

        /// <summary>
        /// Called whenever <see cref="TrackIt.Core.Configuration.ConfigurationComponent.Reinitialize()"/> is being called for related factories.
        /// </summary>
        /// <param name="initData">The initialization data.</param>
        public override void OnReinit(object initData)
        {
            if (SecureDelegator != null)
            {
                SecureDelegator.OnReinit(initData);
            }
        }

        /// <summary>
        /// Disposes the SystemHealth.  
        /// </summary>
        public override void OnDispose()
        {
            Dispose();
        }

        /// <summary>
        /// Release the actual implementation when SystemHealth factory is about to be released.
        /// </summary>
        /// <remarks>
        /// This method will be called by the TRACK-iT registry when all registered AbstractFactory objects are being released from memory.
        /// </remarks>
        public override void OnRegister()
        {
            if (SecureDelegator != null)
            {
                SecureDelegator.OnRegister();
            }
        }

        /// <summary>
        /// Releases the underlying System Health interceptor instance.
        /// </summary>
        /// <remarks>
        /// This Release() method is not an implementation of IService.Release() which gets called when the client's session is destroyed.
        /// On client side, this method should be used only to notify the server of the any changes needed instead of IService.Release() as per the IService contract to release any reference to IService.
        /// </remarks>
        public override void OnRelease()
        {
            try
            {
                SecureDelegator.OnRelease();
                // The warning flag is static, so one failure stops the warning for every instance
                // until some release succeeds.
                _logOnReleaseError = true;
            }
            catch (Exception ex)
            {
                if (_logOnReleaseError)
                {
                    Log.Warn(ServiceLoggingCategory, "Problems releasing Secure Delegator. Details: " + ex.Message);
                    // Failures are logged once and then swallowed, to avoid repeated warnings on
                    // each release.
                    _logOnReleaseError = false;
                }
            }
        }

        /// <summary>
        /// Releases the underlying System Health Security Delegator instance and this SystemHealthInterceptor.
        /// </summary>
        public override void Dispose()
        {
            try
            {
                if (SecureDelegator != null)
                {
                    SecureDelegator.OnDispose();
                    // Same once-only warning as OnRelease, with its own static flag.
                    _logOnDisposeError = true;
                }
            }
            catch (Exception ex)
            {
                if (_logOnDisposeError)
                {
                    Log.Warn(ServiceLoggingCategory, "Problems disposing Secure Delegator. Details: " + ex.Message);
                    _logOnDisposeError = false;
                }
            }
            finally
            {
                // Cleared even when disposal throws, so the instance cannot be reused afterwards.
                SecureDelegator = null;
                _credentials = null;
                _observer = null;
            }
        }

        /// <summary>
        /// Gets the System Health status information.
        /// </summary>
        /// <returns>
        /// The instance information. 
        /// </returns>
        public override InstanceInformation GetInstanceInformation()
        {
            return SecureDelegator.GetInstanceInformation();
        }     
        #endregion
        #endregion

        #region OBSERVER PATTERN

        /// <summary>
        /// Gets or sets the <see cref="AbstractSystemHealthObserver"/> instance.
        /// </summary>
        /// <value>
        /// The <see cref="AbstractSystemHealthObserver"/> instance.
        /// </value>
        public override AbstractSystemHealthObserver Observer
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
        #endregion
    }
}

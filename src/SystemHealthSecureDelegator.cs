using System;
using System.Diagnostics;
using System.Linq;
using TrackIt.Core.BOM.SystemHealth;
using TrackIt.Core.Credential;
using TrackIt.Core.DAO.SystemHealth;
using TrackIt.Core.DataAccess;
using TrackIt.Framework.Component;
using TrackIt.Utility.Common;

namespace TrackIt.Core.SystemHealth
{
    /// <summary>
    /// Implements the System Health operations in process.
    /// </summary>
    public class SystemHealthSecureDelegator : ISystemHealthSecureDelegator
    {
        #region FIELDS
        /// <summary>
        /// Determines if this instance is running; it stops when disposed.
        /// </summary>
        private bool _isRunning = true;
        #endregion

        #region Component Management Interface
        /// <summary>
        /// Gets a value indicating whether this instance is running.
        /// </summary>
        public bool IsRunning
        {
            get
            {
                return _isRunning;
            }
        }

        /// <summary>
        /// Gets or sets the host.
        /// </summary>
        public string Host { get; set; }

        /// <summary>
        /// Gets or sets the port.
        /// </summary>
        public int Port { get; set; }

        /// <summary>
        /// Tells of this instance and the process that it runs in.
        /// </summary>
        /// <returns>The instance information.</returns>
        public InstanceInformation GetInstanceInformation()
        {
            using (Process process = Process.GetCurrentProcess())
            {
                return new InstanceInformation
                {
                    ComponentName = typeof(SystemHealth).Namespace,
                    MachineName = Environment.MachineName,
                    ProcessId = process.Id,
                    ProcessName = process.ProcessName,
                    ProcessStartTime = process.StartTime
                };
            }
        }
        #endregion

        #region SECURED INTERFACE
        /// <summary>
        /// Evaluates the status of every configured health item.
        /// </summary>
        /// <param name="credentials">The credentials.</param>
        public void MonitorSystemHealth(SecurityCredentials credentials)
        {
            ValueUtility.AssertNotNullObject("credentials", credentials);

            foreach (HealthItemManager manager in HealthItemManagerFactory.GetAll(credentials))
            {
                manager.EvaluateStatus(credentials);
            }
        }

        /// <summary>
        /// Gets the support article URL of a configured health item.
        /// </summary>
        /// <param name="credentials">The credentials.</param>
        /// <param name="healthItemName">The health item name.</param>
        /// <returns>The support article URL.</returns>
        public string GetHealthItemSupportArticleUrl(SecurityCredentials credentials, string healthItemName)
        {
            ValueUtility.AssertNotNullObject("credentials", credentials);

            try
            {
                return SystemHealth.ConfigurationManager.HealthItemManagerConfiguration.HealthItemDescriptors
                    .First(descriptor => descriptor.Name == healthItemName).SupportArticleUrl;
            }
            catch (Exception ex)
            {
                throw new SystemHealthException(ex, SystemHealthErrorCode.GetHealthItemSupportArticleUrlError, healthItemName);
            }
        }

        /// <summary>
        /// Gives the health item the status Unknown, so that the next monitoring evaluates it; the caller saves the session.
        /// </summary>
        /// <param name="credentials">The credentials.</param>
        /// <param name="dbSession">The caller's database session.</param>
        /// <param name="healthItemId">The health item id.</param>
        public void EnableHealthItem(SecurityCredentials credentials, DBSession dbSession, int healthItemId)
        {
            SetHealthItemStatus(credentials, dbSession, healthItemId, new HealthStatus(HealthStatusType.Unknown, HealthItemManager.GetUnknownStatusDescription(), null));
        }

        /// <summary>
        /// Gives the health item the status Disabled, so that monitoring leaves it; the caller saves the session.
        /// </summary>
        /// <param name="credentials">The credentials.</param>
        /// <param name="dbSession">The caller's database session.</param>
        /// <param name="healthItemId">The health item id.</param>
        public void DisableHealthItem(SecurityCredentials credentials, DBSession dbSession, int healthItemId)
        {
            SetHealthItemStatus(credentials, dbSession, healthItemId, new HealthStatus(HealthStatusType.Disabled, HealthItemManager.GetDisabledStatusDescription(), null));
        }

        /// <summary>
        /// Stores a status of the health item in the caller's session.
        /// </summary>
        private static void SetHealthItemStatus(SecurityCredentials credentials, DBSession dbSession, int healthItemId, HealthStatus status)
        {
            ValueUtility.AssertNotNullObject("credentials", credentials);

            try
            {
                HealthItem healthItem = HealthItemDAO.Instance().GetById(dbSession, healthItemId);
                healthItem.SetStatus(status);
                HealthItemDAO.Instance().Persist(dbSession, healthItem);
            }
            catch (Exception ex)
            {
                throw new SystemHealthException(ex, SystemHealthErrorCode.EnableHealthItemError, healthItemId);
            }
        }
        #endregion

        #region Lifecycle
        /// <summary>
        /// Called when the component is initialized; this implementation needs nothing.
        /// </summary>
        /// <param name="initData">The initialization data.</param>
        public void OnInit(object initData)
        {
        }

        /// <summary>
        /// Called when the component is initialized again; this implementation needs nothing.
        /// </summary>
        /// <param name="initData">The initialization data.</param>
        public void OnReinit(object initData)
        {
        }

        /// <summary>
        /// Called when the component is registered; this implementation needs nothing.
        /// </summary>
        public void OnRegister()
        {
        }

        /// <summary>
        /// Called when the component is released; this implementation needs nothing.
        /// </summary>
        public void OnRelease()
        {
        }

        /// <summary>
        /// Called when the component is disposed.
        /// </summary>
        public void OnDispose()
        {
            Dispose();
        }

        /// <summary>
        /// Stops this instance.
        /// </summary>
        public void Dispose()
        {
            _isRunning = false;
        }
        #endregion
    }
}

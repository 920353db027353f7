using System.Diagnostics;
using System.Linq;
using TrackIt.Core.Credential;
using TrackIt.Core.DataAccess;

namespace TrackIt.Core.SystemHealth
{
    /// <summary>
    /// Secure method called before and after the actual System Health component processing.
    /// </summary>
    /// <remarks>
    /// SystemHealthFactory requires that the concrete implementation of the SystemHealth is created from an implementation under the component bundle.
    /// In other words, the SystemHealthFactory always expects a newly created object rather than an object that is provided by a third party framework as a parameter.
    /// Therefore, a new AbstractObserver pattern implementation is necessary to be created specifically for the SystemHealth component.
    /// </remarks>
    [DebuggerNonUserCode()]
    public abstract class AbstractSystemHealthObserver
    {
        #region PROTECTED CONSTRUCTORS
        /// <summary>
        /// Initializes a new instance of the <see cref="TrackIt.Core.SystemHealth.AbstractSystemHealthObserver"/> class.
        /// </summary>
        protected AbstractSystemHealthObserver()
        {
        }
        #endregion

        #region ABSTRACT METHODS

        /// <summary>
        /// Called before performing the actual MonitorSystemHealth() functionality.
        /// </summary>
        public abstract void PreMonitorSystemHealth();

        /// <summary>
        /// Called after performing the actual MonitorSystemHealth() functionality.
        /// </summary>
        public abstract void PostMonitorSystemHealth();

        /// <summary>
        /// Called before performing the actual GetHealthItemSupportArticleUrl() functionality.
        /// </summary>
        /// <param name="healthItemName">Name of the Monitored Item.</param>
        public abstract void PreGetHealthItemSupportArticleUrl(string healthItemName);

        /// <summary>
        /// Called after performing the actual GetHealthItemSupportArticleUrl() functionality.
        /// </summary>
        /// <param name="healthItemName">Name of the Monitored Item.</param>
        public abstract void PostGetHealthItemSupportArticleUrl(string healthItemName);

        /// <summary>
        /// Called before performing the actual EnableHealthItem() functionality.
        /// </summary>
        /// <param name="dbSession">The database session.</param>
        /// <param name="healthItemId">The health item id.</param>
        public abstract void PreEnableHealthItem(DBSession dbSession, int healthItemId);

        /// <summary>
        /// Called after performing the actual EnableHealthItem() functionality.
        /// </summary>
        /// <param name="dbSession">The database session.</param>
        /// <param name="healthItemId">The health item id.</param>
        public abstract void PostEnableHealthItem(DBSession dbSession, int healthItemId);

        /// <summary>
        /// Called before performing the actual DisableHealthItem() functionality.
        /// </summary>
        /// <param name="dbSession">The database session.</param>
        /// <param name="healthItemId">The health item id.</param>
        public abstract void PreDisableHealthItem(DBSession dbSession, int healthItemId);

        /// <summary>
        /// Called after performing the actual DisableHealthItem() functionality.
        /// </summary>
        /// <param name="dbSession">The database session.</param>
        /// <param name="healthItemId">The health item id.</param>
        public abstract void PostDisableHealthItem(DBSession dbSession, int healthItemId);

        #endregion
    }
}

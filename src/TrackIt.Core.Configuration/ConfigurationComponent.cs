using System;
using System.Threading;

namespace TrackIt.Core.Configuration
{
    /// <summary>
    /// The configuration component: while an instance is held, no other thread saves a component configuration.
    /// </summary>
    public sealed class ConfigurationComponent : IDisposable
    {
        #region FIELDS
        /// <summary>
        /// Lock held by the instances.
        /// </summary>
        private static readonly object SaveLock = new object();

        /// <summary>
        /// Determines if this instance has released the lock.
        /// </summary>
        private bool _isDisposed;
        #endregion

        #region Construction
        /// <summary>
        /// Initializes a new instance of the <see cref="ConfigurationComponent"/> class, waiting for the lock.
        /// </summary>
        internal ConfigurationComponent()
        {
            Monitor.Enter(SaveLock);
        }
        #endregion

        #region Methods
        /// <summary>
        /// Releases the lock.
        /// </summary>
        public void Dispose()
        {
            if (!_isDisposed)
            {
                _isDisposed = true;
                Monitor.Exit(SaveLock);
            }
        }
        #endregion
    }
}

using System.Diagnostics;

namespace TrackIt.Core.SystemHealth
{
    /// <summary>
    /// The <see cref="SystemHealth"/> that runs in the caller's process: the interceptor over a
    /// <see cref="SystemHealthSecureDelegator"/>.
    /// </summary>
    [DebuggerNonUserCode()]
    public class SystemHealthStandAlone : SystemHealthInterceptor
    {
        #region Construction
        /// <summary>
        /// Initializes a new instance of the <see cref="SystemHealthStandAlone"/> class.
        /// </summary>
        public SystemHealthStandAlone()
        {
            SecureDelegator = new SystemHealthSecureDelegator();
        }
        #endregion
    }
}

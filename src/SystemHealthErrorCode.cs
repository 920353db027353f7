using System;
using TrackIt.Framework.ErrorHandling;

namespace TrackIt.Core.SystemHealth
{
    /// <summary>
    /// System Health error codes.
    /// </summary>
    [Serializable()]
    public sealed class SystemHealthErrorCode : ErrorCode
    {
        /// <summary>
        /// Error retrieving the support article URL of a Monitored Item.
        /// </summary>
        [DefaultErrorMessage("Cannot retrieve the support article URL for the Monitored Item: {0}")]
        public static readonly SystemHealthErrorCode GetHealthItemSupportArticleUrlError = new SystemHealthErrorCode("Core.SystemHealth.001");

        /// <summary>
        /// Error enabling or disabling a Monitored Item.
        /// </summary>
        [DefaultErrorMessage("Cannot enable or disable the Monitored Item: {0}")]
        public static readonly SystemHealthErrorCode EnableHealthItemError = new SystemHealthErrorCode("Core.SystemHealth.002");

        /// <summary>
        /// Initializes a new instance of the <see cref="SystemHealthErrorCode"/> class.
        /// </summary>
        /// <param name="code">The error code.</param>
        private SystemHealthErrorCode(string code)
            : base(code)
        {
        }
    }
}

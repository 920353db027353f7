using System;
using TrackIt.Framework.ErrorHandling;

namespace TrackIt.Core.Configuration
{
    /// <summary>
    /// Configuration error codes.
    /// </summary>
    [Serializable()]
    public sealed class ConfigurationErrorCode : ErrorCode
    {
        /// <summary>
        /// A component could not be set up from its configuration.
        /// </summary>
        [DefaultErrorMessage("The component could not be set up from its configuration: {0}")]
        public static readonly ConfigurationErrorCode ConfigurationBootstrapError = new ConfigurationErrorCode("Core.Configuration.001");

        /// <summary>
        /// Initializes a new instance of the <see cref="ConfigurationErrorCode"/> class.
        /// </summary>
        /// <param name="code">The error code.</param>
        private ConfigurationErrorCode(string code)
            : base(code)
        {
        }
    }
}

using System;
using System.Runtime.Serialization;
using TrackIt.Framework.ErrorHandling;

namespace TrackIt.Core.Configuration
{
    /// <summary>
    /// Configuration exception class.
    /// </summary>
    [Serializable()]
    public class ConfigurationException : BaseException
    {
        #region Construction
        /// <summary>
        /// Initializes a new instance of the <see cref="ConfigurationException"/> class.
        /// </summary>
        /// <param name="code">The code.</param>
        /// <param name="parameters">The parameters.</param>
        public ConfigurationException(ErrorCode code, params object[] parameters)
            : base(code, parameters)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ConfigurationException"/> class from serialized data.
        /// </summary>
        /// <param name="info">The serialized data.</param>
        /// <param name="context">The context.</param>
        protected ConfigurationException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
        #endregion
    }
}

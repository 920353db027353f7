using System;
using System.Diagnostics;
using TrackIt.Framework.ErrorHandling;

namespace TrackIt.Core.SystemHealth
{
    /// <summary>
    /// System Health exception class.
    /// </summary>
    [DebuggerNonUserCode()]
    [Serializable()]
    public class SystemHealthException : BaseException
    {
        #region Construction
        /// <summary>
        /// Initializes a new instance of the <see cref="TrackIt.Core.SystemHealth.SystemHealthException"/> class.
        /// </summary>
        public SystemHealthException()
            : base()
        {

        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TrackIt.Core.SystemHealth.SystemHealthException"/> class.
        /// </summary>
        /// <param name="code">The code.</param>
        /// <param name="parameters">The parameters.</param>
        public SystemHealthException(ErrorCode code, params object[] parameters)
            : base(code, parameters)
        {

        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TrackIt.Core.SystemHealth.SystemHealthException"/> class.
        /// </summary>
        /// <param name="wrappedException">The wrapped exception.</param>
        /// <param name="code">The code.</param>
        /// <param name="parameters">The parameters.</param>
        public SystemHealthException(Exception wrappedException, ErrorCode code, params object[] parameters)
            : base(wrappedException, code, parameters)
        {

        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TrackIt.Core.SystemHealth.SystemHealthException"/> class.
        /// </summary>
        /// <param name="wrappedException">The wrapped exception.</param>
        public SystemHealthException(Exception wrappedException)
            : base(wrappedException)
        {

        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TrackIt.Core.SystemHealth.SystemHealthException"/> class.
        /// </summary>
        /// <param name="info">The info.</param>
        /// <param name="context">The context.</param>
        protected SystemHealthException(System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {

        }
        #endregion
    }
}

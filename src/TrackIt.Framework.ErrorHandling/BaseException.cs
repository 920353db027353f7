using System;
using System.Globalization;
using System.Runtime.Serialization;

namespace TrackIt.Framework.ErrorHandling
{
    /// <summary>
    /// Base of the components' exceptions: the message is the default message of an <see cref="ErrorCode"/>
    /// formatted with the given parameters.
    /// </summary>
    [Serializable()]
    public class BaseException : Exception
    {
        #region Construction
        /// <summary>
        /// Initializes a new instance of the <see cref="BaseException"/> class.
        /// </summary>
        public BaseException()
            : base()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BaseException"/> class.
        /// </summary>
        /// <param name="code">The error code.</param>
        /// <param name="parameters">The parameters of the error code's message.</param>
        public BaseException(ErrorCode code, params object[] parameters)
            : base(FormatMessage(code, parameters))
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BaseException"/> class.
        /// </summary>
        /// <param name="wrappedException">The exception that caused this one.</param>
        /// <param name="code">The error code.</param>
        /// <param name="parameters">The parameters of the error code's message.</param>
        public BaseException(Exception wrappedException, ErrorCode code, params object[] parameters)
            : base(FormatMessage(code, parameters), wrappedException)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BaseException"/> class with the message of the wrapped exception.
        /// </summary>
        /// <param name="wrappedException">The exception that caused this one.</param>
        public BaseException(Exception wrappedException)
            : base(wrappedException.Message, wrappedException)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BaseException"/> class from serialized data.
        /// </summary>
        /// <param name="info">The serialized data.</param>
        /// <param name="context">The context.</param>
        protected BaseException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
        #endregion

        #region Methods
        /// <summary>
        /// Formats the default message of the error code with the parameters.
        /// </summary>
        private static string FormatMessage(ErrorCode code, object[] parameters)
        {
            return string.Format(CultureInfo.CurrentCulture, code.DefaultMessage, parameters);
        }
        #endregion
    }
}

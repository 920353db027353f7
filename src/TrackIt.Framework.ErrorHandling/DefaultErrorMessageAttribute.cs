using System;

namespace TrackIt.Framework.ErrorHandling
{
    /// <summary>
    /// Gives the message of an <see cref="ErrorCode"/> field; its placeholders take the exception's parameters.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class DefaultErrorMessageAttribute : Attribute
    {
        #region Construction
        /// <summary>
        /// Initializes a new instance of the <see cref="DefaultErrorMessageAttribute"/> class.
        /// </summary>
        /// <param name="message">The message format.</param>
        public DefaultErrorMessageAttribute(string message)
        {
            Message = message;
        }
        #endregion

        #region PROPERTIES
        /// <summary>
        /// Gets the message format.
        /// </summary>
        public string Message { get; private set; }
        #endregion
    }
}

using System;
using System.Reflection;

namespace TrackIt.Framework.ErrorHandling
{
    /// <summary>
    /// An error code; each code is a static field of its class, with a <see cref="DefaultErrorMessageAttribute"/>.
    /// </summary>
    [Serializable()]
    public class ErrorCode
    {
        #region Codes
        /// <summary>
        /// A component could not be initialized.
        /// </summary>
        [DefaultErrorMessage("The component could not be initialized.")]
        public static readonly ErrorCode ComponentInitializationError = new ErrorCode("Framework.ErrorHandling.001");
        #endregion

        #region Construction
        /// <summary>
        /// Initializes a new instance of the <see cref="ErrorCode"/> class.
        /// </summary>
        /// <param name="code">The code.</param>
        protected ErrorCode(string code)
        {
            Code = code;
        }
        #endregion

        #region PROPERTIES
        /// <summary>
        /// Gets the code.
        /// </summary>
        public string Code { get; private set; }

        /// <summary>
        /// Gets the message format given to the field that holds this code.
        /// </summary>
        public string DefaultMessage
        {
            get
            {
                foreach (FieldInfo field in GetType().GetFields(BindingFlags.Public | BindingFlags.Static))
                {
                    ErrorCode code = field.GetValue(null) as ErrorCode;

                    if (code != null && code.Code == Code)
                    {
                        DefaultErrorMessageAttribute attribute = (DefaultErrorMessageAttribute)Attribute.GetCustomAttribute(field, typeof(DefaultErrorMessageAttribute));

                        if (attribute != null)
                        {
                            return attribute.Message;
                        }
                    }
                }

                return Code;
            }
        }
        #endregion
    }
}

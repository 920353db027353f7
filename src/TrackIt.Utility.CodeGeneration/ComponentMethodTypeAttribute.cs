using System;

namespace TrackIt.Utility.CodeGeneration
{
    /// <summary>
    /// Tells how a component method is exposed, for example visible to its callers.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class ComponentMethodTypeAttribute : Attribute
    {
        #region Construction
        /// <summary>
        /// Initializes a new instance of the <see cref="ComponentMethodTypeAttribute"/> class.
        /// </summary>
        /// <param name="methodType">The method type.</param>
        public ComponentMethodTypeAttribute(string methodType)
        {
            MethodType = methodType;
        }
        #endregion

        #region PROPERTIES
        /// <summary>
        /// Gets the method type.
        /// </summary>
        public string MethodType { get; private set; }
        #endregion
    }
}

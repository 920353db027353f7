using System;

namespace TrackIt.Utility.CodeGeneration
{
    /// <summary>
    /// Tells the kind of component that a class implements, for example a service.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ComponentTypeAttribute : Attribute
    {
        #region Construction
        /// <summary>
        /// Initializes a new instance of the <see cref="ComponentTypeAttribute"/> class.
        /// </summary>
        /// <param name="type">The type.</param>
        public ComponentTypeAttribute(string type)
        {
            Type = type;
        }
        #endregion

        #region PROPERTIES
        /// <summary>
        /// Gets the component type.
        /// </summary>
        public string Type { get; private set; }
        #endregion
    }
}

using System;

namespace TrackIt.Utility.CodeGeneration
{
    /// <summary>
    /// Names the component that a class implements.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ComponentNameAttribute : Attribute
    {
        #region Construction
        /// <summary>
        /// Initializes a new instance of the <see cref="ComponentNameAttribute"/> class.
        /// </summary>
        /// <param name="name">The name.</param>
        public ComponentNameAttribute(string name)
        {
            Name = name;
        }
        #endregion

        #region PROPERTIES
        /// <summary>
        /// Gets the component name.
        /// </summary>
        public string Name { get; private set; }
        #endregion
    }
}

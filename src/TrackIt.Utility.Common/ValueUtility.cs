using System;

namespace TrackIt.Utility.Common
{
    /// <summary>
    /// Checks of argument and string values.
    /// </summary>
    public static class ValueUtility
    {
        #region Assertions
        /// <summary>
        /// Throws an <see cref="ArgumentNullException"/> naming the argument when its value is null.
        /// </summary>
        /// <param name="argumentName">Name of the argument.</param>
        /// <param name="value">Value of the argument.</param>
        public static void AssertNotNullObject(string argumentName, object value)
        {
            if (value == null)
            {
                throw new ArgumentNullException(argumentName);
            }
        }

        /// <summary>
        /// Throws an <see cref="ArgumentException"/> naming the argument when its value is null or empty.
        /// </summary>
        /// <param name="argumentName">Name of the argument.</param>
        /// <param name="value">Value of the argument.</param>
        public static void AssertNotEmptyOrNullString(string argumentName, string value)
        {
            if (IsEmptyOrNullString(value))
            {
                throw new ArgumentException("The value cannot be null or empty.", argumentName);
            }
        }
        #endregion

        #region Tests
        /// <summary>
        /// Determines whether the value is neither null nor empty.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns><c>true</c> when the value holds at least one character.</returns>
        public static bool IsNotEmptyOrNullString(string value)
        {
            return !IsEmptyOrNullString(value);
        }

        /// <summary>
        /// Determines whether the value is null or empty.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns><c>true</c> when the value is null or empty.</returns>
        public static bool IsEmptyOrNullString(string value)
        {
            return string.IsNullOrEmpty(value);
        }
        #endregion
    }
}

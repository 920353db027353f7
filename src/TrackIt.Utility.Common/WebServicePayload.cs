using System;

namespace TrackIt.Utility.Common
{
    /// <summary>
    /// The bytes of an object serialized for a web method's answer.
    /// </summary>
    [Serializable]
    public class WebServicePayload
    {
        #region PROPERTIES
        /// <summary>
        /// Gets or sets the serialized object.
        /// </summary>
        public byte[] Payload { get; set; }
        #endregion
    }
}

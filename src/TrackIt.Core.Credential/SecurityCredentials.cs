using System;

namespace TrackIt.Core.Credential
{
    /// <summary>
    /// The credentials that a caller hands to the secured operations of a component.
    /// </summary>
    [Serializable]
    public class SecurityCredentials
    {
    }
}

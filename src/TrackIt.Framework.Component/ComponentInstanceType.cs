namespace TrackIt.Framework.Component
{
    /// <summary>
    /// How a component instance is deployed.
    /// </summary>
    public enum ComponentInstanceType
    {
        /// <summary>
        /// The instance type that the component's configuration names.
        /// </summary>
        DefaultRuntimeSetting,

        /// <summary>
        /// The component runs in the caller's process.
        /// </summary>
        StandAlone
    }
}

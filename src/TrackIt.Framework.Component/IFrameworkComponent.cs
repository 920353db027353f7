namespace TrackIt.Framework.Component
{
    /// <summary>
    /// Marks a component whose instances a factory creates from the component's configuration.
    /// </summary>
    public interface IFrameworkComponent
    {
    }
}

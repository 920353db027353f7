namespace TrackIt.Framework.Component
{
    /// <summary>
    /// Marks a component that offers its operations as a service.
    /// </summary>
    public interface IService
    {
    }
}

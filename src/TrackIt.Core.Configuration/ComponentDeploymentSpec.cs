namespace TrackIt.Core.Configuration
{
    /// <summary>
    /// How a component is deployed, from the <c>Deployment</c> section of its configuration.
    /// </summary>
    public class ComponentDeploymentSpec
    {
        #region CONSTANTS
        /// <summary>
        /// Name of the section holding the deployment.
        /// </summary>
        private const string DeploymentSectionName = "Deployment";
        #endregion

        #region Construction
        /// <summary>
        /// Initializes a new instance of the <see cref="ComponentDeploymentSpec"/> class from the component configuration.
        /// </summary>
        /// <param name="componentName">The component name.</param>
        public ComponentDeploymentSpec(string componentName)
        {
            ConfigurationSection deploymentSection = RampComponentConfiguration.GetComponentConfiguration(componentName).GetSubsection(DeploymentSectionName);

            if (deploymentSection != null)
            {
                ImplementationClass = deploymentSection.GetStringParameterValue("ImplementationClass");
                ObserverClass = deploymentSection.GetStringParameterValue("ObserverClass");
                InstanceType = deploymentSection.GetStringParameterValue("InstanceType");
            }
        }
        #endregion

        #region PROPERTIES
        /// <summary>
        /// Gets the implementation class, as <c>Namespace.Type, Assembly</c>; null when not configured.
        /// </summary>
        public string ImplementationClass { get; private set; }

        /// <summary>
        /// Gets the observer class, as <c>Namespace.Type, Assembly</c>; null when not configured.
        /// </summary>
        public string ObserverClass { get; private set; }

        /// <summary>
        /// Gets the instance type, for example StandAlone; null when not configured.
        /// </summary>
        public string InstanceType { get; private set; }
        #endregion
    }
}

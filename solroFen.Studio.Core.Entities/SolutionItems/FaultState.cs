namespace solroFen.Studio.Core.Entities.SolutionItems
{
    /// <summary>
    /// A list of possible wrong state for a model.
    /// </summary>
    public enum FaultState
    {
        /// <summary>
        /// A model with the specified provider will not be loadable because the provider will not be found.
        /// </summary>
        NotSupported = 0, 
        /// <summary>
        /// The model will be loaded that need a Upgrade.
        /// </summary>
        NeedsUpgrade = 1 , 
        /// <summary>
        /// The application needs to be upgraded to open the model.
        /// </summary>
        NeedsApplicationUpgrade = 2,
        /// <summary>
        /// The model will not be found.
        /// </summary>
        NotFound = 3,
        /// <summary>
        /// The model could not be read.
        /// </summary>
        Error = 4,
        /// <summary>
        /// Other name of NotFound.
        /// </summary>
        Missing = NotFound,
        /// <summary>
        /// Other name of NeedsApplicationUpgrade: the model was written by a newer version.
        /// </summary>
        NewerVersion = NeedsApplicationUpgrade
    }
}

namespace solroFen.Studio.Core.Start {
    /// <summary>
    /// Specifies the type of the result to the StartApplication.
    /// </summary>
    public enum StartType {
        /// <summary>
        /// Gets or sets the closing result.
        /// </summary>
        Close,

        /// <summary>
        /// Gets or sets the continue result.
        /// </summary>
        Continue,

        /// <summary>
        /// Gets or sets the project opening result.
        /// </summary>
        Open,

        /// <summary>
        /// Gets or sets the project creation result.
        /// </summary>
        New
    }
}

using solroFen.Studio.Core.Contract.Presentation;

namespace solroFen.Studio.Core.Start.Results
{
    /// <summary>
    /// Holds the basic information for a ResultBase.
    /// </summary>
    public abstract class ResultBase
    {
        /// <summary>
        /// Initializes a new instance of the ResultBase class.
        /// </summary>
        protected ResultBase()
        {
        }
    }

    /// <summary>
    /// Holds the CloseResult to execute.
    /// </summary>
    internal class CloseResult : ResultBase
    {
    }

    /// <summary>
    /// Holds the ContinueResult to execute.
    /// </summary>
    internal class ContinueResult : ResultBase
    {
    }

    /// <summary>
    /// Holds the CreateResult to execute.
    /// </summary>
    internal class CreateResult : ResultBase
    {
        /// <summary>
        /// Gets the ProjectCreationResult .
        /// </summary>
        public required ProjectCreationResult Result { get; set; }
    }

    /// <summary>
    /// Holds the OpenResult to execute.
    /// </summary>
    internal class OpenResult : ResultBase
    {
        /// <summary>
        /// Gets the solution id to open.
        /// </summary>
        public string SolutionId { get; }

        /// <summary>
        /// Initializes a new instance of the OpenResult class.
        /// </summary>
        public OpenResult(string solutionId)
        {
            // Stored as given, with no check for null or empty. After a successful import, the
            // wizard passes the imported solution's id here, and it becomes the wizard's Result.
            SolutionId = solutionId;
        }
    }
}

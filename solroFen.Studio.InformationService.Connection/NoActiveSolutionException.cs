/*
 * Exception whose fixed message reports that no solution is active.
 */
namespace solroFen.Studio.InformationService.Connection;

using System;

public class NoActiveSolutionException : Exception
{
    public override string Message => "No active solution";
}

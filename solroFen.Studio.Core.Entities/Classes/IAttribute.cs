/*
 * Lets single and chained attributes be handled alike by their remote type.
 */
namespace solroFen.Studio.Core.Entities.Classes;

public interface IAttribute
{
    RemoteAttributeType RemoteAttributeType { get; }
}

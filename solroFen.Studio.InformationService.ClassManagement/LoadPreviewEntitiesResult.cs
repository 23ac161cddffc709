/*
 * Holds a remote class name together with its preview entities; the constructor sets both
 * properties, and nothing here checks either value for null.
 */
using System.Diagnostics.CodeAnalysis;
using solroFen.Studio.Core.Entities.Classes;

namespace solroFen.Studio.InformationService.ClassManagement;

internal class LoadPreviewEntitiesResult
{
    public string RemoteClassName { get; set; }
    public RemoteEntity[] RemoteEntities { get; set; }

    public LoadPreviewEntitiesResult(string remoteClassName, RemoteEntity[] remoteEntities)
    {
        RemoteClassName = remoteClassName;
        RemoteEntities = remoteEntities;
    }
}

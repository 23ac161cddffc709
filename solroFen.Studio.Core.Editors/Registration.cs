/*
 * Get-only records set from primary-constructor arguments: DocumentRegistration pairs an id with a
 * content type, and the internal EditorRegistration holds what EditorRegistry stores per id to
 * match extensions and resolve managers.
 */
using solroFen.Studio.Core.Contract.Documents;
using System;

namespace solroFen.Studio.Core.Editors
{
    public class DocumentRegistration(string id, Type contentType)
    {
        public string Id { get; } = id;

        public Type ContentType { get; } = contentType;
    }

    class EditorRegistration(string id, string[] supportedFileExtensions, Type editorType, Type managerType)
    {
        public string Id { get; } = id;

        public string[] SupportedFileExtensions { get; } = supportedFileExtensions;

        public Type EditorType { get; } = editorType;

        public Type ManagerType { get; } = managerType;
    }
}

/*
 * Pairs a window id with the content type the kernel resolves when that window's content is
 * created.
 */
using System;

namespace solroFen.Studio.Core.Docking;

internal class WindowRegistration
{
    public string Id { get; }

    public Type ContentType { get; }

    public WindowRegistration(string id, Type contentType)
    {
        Id = id;
        ContentType = contentType;
    }
}

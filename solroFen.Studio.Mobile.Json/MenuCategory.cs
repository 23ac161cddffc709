/*
 * Menu group of activators; the array starts empty, not null.
 */
using System;

namespace solroFen.Studio.Mobile.Json;

public class MenuCategory
{
    public Activator[] Items { get; set; } = Array.Empty<Activator>();
}

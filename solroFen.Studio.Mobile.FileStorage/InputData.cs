/*
 * Holds a numeric type plus a name and description that start as empty strings rather than null.
 */
using System;

namespace solroFen.Studio.Mobile.FileStorage.Parsing;
public class InputData
{
    public int Type { get; set; }
    public string Name { get; set; } = string.Empty;
    public string Description { get; set; } = string.Empty;
}

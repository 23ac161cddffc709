/*
 * Pairs a removed output with its position in the root's Outputs list.
 */
using solroFen.Studio.Mobile.Entities;

namespace solroFen.Studio.Mobile.Routines.Remove;
public class OutputMetaData
{
    public required Output Output { get; set; }
    public required int Index { get; set; }
}

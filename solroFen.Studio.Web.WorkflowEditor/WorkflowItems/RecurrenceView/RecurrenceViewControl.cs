using solroFen.Studio.Core.Contract.Controls;
using System.Diagnostics.CodeAnalysis;

namespace solroFen.Studio.Web.WorkflowEditor.WorkflowItems.RecurrenceView;

/// <summary>
/// A <see cref="Control" /> that represents a recurrence view element.
/// </summary>
public class RecurrenceViewControl : WebViewControl
{
}

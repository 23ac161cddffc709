using solroFen.Studio.Core.Contract.Controls;
using System.Diagnostics.CodeAnalysis;

namespace solroFen.Studio.Web.WorkflowEditor.WorkflowItems.MatrixView;

/// <summary>
/// A <see cref="Control" /> that represents a matrix view element.
/// </summary>
public class MatrixViewControl : WebViewControl
{
}

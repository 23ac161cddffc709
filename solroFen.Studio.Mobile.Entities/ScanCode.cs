using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Mobile.Entities.Properties;

namespace solroFen.Studio.Mobile.Entities;

/// <summary>
/// Represents an action that can scan a QR code or barcode.
/// </summary>
public class ScanCode : MobileAction
{
    public ScanCode(Core.Entities.Workflow.Workflow workflow) : base(workflow)
    {
        // No inputs. The single String output "scannedData" carries the scanned text.
        Outputs.Add(new Output(this, "scannedData", Translations.ScanCodeOutputDescription, PortType.String));
    }

    public override string Icon => "ScanCodeIcon";
}

/*
 * Converts the cases of a switch action between entity and data form. Each loaded case is bound to
 * its SwitchAction. Id, name, value and default flag are copied both ways along with custom
 * properties.
 */
using solroFen.Studio.Core.FileStorage.Parsing;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.FileStorage.Data;
using solroFen.Studio.Core.FileStorage;

namespace solroFen.Studio.Mobile.FileStorage.Parsing;

internal class CaseParser
{
    protected readonly CustomPropertiesParser _customPropertiesParser = new();

    /// <summary>
    /// The owning switch action is passed in so the case is constructed already attached to it, not
    /// wired up afterwards.
    /// </summary>
    internal Case LoadCase(CaseData caseData, SwitchAction action)
    {
        var switchCase = new Case(action)
        {
            Id = caseData.Id,
            Name = caseData.Name,
            Value = caseData.Value,
            IsDefault = caseData.IsDefault
        };
        _customPropertiesParser.LoadCustomProperties(switchCase, caseData);

        return switchCase;
    }

    internal CaseData SaveCase(Case switchCase)
    {
        var caseData = new CaseData
        {
            Id = switchCase.Id,
            Name = switchCase.Name,
            Value = switchCase.Value,
            IsDefault = switchCase.IsDefault
        };
        _customPropertiesParser.SaveCustomProperties(switchCase, caseData);

        return caseData;
    }
}

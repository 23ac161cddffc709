/*
 * Declares the switch item's life cycle plus its ordered cases: a case is created for a given
 * switch, given a string value, moved between indexes and deleted on its own.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Mobile.Entities;

namespace solroFen.Studio.Mobile.Contract.Managers;

public interface ISwitchManager
{
    // Switch
    Switch CreateSwitch(Workflow workflow, Point position);
    void DeleteSwitch(Switch @switch);

    // Switch case
    Entities.Case CreateCase(Switch @switch);
    void SetValue(Entities.Case @case, string value);
    void MoveCase(Switch @switch, int oldIndex, int newIndex);
    void DeleteCase(Entities.Case @case);
}

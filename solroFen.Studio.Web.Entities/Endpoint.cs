/*
 * Identifies a navigation target by workflow, view, tab, cockpit or landing-page name. Equality
 * and hashing use those five names, so two endpoints with the same names are interchangeable as
 * keys.
 */
using System;
using solroFen.Studio.Core.Entities;

namespace solroFen.Studio.Web.Entities;

public class Endpoint : Entity
{
  public string WorkflowName { get; set; }
  public string ViewName { get; set; }
  public string TabName { get; set; }
  public string CockpitName { get; set; }
  public string LandingPageName { get; set; }
  public bool PointsToView { get; set; }
  public bool PointsToForm { get; set; }
  public override string Icon => "RouteIcon";

  public override string ToString()
  {
    // A cockpit name takes priority over a landing page; the workflow:view form is used only when
    // both are null.
    if (CockpitName != null)
      return CockpitName;
    else if (LandingPageName != null)
      return LandingPageName;

    // For example, WorkflowName "Orders" and ViewName "List" with a null TabName give
    // "Orders:List"; a TabName of "Main" gives "Orders:List:Main".
    string s = WorkflowName + ":" + ViewName;

    if (TabName != null)
      s += ":" + TabName;

    return s;
  }

  public override bool Equals(object obj)
  {
    // PointsToView and PointsToForm are not compared, so endpoints that differ only in those flags
    // count as equal.
    if (obj is Endpoint e)
      return e.WorkflowName == WorkflowName && e.ViewName == ViewName && e.TabName == TabName && e.CockpitName == CockpitName && e.LandingPageName == LandingPageName;

    return base.Equals(obj);
  }

  /// <summary>
  /// Combines the same five names that Equals compares, so equal endpoints hash alike.
  /// </summary>
  public override int GetHashCode() => HashCode.Combine(WorkflowName, ViewName, TabName, CockpitName, LandingPageName);
}

/*
 * Reference to an item in a named workflow, identified by workflow name, item name and a flag for
 * whether it points to a view. Equality and hashing use exactly those three values.
 */
using System;
using solroFen.Studio.Core.Contract.Attributes;
using solroFen.Studio.Core.Entities;

namespace solroFen.Studio.Mobile.Entities
{
   [HasIcon(Icons.RouteIcon)]
   public class Endpoint : Entity
   {
      #region Properties
      public string WorkflowName
      {
         get;
         set;
      }
      
      public string ItemName
      {
         get;
         set;
      }
      
      public bool PointsToView
      {
         get;
         set;
      }
      
      public override string Icon => Icons.RouteIcon;
       #endregion

      #region Methods
      public override string ToString()
      {
         // Shows only the two names, for example "Main:Start". PointsToView is left out, so two
         // unequal endpoints can print the same text.
         return WorkflowName + ":" + ItemName;
      }
      public override bool Equals(object obj)
      {
         if (obj is Endpoint e)
            return e.WorkflowName == WorkflowName &&
                   e.ItemName == ItemName &&
                   e.PointsToView == PointsToView;

         // Any object that is not an Endpoint falls back to base equality.
         return base.Equals(obj);
      }

      public override int GetHashCode()
      {
         // Hashes the same three values that Equals compares, so equal endpoints always produce
         // equal hash codes.
         return HashCode.Combine(WorkflowName, ItemName, PointsToView);
      }
      #endregion
   }
}

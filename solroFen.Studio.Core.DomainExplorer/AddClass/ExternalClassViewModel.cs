/*
 * Item view model wrapping one external class for the class list, with a display label and a
 * case-insensitive text filter.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Entities.External;
using System;
using System.Linq;

namespace solroFen.Studio.Core.DomainExplorer.AddClass
{
    public class ExternalClassViewModel : HierarchyObject<ExternalClassViewModel>
    {
        public ExternalClass ExternalClass { get; }

        /// <summary>
        /// For Name "Order" and PrintName "Sales.Order" this yields "Order (Sales.Order)".
        /// </summary>
        public string DisplayName
            => $"{Name} ({ExternalClass.PrintName})";

        public ExternalClassViewModel(ExternalClass externalClass)
        {
            ExternalClass = externalClass;
            Name = ExternalClass.Name;
        }

        public override bool MatchesFilter(string filter)
        {
            // Matches on the display label, so the filter "sales" matches the example above
            // through its print name.
            return DisplayName.Contains(filter, StringComparison.OrdinalIgnoreCase);
        }
    }
}

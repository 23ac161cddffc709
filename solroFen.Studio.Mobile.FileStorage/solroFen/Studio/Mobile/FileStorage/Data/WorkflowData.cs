/*
 * Describes a workflow as a data object extending EntityData, holding its edge and item lists.
 */
using solroFen.Studio.Core.FileStorage.DataClasses;
using System;
using System.Collections.Generic;

namespace solroFen.Studio.Mobile.FileStorage.Data
{
    public class WorkflowData : EntityData
    {

        [Obsolete("This property is deprecated since version 2.5. It will be removed in Version 2.11. Use the new property Edges instead.")]
        public List<EdgeData> Transitions { get; set; }
        /// <summary>
        /// Starts as an empty list, unlike Transitions, which stays null unless assigned.
        /// </summary>
        public List<EdgeData> Edges { get; set; } = new List<EdgeData>();

        public List<WorkflowItemData> Items { get; set; } = new List<WorkflowItemData>();
    }
}

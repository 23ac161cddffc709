using solroFen.Studio.Core.Entities.Workflow;
using System.Drawing;

namespace solroFen.Studio.Core.Contract.Workflow
{
	/// <summary>
	/// Defines a manager that can handle edge modifications.
	/// </summary>
	public interface IEdgeManager
	{
		/// <summary>
		/// Sets the start point of an edge on a specific place.
		/// </summary>
		/// <param name="edge">The edge to modify.</param>
		/// <param name="position">The position of the connected item.</param>
		/// <param name="size">The size of the connected item.</param>
		/// <param name="start">The first point of the edge.</param>
		/// <param name="end">The last point of the edge.</param>
		void SetStartPoint(IEdge edge, Point position, Size size, Point start, Point end);

		/// <summary>
		/// Sets the start item of an edge.
		/// </summary>
		/// <param name="edge">The edge to add the item to. </param>
		/// <param name="item">The item to be set as start.</param>
		void SetStartItem(IEdge edge, WorkflowItem item);

		/// <summary>
		/// Sets the start item of an edge.
		/// </summary>
		/// <param name="edge">The edge to add the item to. </param>
		/// <param name="item">The item to be set as start.</param>
		/// <param name="position">The position of the item.</param>
		/// <param name="size">The size of the item.</param>
		/// <param name="start">The first point of the edge.</param>
		/// <param name="end">The last point of the edge.</param>
		void SetStartItem(IEdge edge, WorkflowItem item, Point position, Size size, Point start, Point end);

		/// <summary>
		/// Sets the end point of an edge on a specific place.
		/// </summary>
		/// <param name="edge">The edge to modify.</param>
		/// <param name="position">The position of the connected item.</param>
		/// <param name="size">The size of the connected item.</param>
		/// <param name="start">The first point of the edge.</param>
		/// <param name="end">The last point of the edge.</param>
		void SetEndPoint(IEdge edge, Point position, Size size, Point start, Point end);

		/// <summary>
		/// Sets the end item of an edge.
		/// </summary>
		/// <param name="edge">The edge to add the item to. </param>
		/// <param name="item">The item to be set as end.</param>
		void SetEndItem(IEdge edge, WorkflowItem item);

		/// <summary>
		/// Sets the end item of an edge.
		/// </summary>
		/// <param name="edge">The edge to add the item to. </param>
		/// <param name="item">The item to be set as end.</param>
		/// <param name="position">The position of the item.</param>
		/// <param name="size">The size of the item.</param>
		/// <param name="start">The first point of the edge.</param>
		/// <param name="end">The last point of the edge.</param>
		void SetEndItem(IEdge edge, WorkflowItem item, Point position, Size size, Point start, Point end);

		/// <summary>
		/// Deletes an edge.
		/// </summary>
		/// <param name="edge">The edge to delete.</param>
		void DeleteEdge(IEdge edge);
	}
}

/*
 * Keeps the solution explorer's selection state in step with its items. Select, SelectRange,
 * RemoveFromSelection and the SelectionChangedCommand first set IsSelected flags on item view
 * models, and each then calls UpdateSelection. UpdateSelection reads the explorer's SelectedItems
 * and writes the count, the single owning project and the selection kind into the shared
 * SolutionExplorerContext. It then asks the explorer to refresh its own selection.
 */
using solroFen.Studio.Core.Contract.Commands;
using solroFen.Studio.Core.Contract.Context;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.SolutionItems;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;

using ObservableObject = solroFen.Studio.Core.Contract.ObservableObject;

namespace solroFen.Studio.Core.SolutionExplorer;

public class Selector : ObservableObject
{
	private readonly SolutionExplorerContext context;
	private readonly SolutionExplorerViewModel solutionExplorer;

	public ICommand SelectionChangedCommand { get; }

	public Selector(SolutionExplorerContext context, SolutionExplorerViewModel solutionExplorer)
	{
		this.context = context;
		this.solutionExplorer = solutionExplorer;
		SelectionChangedCommand = new Command<IEnumerable<SolutionItemViewModel>>(OnSelectionChanged);
	}

	internal void RemoveFromSelection(IEnumerable<SolutionItemViewModel> items)
	{
		items.ToList().ForEach(item => item.IsSelected = false);
		UpdateSelection();
	}

	internal void Select(SolutionItemViewModel? solutionItem)
	{
		if (solutionExplorer.Solution != null)
		{
			foreach (var item in solutionExplorer.Solution.AllItems)
			{
				// Clears every other item, so only the given one stays selected; passing null
				// deselects everything.
				item.IsSelected = item == solutionItem;
			}
		}

		UpdateSelection();
	}

	internal void SelectRange(IEnumerable<SolutionItemViewModel> solutionItems)
	{
		if (solutionExplorer.Solution != null)
		{
			foreach (var item in solutionExplorer.Solution.AllItems)
			{
				item.IsSelected = solutionItems.Contains(item);
			}
		}

		UpdateSelection();
	}

	private void OnSelectionChanged(IEnumerable<SolutionItemViewModel>? selectedItems)
	{
		if (selectedItems != null)
		{
			// Only deselects items missing from the incoming set; it never marks incoming items as
			// selected. A null set skips this step but still updates the context.
			solutionExplorer.SelectedItems.Except(selectedItems).ToList()
				.ForEach(item => item.IsSelected = false);
		}

		UpdateSelection();
	}

	internal void UpdateSelection()
	{
		context.Count = solutionExplorer.SelectedItems.Count();
		var solutionItems = solutionExplorer.SelectedItems.Select(i => i.SolutionItem);
		context.SelectedProject = GetProject(solutionItems);

		// The checks run in this order, and All is true for an empty sequence, so an empty
		// selection is reported as Solution with a count of zero.
		if (solutionItems.All(i => i is Solution))
		{
			context.Selection = SolutionExplorerSelection.Solution;
		}
		else
		{
			if (solutionItems.All(i => i is Project))
			{
				context.Selection = SolutionExplorerSelection.Project;
			}
			else
			{
				if (solutionItems.All(i => i is FolderAsset))
				{
					context.Selection = SolutionExplorerSelection.Folder;
				}
				else
				{
					if (solutionItems.All(i => i is FileAsset))
					{
						context.Selection = SolutionExplorerSelection.File;
					}
					else
					{
						context.Selection = SolutionExplorerSelection.Mixed;
					}
				}
			}
		}

		solutionExplorer.UpdateSelection();
	}

	/// <summary>
	/// Items that are neither Project nor ProjectItem are ignored. For example, a file in project A
	/// plus project A itself yields A, while items from two projects yield null.
	/// </summary>
	private Project? GetProject(IEnumerable<SolutionItem> solutionItems)
	{
		if (solutionItems.Any(i => i is Solution))
		{
			return null;
		}

		var projects = new HashSet<Project>();
		foreach (var item in solutionItems)
		{
			if (item is Project project)
			{
				projects.Add(project);
			}
			else
			{
				if (item is ProjectItem projectItem)
				{
					projects.Add(projectItem.Project);
				}
			}
		}

		if (projects.Count == 1)
		{
			return projects.First();
		}
		else
		{
			return null;
		}
	}

	/// <summary>
	/// Keeps the outermost item seen so far, replacing it when the current item contains it. For a
	/// file followed by its folder, the result is the folder; if neither item contains the other,
	/// the result is null.
	/// </summary>
	internal SolutionItemViewModel? FindCommonSelectionAncestor()
	{
		SolutionItemViewModel? last = null;
		foreach (var item in solutionExplorer.SelectedItems)
		{
			if (last == null || item.AllItems.Contains(last))
			{
				last = item;
			}
			else
			{
				if (!last.AllItems.Contains(item))
				{
					return null;
				}
			}
		}

		return last;
	}

	internal void Select(Entity target)
	{
		// Matches the entity by Id; with no match the selection and context are left unchanged.
		var match = solutionExplorer.AllItems.FirstOrDefault(i => i.SolutionItem.Id == target.Id);

		if (match != null)
		{
			Select(match);
		}
	}
}

/*
 * Converts an AvalonDock layout tree into a serializable model of panels, pane groups, panes and
 * anchorables, and rebuilds an AvalonDock layout from that model. Convert walks the live
 * LayoutRoot top-down and copies each node's id, orientation, sizes and flags, using reflection to
 * read each node's private previous-container link. ConvertBack walks the model the same way and
 * records each rebuilt pane by id in a shared dictionary. SetPreviousContainer uses that
 * dictionary to re-link auto-hidden and hidden content to its former pane. For that reason
 * ConvertBack builds the root panel first, then the sides, then floating windows, then hidden
 * anchorables.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using AvalonDock.Layout;
using solroFen.Studio.Core.Contract.Extensions;
using solroFen.Studio.Core.Docking.Layout;
using solroFen.Studio.Core.Contract;
using Size = System.Windows.Size;

namespace solroFen.Studio.Core.Docking
{
    /// <summary>
    /// Two-way mapper between AvalonDock's LayoutRoot and the Anchorables model. Its only state is
    /// the pane registry used while converting back.
    /// </summary>
    public class WindowLayoutConverter
    {
        /// <summary>
        /// Maps a pane id to the LayoutDocumentPane or LayoutAnchorablePane built for it during the
        /// current ConvertBack. ConvertBack clears it and then fills it, so overlapping ConvertBack
        /// calls on one instance would share the same entries.
        /// </summary>
        private readonly Dictionary<string, ILayoutPane> _panes = new Dictionary<string, ILayoutPane>();

        #region Layout to Serializable Layout

        /// <summary>
        /// Builds a new Anchorables model from a live layout without changing the layout. The pane
        /// registry is not touched here. A null layout throws ArgumentNullException.
        /// </summary>
        public Anchorables Convert(LayoutRoot avalonDockLayout)
        {
            if (avalonDockLayout == null) throw new ArgumentNullException(nameof(avalonDockLayout));
            var dockLayout = new Anchorables
            {
                RootPanel = ConvertPanel(avalonDockLayout.RootPanel)
            };
            // A missing side stays null in the model, and ConvertBack then leaves that side of the
            // rebuilt layout unset.
            if (avalonDockLayout.LeftSide != null)
            {
                dockLayout.Left = ConvertAnchorableSide(avalonDockLayout.LeftSide);
            }

            if (avalonDockLayout.TopSide != null)
            {
                dockLayout.Top = ConvertAnchorableSide(avalonDockLayout.TopSide);
            }

            if (avalonDockLayout.RightSide != null)
            {
                dockLayout.Right = ConvertAnchorableSide(avalonDockLayout.RightSide);
            }

            if (avalonDockLayout.BottomSide != null)
            {
                dockLayout.Bottom = ConvertAnchorableSide(avalonDockLayout.BottomSide);
            }

            // Both helpers are lazy iterators. AddRange runs them at once, so hidden and floating
            // content is read while this call is still running.
            dockLayout.Hidden.AddRange(ConvertHiddenAnchorables(avalonDockLayout.Hidden));
            dockLayout.Floating.AddRange(ConvertFloatingWindows(avalonDockLayout.FloatingWindows));
            return dockLayout;
        }

        /// <summary>
        /// Copies a panel's geometry and then recurses into its children. Sizes become a WPF Size
        /// and the floating bounds become a Rect. The Rect constructor rejects a negative width or
        /// height.
        /// </summary>
        private Panel ConvertPanel(LayoutPanel layoutPanel)
        {
            var panel = new Panel
            {
                Id = layoutPanel.Id,
                Orientation = layoutPanel.Orientation,
                IsMaximized = layoutPanel.IsMaximized,
                DockWidth = layoutPanel.DockWidth,
                DockHeight = layoutPanel.DockHeight,
                DockMinSize = new Size(layoutPanel.DockMinWidth, layoutPanel.DockMinHeight),
                FloatingPosition = new Rect(layoutPanel.FloatingLeft, layoutPanel.FloatingTop, layoutPanel.FloatingWidth, layoutPanel.FloatingHeight)
            };
            // Dispatches on the child's runtime type. A child that matches none of the five
            // branches is left out of the model.
            foreach (var child in layoutPanel.Children)
            {
                if (child is LayoutPanel childPanel)
                {
                    panel.Children.Add(ConvertPanel(childPanel));
                }
                else if (child is LayoutAnchorablePane layoutAnchorablePane)
                {
                    panel.Children.Add(ConvertAnchorablePane(layoutAnchorablePane));
                }
                else if (child is LayoutAnchorablePaneGroup layoutAnchorablePaneGroup)
                {
                    panel.Children.Add(ConvertAnchorablePaneGroup(layoutAnchorablePaneGroup));
                }
                else if (child is LayoutDocumentPane layoutDocumentPane)
                {
                    panel.Children.Add(ConvertDocumentPane(layoutDocumentPane));
                }
                else if (child is LayoutDocumentPaneGroup layoutDocumentPaneGroup)
                {
                    panel.Children.Add(ConvertDocumentPaneGroup(layoutDocumentPaneGroup));
                }
            }
            return panel;
        }

        /// <summary>
        /// Recursive copy of a document pane group. Nested groups and document panes keep their
        /// order, and any other child type is dropped.
        /// </summary>
        private DocumentPaneGroup ConvertDocumentPaneGroup(LayoutDocumentPaneGroup layoutDocumentPaneGroup)
        {
            var group = new DocumentPaneGroup
            {
                Id = layoutDocumentPaneGroup.Id,
                Orientation = layoutDocumentPaneGroup.Orientation,
                IsMaximized = layoutDocumentPaneGroup.IsMaximized,
                DockWidth = layoutDocumentPaneGroup.DockWidth,
                DockHeight = layoutDocumentPaneGroup.DockHeight,
                DockMinSize = new Size(layoutDocumentPaneGroup.DockMinWidth, layoutDocumentPaneGroup.DockMinHeight),
                FloatingPosition = new Rect(layoutDocumentPaneGroup.FloatingLeft, layoutDocumentPaneGroup.FloatingTop, layoutDocumentPaneGroup.FloatingWidth, layoutDocumentPaneGroup.FloatingHeight)
            };
            foreach (var child in layoutDocumentPaneGroup.Children)
            {
                if (child is LayoutDocumentPaneGroup childPaneGroup)
                {
                    var childGroup = ConvertDocumentPaneGroup(childPaneGroup);
                    group.Children.Add(childGroup);
                }
                else if (child is LayoutDocumentPane layoutDocumentPane)
                {
                    var pane = ConvertDocumentPane(layoutDocumentPane);
                    group.Children.Add(pane);
                }
            }
            return group;
        }

        /// <summary>
        /// Copies a document pane's geometry and ShowHeader flag.
        /// </summary>
        private DocumentPane ConvertDocumentPane(LayoutDocumentPane layoutDocumentPane)
        {
            var pane = new DocumentPane
            {
                Id = layoutDocumentPane.Id,
                DockWidth = layoutDocumentPane.DockWidth,
                DockHeight = layoutDocumentPane.DockHeight,
                DockMinSize = new Size(layoutDocumentPane.DockMinWidth, layoutDocumentPane.DockMinHeight),
                FloatingPosition = new Rect(layoutDocumentPane.FloatingLeft, layoutDocumentPane.FloatingTop, layoutDocumentPane.FloatingWidth, layoutDocumentPane.FloatingHeight),
                IsMaximized = layoutDocumentPane.IsMaximized,
                ShowHeader = layoutDocumentPane.ShowHeader
            };
            // Only LayoutAnchorable children are kept. Other content in the pane, such as
            // LayoutDocument items, does not reach the model.
            foreach (var child in layoutDocumentPane.Children.OfType<LayoutAnchorable>())
            {
                var anchorable = ConvertAnchorable(child);
                pane.Children.Add(anchorable);
            }
            return pane;
        }

        /// <summary>
        /// An auto-hide side is a list of anchor groups, each copied in order with its id.
        /// </summary>
        private AnchorableSide ConvertAnchorableSide(LayoutAnchorSide layoutAnchorSide)
        {
            var side = new AnchorableSide
            {
                Id = layoutAnchorSide.Id
            };
            foreach (var group in layoutAnchorSide.Children)
            {
                side.Groups.Add(ConvertAnchorableGroup(group));
            }
            return side;
        }

        /// <summary>
        /// Besides its anchorables, an anchor group records the pane it would go back to, read
        /// through GetPreviousContainer.
        /// </summary>
        private AnchorableGroup ConvertAnchorableGroup(LayoutAnchorGroup layoutAnchorGroup)
        {
            var group = new AnchorableGroup
            {
                Id = layoutAnchorGroup.Id,
                PreviousContainer = GetPreviousContainer(layoutAnchorGroup)
            };
            foreach (var anchorable in layoutAnchorGroup.Children)
            {
                group.Anchorables.Add(ConvertAnchorable(anchorable));
            }
            return group;
        }

        /// <summary>
        /// Reads the private _previousContainer field through reflection, searching the object's
        /// type and its base types. It returns null when the field is not found or holds no
        /// ILayoutContainer.
        /// </summary>
        private Container GetPreviousContainer(object layoutObject)
        {
            var bindingFlags = BindingFlags.NonPublic | BindingFlags.Instance;
            var fieldInfo = layoutObject.GetType().GetFieldIncludingBaseClasses("_previousContainer", bindingFlags);
            // The "as" cast turns a value of the wrong type into null, so that case also gives no
            // container.
            var previousContainer = fieldInfo?.GetValue(layoutObject) as ILayoutContainer;
            if (previousContainer != null)
            {
                // Only the container's id is stored. ConvertBack resolves it to a rebuilt pane
                // through the registry.
                var container = new Container
                {
                    Id = previousContainer.Id
                };
                // The index within the previous container exists only on LayoutContent. For a
                // LayoutAnchorGroup, Index keeps its default value.
                if (layoutObject is LayoutContent content)
                {
                    container.Index = content.PreviousContainerIndex;
                }
                return container;
            }
            return null;
        }

        /// <summary>
        /// Lazy converter for the root's hidden list. Each hidden anchorable keeps its previous
        /// container through ConvertAnchorable.
        /// </summary>
        private IEnumerable<Anchorable> ConvertHiddenAnchorables(IEnumerable<LayoutAnchorable> hiddenAnchorables)
        {
            foreach (var layoutAnchorable in hiddenAnchorables)
            {
                yield return ConvertAnchorable(layoutAnchorable);
            }
        }

        /// <summary>
        /// Yields one model window per anchorable or document floating window, in source order.
        /// </summary>
        private IEnumerable<FloatingWindow> ConvertFloatingWindows(IEnumerable<LayoutFloatingWindow> floatingWindows)
        {
            // OfType also drops null entries. A floating window that is neither an anchorable nor
            // a document window yields nothing.
            foreach (var floatingWindow in floatingWindows.OfType<LayoutFloatingWindow>())
            {
                if (floatingWindow is LayoutAnchorableFloatingWindow floatingAnchorableWindow)
                {
                    var anchorableFloatingWindow = new AnchorableFloatingWindow
                    {
                        Id = floatingAnchorableWindow.Id,
                        RootPaneGroup = ConvertAnchorablePaneGroup(floatingAnchorableWindow.RootPanel)
                    };
                    yield return anchorableFloatingWindow;
                }
                else if (floatingWindow is LayoutDocumentFloatingWindow floatingDocumentWindow)
                {
                    var documentFloatingWindow = new DocumentFloatingWindow
                    {
                        Id = floatingDocumentWindow.Id,
                        RootPaneGroup = ConvertDocumentPaneGroup(floatingDocumentWindow.RootPanel)
                    };
                    yield return documentFloatingWindow;
                }
            }
        }

        /// <summary>
        /// Recursive copy of an anchorable pane group. Nested groups and anchorable panes keep
        /// their order, and any other child type is dropped.
        /// </summary>
        private AnchorablePaneGroup ConvertAnchorablePaneGroup(LayoutAnchorablePaneGroup layoutAnchorablePaneGroup)
        {
            var group = new AnchorablePaneGroup
            {
                Id = layoutAnchorablePaneGroup.Id,
                Orientation = layoutAnchorablePaneGroup.Orientation,
                IsMaximized = layoutAnchorablePaneGroup.IsMaximized,
                DockWidth = layoutAnchorablePaneGroup.DockWidth,
                DockHeight = layoutAnchorablePaneGroup.DockHeight,
                DockMinSize = new Size(layoutAnchorablePaneGroup.DockMinWidth, layoutAnchorablePaneGroup.DockMinHeight),
                FloatingPosition = new Rect(layoutAnchorablePaneGroup.FloatingLeft, layoutAnchorablePaneGroup.FloatingTop, layoutAnchorablePaneGroup.FloatingWidth, layoutAnchorablePaneGroup.FloatingHeight)
            };
            foreach (var child in layoutAnchorablePaneGroup.Children)
            {
                if (child is LayoutAnchorablePaneGroup childPaneGroup)
                {
                    var childGroup = ConvertAnchorablePaneGroup(childPaneGroup);
                    group.Children.Add(childGroup);
                }
                else if (child is LayoutAnchorablePane layoutAnchorablePane)
                {
                    var pane = ConvertAnchorablePane(layoutAnchorablePane);
                    group.Children.Add(pane);
                }
            }
            return group;
        }

        /// <summary>
        /// Copies an anchorable pane's geometry and puts its anchorables into the model's
        /// Anchorables list, not Children.
        /// </summary>
        private AnchorablePane ConvertAnchorablePane(LayoutAnchorablePane layoutAnchorablePane)
        {
            var pane = new AnchorablePane
            {
                Id = layoutAnchorablePane.Id,
                DockWidth = layoutAnchorablePane.DockWidth,
                DockHeight = layoutAnchorablePane.DockHeight,
                DockMinSize = new Size(layoutAnchorablePane.DockMinWidth, layoutAnchorablePane.DockMinHeight),
                FloatingPosition = new Rect(layoutAnchorablePane.FloatingLeft, layoutAnchorablePane.FloatingTop, layoutAnchorablePane.FloatingWidth, layoutAnchorablePane.FloatingHeight),
                IsMaximized = layoutAnchorablePane.IsMaximized
            };
            foreach (var child in layoutAnchorablePane.Children)
            {
                var anchorable = ConvertAnchorable(child);
                pane.Anchorables.Add(anchorable);
            }
            return pane;
        }

        /// <summary>
        /// Flattens one anchorable into a model node. Floating and auto-hide bounds are packed into
        /// Rect and Size values.
        /// </summary>
        private Anchorable ConvertAnchorable(LayoutAnchorable layoutAnchorable)
        {
            return new Anchorable
            {
                Id = layoutAnchorable.Id,
                Title = layoutAnchorable.Title,
                IsSelected = layoutAnchorable.IsSelected,
                ContentId = layoutAnchorable.ContentId,
                LastActivationTimeStamp = layoutAnchorable.LastActivationTimeStamp,
                CanClose = layoutAnchorable.CanClose,
                CanFloat = layoutAnchorable.CanFloat,
                CanHide = layoutAnchorable.CanHide,
                CanAutoHide = layoutAnchorable.CanAutoHide,
                CanDockAsTabbedDocument = layoutAnchorable.CanDockAsTabbedDocument,
                IsMaximized = layoutAnchorable.IsMaximized,
                IsLastFocused = layoutAnchorable.IsLastFocusedDocument,
                FloatingPosition = new Rect(layoutAnchorable.FloatingLeft, layoutAnchorable.FloatingTop, layoutAnchorable.FloatingWidth, layoutAnchorable.FloatingHeight),
                AutoHideSize = new Size(layoutAnchorable.AutoHideWidth, layoutAnchorable.AutoHideHeight),
                AutoHideMinSize = new Size(layoutAnchorable.AutoHideMinWidth, layoutAnchorable.AutoHideMinHeight),
                PreviousContainer = GetPreviousContainer(layoutAnchorable)
            };
        }

        #endregion

        #region Serializable Layout to Layout

        /// <summary>
        /// Builds a fresh LayoutRoot from the model. Any part that is null in the model is left at
        /// LayoutRoot's own default.
        /// </summary>
        public LayoutRoot ConvertBack(Anchorables anchorables)
        {
            // Clearing keeps pane ids from an earlier call from resolving against panes of another
            // layout.
            _panes.Clear();
            var layout = new LayoutRoot();
            // The root panel is built first, so every pane inside it is registered before sides,
            // floating windows and hidden anchorables look up their previous containers.
            if (anchorables.RootPanel != null)
            {
                layout.RootPanel = ConvertBackPanel(anchorables.RootPanel);
            }
            if (anchorables.Left != null)
            {
                layout.LeftSide = ConvertBackAnchorableSide(anchorables.Left);
            }
            if (anchorables.Top != null)
            {
                layout.TopSide = ConvertBackAnchorableSide(anchorables.Top);
            }
            if (anchorables.Right != null)
            {
                layout.RightSide = ConvertBackAnchorableSide(anchorables.Right);
            }
            if (anchorables.Bottom != null)
            {
                layout.BottomSide = ConvertBackAnchorableSide(anchorables.Bottom);
            }
            // Floating windows are built before hidden anchorables. A hidden anchorable can
            // therefore link back to a pane inside a floating window. Side groups are built
            // earlier and cannot.
            foreach (var floatingWindow in anchorables.Floating)
            {
                var layoutFloatingWindow = ConvertBackFloatingWindow(floatingWindow);
                // ConvertBackFloatingWindow returns null for an unknown window type, and such
                // windows are skipped.
                if (layoutFloatingWindow != null)
                {
                    layout.FloatingWindows.Add(layoutFloatingWindow);
                }
            }
            // Each hidden anchorable is rebuilt with ConvertBackAnchorable. Its previous-container
            // id resolves against every pane registered so far.
            foreach (var hiddenAnchorable in anchorables.Hidden)
            {
                layout.Hidden.Add(ConvertBackAnchorable(hiddenAnchorable));
            }
            return layout;
        }

        /// <summary>
        /// Picks the AvalonDock window type from the model's runtime type. A window without a root
        /// pane group keeps the new window's default RootPanel.
        /// </summary>
        private LayoutFloatingWindow ConvertBackFloatingWindow(FloatingWindow floatingWindow)
        {
            if (floatingWindow is AnchorableFloatingWindow anchorableFloatingWindow)
            {
                var layoutAnchorableFloatingWindow = new LayoutAnchorableFloatingWindow
                {
                    Id = floatingWindow.Id
                };
                if (anchorableFloatingWindow.RootPaneGroup != null)
                {
                    layoutAnchorableFloatingWindow.RootPanel = ConvertBackAnchorablePaneGroup(anchorableFloatingWindow.RootPaneGroup);
                }
                return layoutAnchorableFloatingWindow;
            }

            if (floatingWindow is DocumentFloatingWindow documentFloatingWindow)
            {
                var layoutAnchorableFloatingWindow = new LayoutDocumentFloatingWindow
                {
                    Id = documentFloatingWindow.Id
                };
                if (documentFloatingWindow.RootPaneGroup != null)
                {
                    layoutAnchorableFloatingWindow.RootPanel = ConvertBackDocumentPaneGroup(documentFloatingWindow.RootPaneGroup);
                }
                return layoutAnchorableFloatingWindow;
            }
            return null;
        }

        /// <summary>
        /// Rebuilds an auto-hide side and its groups in model order.
        /// </summary>
        private LayoutAnchorSide ConvertBackAnchorableSide(AnchorableSide side)
        {
            var layoutAnchorSide = new LayoutAnchorSide
            {
                Id = side.Id
            };
            foreach (var group in side.Groups)
            {
                layoutAnchorSide.Children.Add(ConvertBackAnchorableGroup(group));
            }
            return layoutAnchorSide;
        }

        /// <summary>
        /// Rebuilds an anchor group and its anchorables.
        /// </summary>
        private LayoutAnchorGroup ConvertBackAnchorableGroup(AnchorableGroup group)
        {
            var layoutAnchorGroup = new LayoutAnchorGroup
            {
                Id = group.Id
            };
            // The group's previous container can resolve only to a pane already registered. For a
            // side, that means a pane in the root panel.
            SetPreviousContainer(layoutAnchorGroup, group.PreviousContainer);
            foreach (var anchorable in group.Anchorables)
            {
                layoutAnchorGroup.Children.Add(ConvertBackAnchorable(anchorable));
            }
            return layoutAnchorGroup;
        }

        /// <summary>
        /// Restores a private previous-container link from a model Container by looking up its id
        /// in the registry. Nothing is set when the container is null or its id was never
        /// registered. For example, a hidden Anchorable with PreviousContainer {Id "p1", Index 2}
        /// gets the pane registered as "p1" and PreviousContainerIndex 2.
        /// </summary>
        private void SetPreviousContainer(object layoutObject, Container previousContainer)
        {
            if (previousContainer == null)
            {
                return;
            }
            if (_panes.HoldsKey(previousContainer.Id))
            {
                var container = _panes[previousContainer.Id];
                // LayoutContent and LayoutAnchorGroup each declare their own _previousContainer
                // field, so the field is looked up on the matching type.
                if (layoutObject is LayoutContent content)
                {
                    // The null-conditional call means a field that cannot be found leaves the link
                    // unset without throwing.
                    typeof(LayoutContent).GetField("_previousContainer",
                                                    BindingFlags.Instance | BindingFlags.NonPublic)?
                                             .SetValue(layoutObject, container);
                    // The index is restored only for content. An anchor group has no such
                    // property.
                    content.PreviousContainerIndex = previousContainer.Index;
                }
                else if (layoutObject is LayoutAnchorGroup)
                {
                    typeof(LayoutAnchorGroup).GetField("_previousContainer",
                                                        BindingFlags.Instance | BindingFlags.NonPublic)?
                                                 .SetValue(layoutObject, container);
                }
            }
        }

        /// <summary>
        /// Reverse of ConvertPanel. The Rect and Size values are unpacked back into AvalonDock's
        /// separate floating and dock-minimum properties.
        /// </summary>
        private LayoutPanel ConvertBackPanel(Panel panel)
        {
            var layoutPanel = new LayoutPanel
            {
                Id = panel.Id,
                Orientation = panel.Orientation,
                IsMaximized = panel.IsMaximized,
                FloatingLeft = panel.FloatingPosition.Left,
                FloatingTop = panel.FloatingPosition.Top,
                FloatingWidth = panel.FloatingPosition.Width,
                FloatingHeight = panel.FloatingPosition.Height,
                DockWidth = panel.DockWidth,
                DockHeight = panel.DockHeight,
                DockMinWidth = panel.DockMinSize.Width,
                DockMinHeight = panel.DockMinSize.Height
            };
            // Children are rebuilt recursively in model order. A child that is not one of the five
            // model types is dropped.
            foreach (var child in panel.Children)
            {
                if (child is Panel childPanel)
                {
                    layoutPanel.Children.Add(ConvertBackPanel(childPanel));
                }
                else if (child is AnchorablePaneGroup anchorablePaneGroup)
                {
                    layoutPanel.Children.Add(ConvertBackAnchorablePaneGroup(anchorablePaneGroup));
                }
                else if (child is AnchorablePane anchorablePane)
                {
                    layoutPanel.Children.Add(ConvertBackAnchorablePane(anchorablePane));
                }
                else if (child is DocumentPaneGroup documentPaneGroup)
                {
                    layoutPanel.Children.Add(ConvertBackDocumentPaneGroup(documentPaneGroup));
                }
                else if (child is DocumentPane documentPane)
                {
                    layoutPanel.Children.Add(ConvertBackDocumentPane(documentPane));
                }
            }
            return layoutPanel;
        }

        /// <summary>
        /// Recursive rebuild of a document pane group. Document pane groups are not added to the
        /// pane registry.
        /// </summary>
        private LayoutDocumentPaneGroup ConvertBackDocumentPaneGroup(DocumentPaneGroup documentPaneGroup)
        {
            var group = new LayoutDocumentPaneGroup
            {
                Id = documentPaneGroup.Id,
                Orientation = documentPaneGroup.Orientation,
                IsMaximized = documentPaneGroup.IsMaximized,
                FloatingLeft = documentPaneGroup.FloatingPosition.Left,
                FloatingTop = documentPaneGroup.FloatingPosition.Top,
                FloatingWidth = documentPaneGroup.FloatingPosition.Width,
                FloatingHeight = documentPaneGroup.FloatingPosition.Height,
                DockWidth = documentPaneGroup.DockWidth,
                DockHeight = documentPaneGroup.DockHeight,
                DockMinWidth = documentPaneGroup.DockMinSize.Width,
                DockMinHeight = documentPaneGroup.DockMinSize.Height
            };

            foreach (var child in documentPaneGroup.Children)
            {
                if (child is DocumentPaneGroup childDocumentPaneGroup)
                {
                    group.Children.Add(ConvertBackDocumentPaneGroup(childDocumentPaneGroup));
                }
                else if (child is DocumentPane documentPane)
                {
                    group.Children.Add(ConvertBackDocumentPane(documentPane));
                }
            }
            return group;
        }

        /// <summary>
        /// Rebuilds a document pane and registers it under its id, so later anchorables can name it
        /// as their previous container.
        /// </summary>
        private LayoutDocumentPane ConvertBackDocumentPane(DocumentPane documentPane)
        {
            var pane = new LayoutDocumentPane
            {
                Id = documentPane.Id,
                IsMaximized = documentPane.IsMaximized,
                FloatingLeft = documentPane.FloatingPosition.Left,
                FloatingTop = documentPane.FloatingPosition.Top,
                FloatingWidth = documentPane.FloatingPosition.Width,
                FloatingHeight = documentPane.FloatingPosition.Height,
                DockWidth = documentPane.DockWidth,
                DockHeight = documentPane.DockHeight,
                DockMinWidth = documentPane.DockMinSize.Width,
                DockMinHeight = documentPane.DockMinSize.Height,
                ShowHeader = documentPane.ShowHeader
            };
            // A pane with a null id cannot be a lookup target. A repeated id overwrites the
            // earlier entry, so the last pane built with that id wins.
            if (documentPane.Id != null)
            {
                // The pane is registered before its children are rebuilt. An anchorable inside it
                // can therefore resolve the pane as its own previous container.
                _panes[documentPane.Id] = pane;
            }
            // Only Anchorable children of the model pane are rebuilt, matching what Convert
            // stores.
            foreach (var child in documentPane.Children.OfType<Anchorable>())
            {
                pane.Children.Add(ConvertBackAnchorable(child));
            }
            return pane;
        }

        /// <summary>
        /// Recursive rebuild of an anchorable pane group. Groups are not registered, only the panes
        /// inside them.
        /// </summary>
        private LayoutAnchorablePaneGroup ConvertBackAnchorablePaneGroup(AnchorablePaneGroup anchorablePaneGroup)
        {
            var group = new LayoutAnchorablePaneGroup
            {
                Id = anchorablePaneGroup.Id,
                Orientation = anchorablePaneGroup.Orientation,
                IsMaximized = anchorablePaneGroup.IsMaximized,
                FloatingLeft = anchorablePaneGroup.FloatingPosition.Left,
                FloatingTop = anchorablePaneGroup.FloatingPosition.Top,
                FloatingWidth = anchorablePaneGroup.FloatingPosition.Width,
                FloatingHeight = anchorablePaneGroup.FloatingPosition.Height,
                DockWidth = anchorablePaneGroup.DockWidth,
                DockHeight = anchorablePaneGroup.DockHeight,
                DockMinWidth = anchorablePaneGroup.DockMinSize.Width,
                DockMinHeight = anchorablePaneGroup.DockMinSize.Height
            };

            foreach (var child in anchorablePaneGroup.Children)
            {
                if (child is AnchorablePaneGroup childAnchorablePaneGroup)
                {
                    group.Children.Add(ConvertBackAnchorablePaneGroup(childAnchorablePaneGroup));
                }
                else if (child is AnchorablePane anchorablePane)
                {
                    group.Children.Add(ConvertBackAnchorablePane(anchorablePane));
                }
            }
            return group;
        }

        /// <summary>
        /// Rebuilds an anchorable pane and registers it under its id before its anchorables are
        /// added. The rules for null and repeated ids are the same as for document panes.
        /// </summary>
        private LayoutAnchorablePane ConvertBackAnchorablePane(AnchorablePane anchorablePane)
        {
            var pane = new LayoutAnchorablePane
            {
                Id = anchorablePane.Id,
                FloatingLeft = anchorablePane.FloatingPosition.Left,
                FloatingTop = anchorablePane.FloatingPosition.Top,
                FloatingWidth = anchorablePane.FloatingPosition.Width,
                FloatingHeight = anchorablePane.FloatingPosition.Height,
                DockWidth = anchorablePane.DockWidth,
                DockHeight = anchorablePane.DockHeight,
                DockMinWidth = anchorablePane.DockMinSize.Width,
                DockMinHeight = anchorablePane.DockMinSize.Height,
                IsMaximized = anchorablePane.IsMaximized
            };
            if (anchorablePane.Id != null)
            {
                _panes[anchorablePane.Id] = pane;
            }
            foreach (var anchorable in anchorablePane.Anchorables)
            {
                pane.Children.Add(ConvertBackAnchorable(anchorable));
            }
            return pane;
        }

        /// <summary>
        /// Reverse of ConvertAnchorable. Its private state is restored after the public properties
        /// are set.
        /// </summary>
        private LayoutAnchorable ConvertBackAnchorable(Anchorable anchorable)
        {
            var layoutAnchorable = new LayoutAnchorable
            {
                Id = anchorable.Id,
                Title = anchorable.Title,
                ContentId = anchorable.ContentId,
                IsSelected = anchorable.IsSelected,
                LastActivationTimeStamp = anchorable.LastActivationTimeStamp,
                CanClose = anchorable.CanClose,
                CanFloat = anchorable.CanFloat,
                CanHide = anchorable.CanHide,
                CanAutoHide = anchorable.CanAutoHide,
                CanDockAsTabbedDocument = anchorable.CanDockAsTabbedDocument,
                IsMaximized = anchorable.IsMaximized,
                FloatingLeft = anchorable.FloatingPosition.Left,
                FloatingTop = anchorable.FloatingPosition.Top,
                FloatingWidth = anchorable.FloatingPosition.Width,
                FloatingHeight = anchorable.FloatingPosition.Height,
                AutoHideWidth = anchorable.AutoHideSize.Width,
                AutoHideHeight = anchorable.AutoHideSize.Height,
                AutoHideMinWidth = anchorable.AutoHideMinSize.Width,
                AutoHideMinHeight = anchorable.AutoHideMinSize.Height
            };
            // Resolves the previous container through the registry. An id not yet registered
            // leaves the anchorable with no return target.
            SetPreviousContainer(layoutAnchorable, anchorable.PreviousContainer);
            // The last-focused flag is written directly to LayoutContent's private
            // _isLastFocusedDocument field. If that field cannot be found, the flag is not
            // restored.
            typeof(LayoutContent).GetField("_isLastFocusedDocument",
                                            BindingFlags.Instance | BindingFlags.NonPublic)?.SetValue(layoutAnchorable,
                                                                                                      anchorable.IsLastFocused);
            if (anchorable.PreviousContainer != null && _panes.HoldsKey(anchorable.PreviousContainer.Id))
            {
                var container = _panes[anchorable.PreviousContainer.Id];
                typeof(LayoutContent).GetField("_previousContainer",
                                                BindingFlags.Instance | BindingFlags.NonPublic)?.SetValue(layoutAnchorable,
                                                                                                          container);
                layoutAnchorable.PreviousContainerIndex = anchorable.PreviousContainer.Index;
            }
            return layoutAnchorable;
        }

        #endregion
    }
}

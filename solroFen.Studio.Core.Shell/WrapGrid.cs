/*
 * Lays children out in rows like a wrap panel, but gives each child a width equal to a fraction of
 * the panel width: its Columns attached value divided by MaxColumns (both default to 12). Measure
 * and arrange walk the children in the same order with the same wrapping rule: a child starts a
 * new row when its width would overflow the current one. Each row is as tall as its tallest
 * child's desired height. ArrangeLine then places one row's children from left to right. Example:
 * a 600-wide panel with Columns 6, 6 and 4 gives widths 300, 300 and 200, which form rows [300,
 * 300] and [200].
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace solroFen.Studio.Core.Shell
{
    public class WrapGrid : Panel
    {
        /// <summary>
        /// Total number of column units in one row.
        /// </summary>
        public static readonly DependencyProperty MaxColumnsProperty =
            DependencyProperty.Register(nameof(MaxColumns), typeof(int), typeof(WrapGrid), new FrameworkPropertyMetadata(12));

        public int MaxColumns
        {
            get { return (int)GetValue(MaxColumnsProperty); }
            set { SetValue(MaxColumnsProperty, value); }
        }

        /// <summary>
        /// Set on each child; a change re-measures and re-arranges the parent panel.
        /// </summary>
        public static readonly DependencyProperty ColumnsProperty =
            DependencyProperty.RegisterAttached("Columns", typeof(int), typeof(WrapGrid), new FrameworkPropertyMetadata(12, FrameworkPropertyMetadataOptions.AffectsParentMeasure | FrameworkPropertyMetadataOptions.AffectsParentArrange));

        public static int GetColumns(UIElement target)
        {
            return (int)target.GetValue(ColumnsProperty);
        }

        public static void SetColumns(UIElement target, int value)
        {
            target.SetValue(ColumnsProperty, value);
        }

        protected override Size MeasureOverride(Size constraint)
        {
            Size layoutSlotSize = constraint;
            // With unlimited width, a 300-unit row width is assumed so the fractions still give
            // finite child widths.
            if (double.IsInfinity(constraint.Width))
            {
                layoutSlotSize = new Size(300, constraint.Height);
            }

            Size lineSize = new Size();
            Size result = new Size();
            for (int i = 0, count = InternalChildren.Count; i < count; i++)
            {
                UIElement element = InternalChildren[i];

                // Flow passes its own constraint to children
                if (element != null)
                {
                    // Columns is clamped to 1 through MaxColumns, and the double cast avoids
                    // integer division: Columns 4 of 12 on a 900 width gives 300, and Columns 20
                    // is treated as 12, a full row.
                    double multipliedWith = (double)Math.Clamp(GetColumns(element), 1, MaxColumns) / MaxColumns;
                    double width = layoutSlotSize.Width * multipliedWith;
                    var childSlotSize = new Size(width, layoutSlotSize.Height);

                    element.Measure(childSlotSize);

                    // This is the size of the child in UV space
                    Size sz = new Size(width, element.DesiredSize.Height);

                    // The child's slot width, not its desired width, counts toward the row, so
                    // rows fill by column share rather than by content size.
                    if ((lineSize.Width + sz.Width) > layoutSlotSize.Width) //wrap to a new line
                    {
                        result.Width = Math.Max(lineSize.Width, result.Width);
                        result.Height += lineSize.Height;
                        lineSize = sz;

                        if (sz.Width > layoutSlotSize.Width) //item is wider than the line, so item gets its own line.
                        {
                            result.Width = Math.Max(sz.Width, result.Width);
                            result.Height += sz.Height;
                            lineSize = new Size();
                        }
                    }
                    else //continue to add to the line.
                    {
                        lineSize.Width += sz.Width;
                        lineSize.Height = Math.Max(sz.Height, lineSize.Height);
                    }
                }
            }

            // Closes the last, still open row, which the loop never adds to the result.
            result.Width = Math.Max(lineSize.Width, result.Width);
            result.Height += lineSize.Height;
            return result;
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            int firstInLine = 0;

            double accumulatedV = 0;
            Size lineSize = new Size();

            for (int i = 0, count = InternalChildren.Count; i < count; i++)
            {
                UIElement element = InternalChildren[i];

                // Flow passes its own constraint to children
                if (element != null)
                {
                    // Uses the same width formula as measuring, so rows break at the same children
                    // here.
                    double multipliedWith = (double)Math.Clamp(GetColumns(element), 1, MaxColumns) / MaxColumns;
                    double width = finalSize.Width * multipliedWith;

                    Size sz = new Size(width, element.DesiredSize.Height);


                    if ((lineSize.Width + sz.Width) > finalSize.Width) //need to switch to another line
                    {
                        // Places the completed row, children firstInLine through i-1, at the
                        // current vertical offset.
                        ArrangeLine(accumulatedV, lineSize.Height, firstInLine, i, finalSize.Width);

                        // The next row starts below the completed one.
                        accumulatedV += lineSize.Height;
                        lineSize = sz;

                        if (sz.Width > finalSize.Width) // the element is wider than the client area
                        {
                            ArrangeLine(accumulatedV, sz.Height, i, ++i, finalSize.Width);
                            accumulatedV += sz.Height;
                            lineSize = new Size();
                        }

                        // The current child becomes the first child of the new row.
                        firstInLine = i;
                    }
                    else //continue to accumulate a line
                    {
                        lineSize.Width += sz.Width;
                        lineSize.Height = Math.Max(sz.Height, lineSize.Height);
                    }
                }
            }

            // Places the final row; with no children, firstInLine 0 is not below a count of 0, so
            // nothing is arranged.
            if (firstInLine < InternalChildren.Count)
            {
                ArrangeLine(accumulatedV, lineSize.Height, firstInLine, InternalChildren.Count, finalSize.Width);
            }

            // The panel claims the whole final size, whatever the rows' total height.
            return finalSize; // Returns the final Arranged size
        }

        /// <summary>
        /// height is the row's top y offset and lineHeight its height; every child in the row is
        /// stretched to lineHeight.
        /// </summary>
        private void ArrangeLine(double height, double lineHeight, int start, int end, double panelWidth)
        {
            double u = 0;

            for (int i = start; i < end; i++)
            {
                UIElement child = InternalChildren[i];
                if (child != null)
                {
                    // Widths are recomputed with the same formula, so positions match the sums
                    // used when the rows were split.
                    double multipliedWith = (double)Math.Clamp(GetColumns(child), 1, MaxColumns) / MaxColumns;
                    double width = panelWidth * multipliedWith;

                    Size sz = new Size(width, child.DesiredSize.Height);
                    child.Arrange(new Rect(u, height, sz.Width, lineHeight));
                    u += sz.Width;
                }
            }
        }
    }
}

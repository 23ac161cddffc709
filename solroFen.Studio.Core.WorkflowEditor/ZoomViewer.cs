using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace solroFen.Studio.Core.WorkflowEditor;

/// <summary>
/// Shows its content scaled by <see cref="ContentScale"/> in a workspace larger than the content,
/// so the view can be panned past the content's edges. The content sits at
/// (<see cref="ContentOffsetX"/>, <see cref="ContentOffsetY"/>) in the unscaled workspace, which
/// keeps one viewport of free space before the content and one after it. The scroll offsets are
/// in scaled units. <see cref="Overlay"/> lies on top, unscaled, in view coordinates.
/// </summary>
public class ZoomViewer : ContentControl, IScrollInfo
{
    public static readonly DependencyProperty ContentScaleProperty = DependencyProperty.Register(
        nameof(ContentScale), typeof(double), typeof(ZoomViewer),
        new FrameworkPropertyMetadata(1.0, OnContentScaleChanged));

    public static readonly DependencyProperty ContentOffsetXProperty = DependencyProperty.Register(
        nameof(ContentOffsetX), typeof(double), typeof(ZoomViewer),
        new FrameworkPropertyMetadata(0.0, OnContentOffsetChanged));

    public static readonly DependencyProperty ContentOffsetYProperty = DependencyProperty.Register(
        nameof(ContentOffsetY), typeof(double), typeof(ZoomViewer),
        new FrameworkPropertyMetadata(0.0, OnContentOffsetChanged));

    public static readonly DependencyProperty OverlayProperty = DependencyProperty.Register(
        nameof(Overlay), typeof(Canvas), typeof(ZoomViewer), new FrameworkPropertyMetadata());

    /// <summary>
    /// One line or wheel notch scrolls this far, in scaled units.
    /// </summary>
    private const double ScrollStep = 48;

    private readonly ScaleTransform _scale = new();
    private readonly TranslateTransform _translate = new();
    private FrameworkElement? _presenter;
    private Size _viewport;
    private double _horizontalOffset;
    private double _verticalOffset;
    private bool _isNormalizing;

    static ZoomViewer()
    {
        DefaultStyleKeyProperty.OverrideMetadata(typeof(ZoomViewer), new FrameworkPropertyMetadata(typeof(ZoomViewer)));
    }

    public double ContentScale
    {
        get => (double)GetValue(ContentScaleProperty);
        set => SetCurrentValue(ContentScaleProperty, value);
    }

    public double ContentOffsetX
    {
        get => (double)GetValue(ContentOffsetXProperty);
        set => SetCurrentValue(ContentOffsetXProperty, value);
    }

    public double ContentOffsetY
    {
        get => (double)GetValue(ContentOffsetYProperty);
        set => SetCurrentValue(ContentOffsetYProperty, value);
    }

    public Canvas? Overlay
    {
        get => (Canvas?)GetValue(OverlayProperty);
        set => SetCurrentValue(OverlayProperty, value);
    }

    /// <summary>
    /// The unscaled size of the content.
    /// </summary>
    private Size ContentSize => _presenter?.DesiredSize ?? default;

    public override void OnApplyTemplate()
    {
        base.OnApplyTemplate();
        _presenter = GetTemplateChild("PART_Presenter") as FrameworkElement;

        if (_presenter is not null)
        {
            _presenter.RenderTransform = new TransformGroup { Children = { _scale, _translate } };
        }

        UpdateTransform();
    }

    /// <summary>
    /// Scrolls so that the middle of the content is in the middle of the view.
    /// </summary>
    public void CenterOnContent()
    {
        _horizontalOffset = (ContentOffsetX + ContentSize.Width / 2) * ContentScale - _viewport.Width / 2;
        _verticalOffset = (ContentOffsetY + ContentSize.Height / 2) * ContentScale - _viewport.Height / 2;
        UpdateScroll();
    }

    /// <summary>
    /// Gets the content point shown in the middle of the view.
    /// </summary>
    public Point GetViewPortCenterInContent()
    {
        return new Point(
            (_horizontalOffset + _viewport.Width / 2) / ContentScale - ContentOffsetX,
            (_verticalOffset + _viewport.Height / 2) / ContentScale - ContentOffsetY);
    }

    /// <summary>
    /// Changes the scale while the content point under <paramref name="point"/> (in view
    /// coordinates) stays where it is.
    /// </summary>
    public void ZoomViaPoint(Point point, double scale)
    {
        var x = (_horizontalOffset + point.X) / ContentScale - ContentOffsetX;
        var y = (_verticalOffset + point.Y) / ContentScale - ContentOffsetY;

        ContentScale = scale;

        _horizontalOffset = (ContentOffsetX + x) * ContentScale - point.X;
        _verticalOffset = (ContentOffsetY + y) * ContentScale - point.Y;
        UpdateScroll();
    }

    protected override Size MeasureOverride(Size constraint)
    {
        base.MeasureOverride(constraint);

        // The view fills what it is given; the content is measured without limits by the canvas
        // of the template.
        var viewport = new Size(
            double.IsInfinity(constraint.Width) ? ContentSize.Width : constraint.Width,
            double.IsInfinity(constraint.Height) ? ContentSize.Height : constraint.Height);
        UpdateViewport(viewport);
        return viewport;
    }

    protected override Size ArrangeOverride(Size arrangeBounds)
    {
        base.ArrangeOverride(arrangeBounds);
        UpdateViewport(arrangeBounds);
        // The content may have changed its size, which changes the extent.
        UpdateScroll();
        return arrangeBounds;
    }

    private static void OnContentScaleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        if (d is not ZoomViewer viewer || e.OldValue is not double oldScale || oldScale <= 0)
        {
            return;
        }

        // The content point in the middle of the view stays in the middle.
        var x = (viewer._horizontalOffset + viewer._viewport.Width / 2) / oldScale - viewer.ContentOffsetX;
        var y = (viewer._verticalOffset + viewer._viewport.Height / 2) / oldScale - viewer.ContentOffsetY;

        viewer.Normalize(false);
        viewer._horizontalOffset = (viewer.ContentOffsetX + x) * viewer.ContentScale - viewer._viewport.Width / 2;
        viewer._verticalOffset = (viewer.ContentOffsetY + y) * viewer.ContentScale - viewer._viewport.Height / 2;
        viewer.UpdateScroll();
    }

    private static void OnContentOffsetChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        if (d is ZoomViewer { _isNormalizing: false } viewer)
        {
            viewer.Normalize(true);
            viewer.UpdateScroll();
        }
    }

    private void UpdateViewport(Size viewport)
    {
        if (_viewport == viewport)
        {
            return;
        }

        _viewport = viewport;
        Normalize(true);
        UpdateScroll();
    }

    /// <summary>
    /// Puts the content back one viewport from the start of the workspace. With
    /// <paramref name="keepOnScreen"/>, the scroll offsets move by the same distance, so the
    /// content stays where it is on screen.
    /// </summary>
    private void Normalize(bool keepOnScreen)
    {
        var scale = ContentScale;
        if (scale <= 0)
        {
            return;
        }

        var offsetX = _viewport.Width / scale;
        var offsetY = _viewport.Height / scale;

        if (keepOnScreen)
        {
            _horizontalOffset += (offsetX - ContentOffsetX) * scale;
            _verticalOffset += (offsetY - ContentOffsetY) * scale;
        }

        _isNormalizing = true;
        ContentOffsetX = offsetX;
        ContentOffsetY = offsetY;
        _isNormalizing = false;
    }

    private void UpdateScroll()
    {
        _horizontalOffset = Math.Clamp(_horizontalOffset, 0, Math.Max(0, ExtentWidth - ViewportWidth));
        _verticalOffset = Math.Clamp(_verticalOffset, 0, Math.Max(0, ExtentHeight - ViewportHeight));
        UpdateTransform();
        ScrollOwner?.InvalidateScrollInfo();
    }

    private void UpdateTransform()
    {
        _scale.ScaleX = ContentScale;
        _scale.ScaleY = ContentScale;
        _translate.X = ContentOffsetX * ContentScale - _horizontalOffset;
        _translate.Y = ContentOffsetY * ContentScale - _verticalOffset;
    }

    #region IScrollInfo

    public bool CanVerticallyScroll { get; set; }

    public bool CanHorizontallyScroll { get; set; }

    public double ExtentWidth => (2 * ContentOffsetX + ContentSize.Width) * ContentScale;

    public double ExtentHeight => (2 * ContentOffsetY + ContentSize.Height) * ContentScale;

    public double ViewportWidth => _viewport.Width;

    public double ViewportHeight => _viewport.Height;

    public double HorizontalOffset => _horizontalOffset;

    public double VerticalOffset => _verticalOffset;

    public ScrollViewer? ScrollOwner { get; set; }

    public void LineUp() => SetVerticalOffset(_verticalOffset - ScrollStep);

    public void LineDown() => SetVerticalOffset(_verticalOffset + ScrollStep);

    public void LineLeft() => SetHorizontalOffset(_horizontalOffset - ScrollStep);

    public void LineRight() => SetHorizontalOffset(_horizontalOffset + ScrollStep);

    public void PageUp() => SetVerticalOffset(_verticalOffset - ViewportHeight);

    public void PageDown() => SetVerticalOffset(_verticalOffset + ViewportHeight);

    public void PageLeft() => SetHorizontalOffset(_horizontalOffset - ViewportWidth);

    public void PageRight() => SetHorizontalOffset(_horizontalOffset + ViewportWidth);

    public void MouseWheelUp() => LineUp();

    public void MouseWheelDown() => LineDown();

    public void MouseWheelLeft() => LineLeft();

    public void MouseWheelRight() => LineRight();

    public void SetHorizontalOffset(double offset)
    {
        _horizontalOffset = offset;
        UpdateScroll();
    }

    public void SetVerticalOffset(double offset)
    {
        _verticalOffset = offset;
        UpdateScroll();
    }

    /// <summary>
    /// Scrolls just far enough for the rectangle of the visual to be seen.
    /// </summary>
    public Rect MakeVisible(Visual visual, Rect rectangle)
    {
        if (visual == this || !IsAncestorOf(visual))
        {
            return rectangle;
        }

        var bounds = visual.TransformToAncestor(this).TransformBounds(rectangle);

        if (bounds.Left < 0)
        {
            _horizontalOffset += bounds.Left;
        }
        else if (bounds.Right > ViewportWidth)
        {
            _horizontalOffset += Math.Min(bounds.Right - ViewportWidth, bounds.Left);
        }

        if (bounds.Top < 0)
        {
            _verticalOffset += bounds.Top;
        }
        else if (bounds.Bottom > ViewportHeight)
        {
            _verticalOffset += Math.Min(bounds.Bottom - ViewportHeight, bounds.Top);
        }

        UpdateScroll();
        return rectangle;
    }

    #endregion
}

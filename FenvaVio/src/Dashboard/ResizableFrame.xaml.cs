/*
 * Lets the user resize an element on a Canvas by dragging eight handles and move it by dragging
 * the frame's inner area, then copies the resulting bounds onto a host element and a bounds
 * target. Each handle has its own DragState: MouseDown records the pointer and the starting bounds
 * and captures the mouse, MouseMove computes new bounds from the pointer's offset, and MouseUp
 * ends the drag. Resize handlers change only the frame's own Width, Height and Canvas position,
 * and the change reaches the host and target through OnSizeChanged. A move changes no size, so it
 * pushes each new position directly through SetLeftValue and SetTopValue. The frame must sit in a
 * Canvas with Canvas.Left, Canvas.Top, Width and Height set before a drag, because the unset
 * values are NaN and the drag arithmetic would stay NaN.
 */
namespace Dashboard
{
    using System.Diagnostics;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Input;
    using System.Windows.Media;

    public sealed partial class ResizableFrame : UserControl
    {
        /// <summary>
        /// Element whose Canvas position and size are kept equal to the frame's; it may stay null,
        /// and then only the frame and the bounds target change.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private FrameworkElement hostElement;
        /// <summary>
        /// Receives the same bounds as plain numbers through SetLeft, SetTop, SetWidth and
        /// SetHeight; it may stay null.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private BoundsTarget boundsTarget;
        /// <summary>
        /// There is one drag record per handle plus moveDrag for the inner area, so a press on one
        /// handle never reads start values captured by another.
        /// </summary>
        private DragState rightDrag = new DragState();
        private DragState topLeftDrag = new DragState();
        private DragState topDrag = new DragState();
        private DragState topRightDrag = new DragState();
        private DragState leftDrag = new DragState();
        private DragState bottomLeftDrag = new DragState();
        private DragState bottomDrag = new DragState();
        private DragState bottomRightDrag = new DragState();
        private DragState moveDrag = new DragState();
        /// <summary>
        /// Both brushes are filled in OnLoaded from the FaceColor and UnCheckedColor resources, so
        /// SetHandleState called before Loaded assigns null brushes.
        /// </summary>
        private Brush faceBrush = null;
        private Brush uncheckedBrush = null;

        public ResizableFrame()
        {
            this.InitializeComponent();
        }

        public void SetHostElement(FrameworkElement element)
        {
            this.hostElement = element;
        }

        public FrameworkElement GetHostElement()
        {
            return this.hostElement;
        }

        public void SetBoundsTarget(BoundsTarget target)
        {
            this.boundsTarget = target;
        }

        public BoundsTarget GetBoundsTarget()
        {
            return this.boundsTarget;
        }

        /// <summary>
        /// Runs on every size change, whether it comes from a handle drag, from SetWidthValue or
        /// SetHeightValue, or from layout; it re-centres the edge handles and forwards the new
        /// bounds.
        /// </summary>
        private void OnSizeChanged(object sender, SizeChangedEventArgs e)
        {
            // For a 200 by 100 frame, the top and bottom handles get Canvas.Left 100, and the side
            // handles get Canvas.Top 47, which is 50 minus half the 6-unit handle. The corner
            // handles need no update because they are anchored with Canvas.Right and
            // Canvas.Bottom.
            double centerX = this.ActualWidth / 2.0;
            double centerY = (this.ActualHeight / 2.0) - 3.0;
            this.TopHandle.SetValue(Canvas.LeftProperty, centerX);
            this.BottomHandle.SetValue(Canvas.LeftProperty, centerX);
            this.LeftHandle.SetValue(Canvas.TopProperty, centerY);
            this.RightHandle.SetValue(Canvas.TopProperty, centerY);
            // The current position is read here so that a top or left resize, which also moved the
            // frame, is forwarded together with the new size.
            double left = (double) this.GetValue(Canvas.LeftProperty);
            double top = (double) this.GetValue(Canvas.TopProperty);
            if (this.GetHostElement() != null)
            {
                this.GetHostElement().SetValue(Canvas.LeftProperty, left);
                this.GetHostElement().SetValue(Canvas.TopProperty, top);
                this.GetHostElement().Width = this.ActualWidth;
                this.GetHostElement().Height = this.ActualHeight;
            }
            if (this.GetBoundsTarget() != null)
            {
                // In this method the target gets width and height first, then left and top.
                this.GetBoundsTarget().SetWidth(this.ActualWidth);
                this.GetBoundsTarget().SetHeight(this.ActualHeight);
                this.GetBoundsTarget().SetLeft(left);
                this.GetBoundsTarget().SetTop(top);
            }
        }

        /// <summary>
        /// The pointer is measured relative to the frame itself rather than the parent canvas; this
        /// works because a right-edge resize never moves the frame's origin. Marking the event
        /// handled stops it from bubbling to ContentCanvas, which would otherwise start a move drag
        /// at the same time.
        /// </summary>
        private void RightHandle_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ChangedButton == MouseButton.Left)
            {
                e.Handled = true;
                this.rightDrag.SetDragging(true);
                this.rightDrag.SetStartX(e.GetPosition(this).X);
                this.rightDrag.SetStartWidth(this.Width);
                // Capturing the mouse keeps MouseMove and MouseUp coming to this handle even when
                // the pointer outruns the 6-unit square.
                this.RightHandle.CaptureMouse();
            }
        }

        private void RightHandle_MouseMove(object sender, MouseEventArgs e)
        {
            if (this.rightDrag.IsDragging())
            {
                // The new width is the start width plus the horizontal offset: a start width of
                // 200 and a pointer 30 to the right gives 220. Dragging past the left edge gives
                // zero or less, and the frame then keeps its last width.
                double deltaX = e.GetPosition(this).X - this.rightDrag.GetStartX();
                double width = this.rightDrag.GetStartWidth() + deltaX;
                if (width > 0.0)
                {
                    this.Width = width;
                }
            }
        }

        /// <summary>
        /// Only the left button ends the drag, matching the button that started it.
        /// </summary>
        private void RightHandle_MouseUp(object sender, MouseButtonEventArgs e)
        {
            if (e.ChangedButton == MouseButton.Left)
            {
                this.rightDrag.SetDragging(false);
                this.RightHandle.ReleaseMouseCapture();
            }
        }

        /// <summary>
        /// Positions are taken against the parent canvas, whose coordinates don't shift when the
        /// frame itself moves during the drag.
        /// </summary>
        private void TopLeftHandle_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ChangedButton == MouseButton.Left)
            {
                e.Handled = true;
                Point position = e.GetPosition(this.Parent as Canvas);
                this.topLeftDrag.SetDragging(true);
                this.topLeftDrag.SetStartX(position.X);
                this.topLeftDrag.SetStartY(position.Y);
                this.topLeftDrag.SetStartWidth(this.Width);
                this.topLeftDrag.SetStartHeight(this.Height);
                this.topLeftDrag.SetStartLeft((double) this.GetValue(Canvas.LeftProperty));
                this.topLeftDrag.SetStartTop((double) this.GetValue(Canvas.TopProperty));
                this.TopLeftHandle.CaptureMouse();
            }
        }

        private void TopLeftHandle_MouseMove(object sender, MouseEventArgs e)
        {
            if (this.topLeftDrag.IsDragging())
            {
                Point position = e.GetPosition(this.Parent as Canvas);
                double deltaX = position.X - this.topLeftDrag.GetStartX();
                double deltaY = position.Y - this.topLeftDrag.GetStartY();
                // The left and top edges follow the pointer while the bottom-right corner stays
                // fixed. With start left 50, top 40, width 200, height 100 and a pointer offset of
                // (+10, -5), width becomes 190, height 105, left 60 and top 35, so the opposite
                // corner stays at (250, 140).
                double width = this.topLeftDrag.GetStartWidth() + -deltaX;
                double height = this.topLeftDrag.GetStartHeight() + -deltaY;
                double left = this.topLeftDrag.GetStartLeft() + deltaX;
                double top = this.topLeftDrag.GetStartTop() + deltaY;
                // Each of the four values is checked and applied on its own. A left or top at or
                // below zero is not written, and a width or height at or below zero leaves the
                // previous size.
                if (left > 0.0)
                {
                    this.SetValue(Canvas.LeftProperty, left);
                }
                if (top > 0.0)
                {
                    this.SetValue(Canvas.TopProperty, top);
                }
                if (width > 0.0)
                {
                    this.Width = width;
                }
                if (height > 0.0)
                {
                    this.Height = height;
                }
            }
        }

        private void TopLeftHandle_MouseUp(object sender, MouseButtonEventArgs e)
        {
            if (e.ChangedButton == MouseButton.Left)
            {
                this.topLeftDrag.SetDragging(false);
                this.TopLeftHandle.ReleaseMouseCapture();
            }
        }

        private void TopHandle_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ChangedButton == MouseButton.Left)
            {
                e.Handled = true;
                Point position = e.GetPosition(this.Parent as Canvas);
                this.topDrag.SetDragging(true);
                this.topDrag.SetStartY(position.Y);
                this.topDrag.SetStartHeight(this.Height);
                this.topDrag.SetStartTop((double) this.GetValue(Canvas.TopProperty));
                this.TopHandle.CaptureMouse();
            }
        }

        private void TopHandle_MouseMove(object sender, MouseEventArgs e)
        {
            if (this.topDrag.IsDragging())
            {
                // Only the top edge moves. A pointer 20 below its start, with start top 40 and
                // height 100, gives top 60 and height 80, so the bottom edge stays where it was.
                double deltaY = e.GetPosition(this.Parent as Canvas).Y - this.topDrag.GetStartY();
                double height = this.topDrag.GetStartHeight() + -deltaY;
                double top = this.topDrag.GetStartTop() + deltaY;
                if (top > 0.0)
                {
                    this.SetValue(Canvas.TopProperty, top);
                }
                if (height > 0.0)
                {
                    this.Height = height;
                }
            }
        }

        private void TopHandle_MouseUp(object sender, MouseButtonEventArgs e)
        {
            if (e.ChangedButton == MouseButton.Left)
            {
                this.topDrag.SetDragging(false);
                this.TopHandle.ReleaseMouseCapture();
            }
        }

        private void TopRightHandle_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ChangedButton == MouseButton.Left)
            {
                e.Handled = true;
                Point position = e.GetPosition(this.Parent as Canvas);
                this.topRightDrag.SetDragging(true);
                this.topRightDrag.SetStartY(position.Y);
                this.topRightDrag.SetStartX(position.X);
                this.topRightDrag.SetStartTop((double) this.GetValue(Canvas.TopProperty));
                this.topRightDrag.SetStartHeight(this.Height);
                this.topRightDrag.SetStartWidth(this.Width);
                this.TopRightHandle.CaptureMouse();
            }
        }

        private void TopRightHandle_MouseMove(object sender, MouseEventArgs e)
        {
            if (this.topRightDrag.IsDragging())
            {
                Point position = e.GetPosition(this.Parent as Canvas);
                double deltaY = position.Y - this.topRightDrag.GetStartY();
                double deltaX = position.X - this.topRightDrag.GetStartX();
                // The right side grows with the horizontal offset and the top follows the vertical
                // one. An offset of (+15, +10) on a 200 by 100 frame at top 40 gives width 215,
                // height 90 and top 50. Canvas.Left is not written, so the left edge stays fixed.
                double width = this.topRightDrag.GetStartWidth() + deltaX;
                double height = this.topRightDrag.GetStartHeight() + -deltaY;
                double top = this.topRightDrag.GetStartTop() + deltaY;
                if (width > 0.0)
                {
                    this.Width = width;
                }
                if (height > 0.0)
                {
                    this.Height = height;
                }
                if (top > 0.0)
                {
                    this.SetValue(Canvas.TopProperty, top);
                }
            }
        }

        private void TopRightHandle_MouseUp(object sender, MouseButtonEventArgs e)
        {
            if (e.ChangedButton == MouseButton.Left)
            {
                this.topRightDrag.SetDragging(false);
                this.TopRightHandle.ReleaseMouseCapture();
            }
        }

        private void LeftHandle_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ChangedButton == MouseButton.Left)
            {
                e.Handled = true;
                this.leftDrag.SetDragging(true);
                this.leftDrag.SetStartX(e.GetPosition(this.Parent as Canvas).X);
                this.leftDrag.SetStartWidth(this.Width);
                this.leftDrag.SetStartLeft((double) this.GetValue(Canvas.LeftProperty));
                this.LeftHandle.CaptureMouse();
            }
        }

        private void LeftHandle_MouseMove(object sender, MouseEventArgs e)
        {
            if (this.leftDrag.IsDragging())
            {
                // This mirrors the right handle, measured in parent coordinates: a pointer 10 to
                // the left adds 10 to the width and subtracts 10 from left.
                double deltaX = e.GetPosition(this.Parent as Canvas).X - this.leftDrag.GetStartX();
                double width = this.leftDrag.GetStartWidth() + -deltaX;
                double left = this.leftDrag.GetStartLeft() + deltaX;
                if (width > 0.0)
                {
                    this.Width = width;
                }
                if (left > 0.0)
                {
                    this.SetValue(Canvas.LeftProperty, left);
                }
            }
        }

        private void LeftHandle_MouseUp(object sender, MouseButtonEventArgs e)
        {
            if (e.ChangedButton == MouseButton.Left)
            {
                this.leftDrag.SetDragging(false);
                this.LeftHandle.ReleaseMouseCapture();
            }
        }

        private void BottomLeftHandle_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ChangedButton == MouseButton.Left)
            {
                e.Handled = true;
                Point position = e.GetPosition(this.Parent as Canvas);
                this.bottomLeftDrag.SetDragging(true);
                this.bottomLeftDrag.SetStartX(position.X);
                this.bottomLeftDrag.SetStartY(position.Y);
                this.bottomLeftDrag.SetStartWidth(this.Width);
                this.bottomLeftDrag.SetStartHeight(this.Height);
                this.bottomLeftDrag.SetStartLeft((double) this.GetValue(Canvas.LeftProperty));
                this.bottomLeftDrag.SetStartTop((double) this.GetValue(Canvas.TopProperty));
                this.BottomLeftHandle.CaptureMouse();
            }
        }

        private void BottomLeftHandle_MouseMove(object sender, MouseEventArgs e)
        {
            if (this.bottomLeftDrag.IsDragging())
            {
                Point position = e.GetPosition(this.Parent as Canvas);
                double deltaX = position.X - this.bottomLeftDrag.GetStartX();
                double deltaY = position.Y - this.bottomLeftDrag.GetStartY();
                // The left edge and the bottom edge follow the pointer, and Canvas.Top is not
                // written. An offset of (-20, +30) with left 50, width 200 and height 100 gives
                // left 30, width 220 and height 130.
                double width = this.bottomLeftDrag.GetStartWidth() + -deltaX;
                double height = this.bottomLeftDrag.GetStartHeight() + deltaY;
                double left = this.bottomLeftDrag.GetStartLeft() + deltaX;
                if (left > 0.0)
                {
                    this.SetValue(Canvas.LeftProperty, left);
                }
                if (width > 0.0)
                {
                    this.Width = width;
                }
                if (height > 0.0)
                {
                    this.Height = height;
                }
            }
        }

        private void BottomLeftHandle_MouseUp(object sender, MouseButtonEventArgs e)
        {
            if (e.ChangedButton == MouseButton.Left)
            {
                this.bottomLeftDrag.SetDragging(false);
                this.BottomLeftHandle.ReleaseMouseCapture();
            }
        }

        private void BottomHandle_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ChangedButton == MouseButton.Left)
            {
                e.Handled = true;
                Point position = e.GetPosition(this.Parent as Canvas);
                this.bottomDrag.SetDragging(true);
                this.bottomDrag.SetStartX(position.X);
                this.bottomDrag.SetStartY(position.Y);
                this.bottomDrag.SetStartWidth(this.Width);
                this.bottomDrag.SetStartHeight(this.Height);
                this.bottomDrag.SetStartLeft((double) this.GetValue(Canvas.LeftProperty));
                this.bottomDrag.SetStartTop((double) this.GetValue(Canvas.TopProperty));
                this.BottomHandle.CaptureMouse();
            }
        }

        private void BottomHandle_MouseMove(object sender, MouseEventArgs e)
        {
            if (this.bottomDrag.IsDragging())
            {
                Point position = e.GetPosition(this.Parent as Canvas);
                double deltaY = position.Y - this.bottomDrag.GetStartY();
                // Only the height follows the vertical offset, so the top edge stays put.
                double height = this.bottomDrag.GetStartHeight() + deltaY;
                if (height > 0.0)
                {
                    this.Height = height;
                }
            }
        }

        private void BottomHandle_MouseUp(object sender, MouseButtonEventArgs e)
        {
            if (e.ChangedButton == MouseButton.Left)
            {
                this.bottomDrag.SetDragging(false);
                this.BottomHandle.ReleaseMouseCapture();
            }
        }

        private void BottomRightHandle_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ChangedButton == MouseButton.Left)
            {
                e.Handled = true;
                Point position = e.GetPosition(this.Parent as Canvas);
                this.bottomRightDrag.SetDragging(true);
                this.bottomRightDrag.SetStartX(position.X);
                this.bottomRightDrag.SetStartY(position.Y);
                this.bottomRightDrag.SetStartWidth(this.Width);
                this.bottomRightDrag.SetStartHeight(this.Height);
                this.bottomRightDrag.SetStartLeft((double) this.GetValue(Canvas.LeftProperty));
                this.bottomRightDrag.SetStartTop((double) this.GetValue(Canvas.TopProperty));
                this.BottomRightHandle.CaptureMouse();
            }
        }

        private void BottomRightHandle_MouseMove(object sender, MouseEventArgs e)
        {
            if (this.bottomRightDrag.IsDragging())
            {
                Point position = e.GetPosition(this.Parent as Canvas);
                double deltaX = position.X - this.bottomRightDrag.GetStartX();
                double deltaY = position.Y - this.bottomRightDrag.GetStartY();
                double height;
                // Both sizes follow the offset directly and the position is untouched, which keeps
                // the top-left corner fixed: (+20, -10) on 200 by 100 gives 220 by 90.
                double width = this.bottomRightDrag.GetStartWidth() + deltaX;
                height = this.bottomRightDrag.GetStartHeight() + deltaY;
                if (width > 0.0)
                {
                    this.Width = width;
                }
                if (height > 0.0)
                {
                    this.Height = height;
                }
            }
        }

        private void BottomRightHandle_MouseUp(object sender, MouseButtonEventArgs e)
        {
            if (e.ChangedButton == MouseButton.Left)
            {
                this.bottomRightDrag.SetDragging(false);
                this.BottomRightHandle.ReleaseMouseCapture();
            }
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // The move handlers are attached in code at load. Presses on a handle never start a
            // move, because each handle marks its MouseDown as handled before it can bubble to the
            // canvas.
            this.ContentCanvas.MouseDown -= new MouseButtonEventHandler(this.ContentCanvas_MouseDown);
            this.ContentCanvas.MouseMove -= new MouseEventHandler(this.ContentCanvas_MouseMove);
            this.ContentCanvas.MouseUp -= new MouseButtonEventHandler(this.ContentCanvas_MouseUp);
            this.ContentCanvas.MouseDown += new MouseButtonEventHandler(this.ContentCanvas_MouseDown);
            this.ContentCanvas.MouseMove += new MouseEventHandler(this.ContentCanvas_MouseMove);
            this.ContentCanvas.MouseUp += new MouseButtonEventHandler(this.ContentCanvas_MouseUp);
            // The brushes are read at load, when resource lookup through the element tree is
            // available.
            this.faceBrush = this.FindResource("FaceColor") as SolidColorBrush;
            this.uncheckedBrush = this.FindResource("UnCheckedColor") as SolidColorBrush;
        }

        private void ContentCanvas_MouseUp(object sender, MouseButtonEventArgs e)
        {
            if (e.ChangedButton == MouseButton.Left)
            {
                // Ends a move drag; like the handles, only the left button does this.
                this.moveDrag.SetDragging(false);
                this.ContentCanvas.ReleaseMouseCapture();
            }
        }

        private void ContentCanvas_MouseMove(object sender, MouseEventArgs e)
        {
            if (this.moveDrag.IsDragging())
            {
                double deltaX;
                double deltaY;
                double left;
                double top;
                Point position = e.GetPosition(this.Parent as Canvas);
                deltaX = position.X - this.moveDrag.GetStartX();
                deltaY = position.Y - this.moveDrag.GetStartY();
                // The new position is the start position plus the pointer offset, both in
                // parent-canvas coordinates: a start of (50, 40) and a pointer moved by (+25, -15)
                // puts the frame at (75, 25). Unlike the resize handlers there is no positive
                // check, so the frame can be dragged to negative coordinates.
                left = this.moveDrag.GetStartLeft() + deltaX;
                top = this.moveDrag.GetStartTop() + deltaY;
                // A pure move raises no SizeChanged, so the position is forwarded here; otherwise
                // the host and target would not follow.
                this.SetLeftValue(left);
                this.SetTopValue(top);
            }
        }

        private void ContentCanvas_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ChangedButton == MouseButton.Left)
            {
                this.moveDrag.SetDragging(true);
                Point position = e.GetPosition(this.Parent as Canvas);
                this.moveDrag.SetStartX(position.X);
                this.moveDrag.SetStartY(position.Y);
                this.moveDrag.SetStartLeft((double) this.GetValue(Canvas.LeftProperty));
                this.moveDrag.SetStartTop((double) this.GetValue(Canvas.TopProperty));
                // Capture on ContentCanvas keeps the move going when the pointer leaves the frame.
                this.ContentCanvas.CaptureMouse();
            }
        }

        /// <summary>
        /// Sets the frame's left and passes the same value at once to the host element and the
        /// bounds target, so callers can place the frame from code.
        /// </summary>
        public void SetLeftValue(double value)
        {
            this.SetValue(Canvas.LeftProperty, value);
            if (this.GetHostElement() != null)
            {
                this.GetHostElement().SetValue(Canvas.LeftProperty, value);
            }
            if (this.GetBoundsTarget() != null)
            {
                this.GetBoundsTarget().SetLeft(value);
            }
        }

        public void SetTopValue(double value)
        {
            this.SetValue(Canvas.TopProperty, value);
            if (this.GetHostElement() != null)
            {
                this.GetHostElement().SetValue(Canvas.TopProperty, value);
            }
            if (this.GetBoundsTarget() != null)
            {
                this.GetBoundsTarget().SetTop(value);
            }
        }

        /// <summary>
        /// Setting Width here also raises SizeChanged once layout runs, so OnSizeChanged forwards
        /// the size a second time from ActualWidth together with the current position.
        /// </summary>
        public void SetWidthValue(double value)
        {
            this.Width = value;
            if (this.GetHostElement() != null)
            {
                this.GetHostElement().Width = value;
            }
            if (this.GetBoundsTarget() != null)
            {
                this.GetBoundsTarget().SetWidth(value);
            }
        }

        public void SetHeightValue(double value)
        {
            this.Height = value;
            if (this.GetHostElement() != null)
            {
                this.GetHostElement().Height = value;
            }
            if (this.GetBoundsTarget() != null)
            {
                this.GetBoundsTarget().SetHeight(value);
            }
        }

        /// <summary>
        /// In WPF a null background makes the canvas's empty area ignore hit testing, so presses
        /// there no longer start a move drag. The UnCheckedColor brush used otherwise keeps the
        /// area hit-testable.
        /// </summary>
        public void SetBackgroundTransparent(bool transparent)
        {
            if (transparent)
            {
                this.ContentCanvas.Background = null;
            }
            else
            {
                this.ContentCanvas.Background = this.FindResource("UnCheckedColor") as SolidColorBrush;
            }
        }

        /// <summary>
        /// State 0 restores every child of ContentCanvas to the normal look and enables it. The
        /// loop casts each child to Border, so a non-Border child on the canvas would throw
        /// InvalidCastException. Values other than 0 and 1 change nothing.
        /// </summary>
        public void SetHandleState(int state)
        {
            if (state == 0)
            {
                foreach (Border handle in this.ContentCanvas.Children)
                {
                    handle.BorderBrush = this.faceBrush;
                    handle.Background = Brushes.White;
                    handle.IsEnabled = true;
                }
            }
            else if (state == 1)
            {
                // State 1 greys and disables all eight handles, so the element can only be moved.
                this.TopLeftHandle.BorderBrush = this.uncheckedBrush;
                this.TopLeftHandle.Background = this.uncheckedBrush;
                this.TopLeftHandle.IsEnabled = false;
                this.TopHandle.BorderBrush = this.uncheckedBrush;
                this.TopHandle.Background = this.uncheckedBrush;
                this.TopHandle.IsEnabled = false;
                this.TopRightHandle.BorderBrush = this.uncheckedBrush;
                this.TopRightHandle.Background = this.uncheckedBrush;
                this.TopRightHandle.IsEnabled = false;
                this.LeftHandle.BorderBrush = this.uncheckedBrush;
                this.LeftHandle.Background = this.uncheckedBrush;
                this.LeftHandle.IsEnabled = false;
                this.BottomLeftHandle.BorderBrush = this.uncheckedBrush;
                this.BottomLeftHandle.Background = this.uncheckedBrush;
                this.BottomLeftHandle.IsEnabled = false;
                this.BottomHandle.BorderBrush = this.uncheckedBrush;
                this.BottomHandle.Background = this.uncheckedBrush;
                this.BottomHandle.IsEnabled = false;
                this.RightHandle.BorderBrush = this.uncheckedBrush;
                this.RightHandle.Background = this.uncheckedBrush;
                this.RightHandle.IsEnabled = false;
                this.BottomRightHandle.BorderBrush = this.uncheckedBrush;
                this.BottomRightHandle.Background = this.uncheckedBrush;
                this.BottomRightHandle.IsEnabled = false;
            }
        }
    }
}

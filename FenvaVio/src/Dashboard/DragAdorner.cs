/*
 * The picture of a dragged tool that follows the pointer over the drawing editor while a drag is
 * on: a half-transparent copy of the element, drawn where the pointer is on the screen (WPF does not
 * update the mouse position during a drag, so it is read from Windows).
 */
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;

namespace Dashboard
{
    public sealed class DragAdorner : Adorner
    {
        private readonly VisualBrush brush;

        public DragAdorner(UIElement element) : base(element)
        {
            brush = new VisualBrush(element) { Opacity = 0.5 };
            IsHitTestVisible = false;
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            System.Drawing.Point screen = new System.Drawing.Point();
            NativeWindowApi.GetCursorPos(ref screen);
            Point position = AdornedElement.PointFromScreen(new Point(screen.X, screen.Y));
            drawingContext.DrawRectangle(brush, null, new Rect(position, AdornedElement.RenderSize));
        }
    }
}

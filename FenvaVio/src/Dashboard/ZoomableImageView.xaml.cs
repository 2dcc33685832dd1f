/*
 * Shows one piece of content at a time inside a clipping border: a search result view, a read-only
 * mind map or an image, each replacing the previous child. The mind map and the image share one
 * scale transform that the mouse wheel changes anywhere in the window, so zoom carries over
 * between them. A small handle in the bottom-right corner resizes the window. Pressing it records
 * the starting pointer position and size in a drag state, moving adds the pointer's offset to that
 * size, and releasing ends the drag. The handle's mouse handlers are attached once the window has
 * loaded.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Dashboard
{
    /// <summary>
    /// ZoomableImageView.xaml 的交互逻辑
    /// </summary>
    public sealed partial class ZoomableImageView : BaseWindow
    {
        /// <summary>
        /// Holds the pointer position and size captured when a corner drag starts; it is read on
        /// every move while dragging.
        /// </summary>
        private DragState dragState = new DragState();
        SearchResultView searchResultView = null;
        MindMapPanel mindMapPanel = null;

        /// <summary>
        /// Shared by the mind map and the image; it starts at 1:1 and is never reset, so zoom
        /// persists when the content is replaced.
        /// </summary>
        ScaleTransform scaleTransform = new ScaleTransform(1, 1);

        public ZoomableImageView()
        {
            InitializeComponent();
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            MouseSurface.MouseDown += OnSurfaceMouseDown;
            MouseSurface.MouseMove += OnSurfaceMouseMove;
            MouseSurface.MouseUp += OnSurfaceMouseUp;
        }

        public void ShowLoading(JObject dict)
        {
            // The result view is not given the scale transform, so wheel zoom has no visible
            // effect on it.
            searchResultView = new SearchResultView();
            ViewportBorder.Child = searchResultView;
            searchResultView.RenderEntries(dict);
        }

        public void ShowJsonImage(JObject dict)
        {
            mindMapPanel = new MindMapPanel();
            mindMapPanel.SetReadOnly(true);
            mindMapPanel.RenderTransform = scaleTransform;
            ViewportBorder.Child = mindMapPanel;
            // The centre is half the current window size, so a 400 by 300 window gives (200, 150).
            mindMapPanel.SetCenter(new Point(this.Width / 2, this.Height / 2));
            mindMapPanel.Render(dict, (MindMapOptions)null);
        }

        public void ShowImage(ImageSource source)
        {
            Image image = new Image();

            image.MinHeight = 200;
            image.MinWidth = 200;
            image.Source = source;
            image.RenderTransform = scaleTransform;
            image.Margin = new Thickness(30);
            ViewportBorder.Child = image;
        }

        protected override void OnPreviewMouseWheel(MouseWheelEventArgs e)
        {
            base.OnPreviewMouseWheel(e);

            // Only the sign of Delta counts; each notch changes both axes by 0.05, so two notches
            // up from 1 give 1.1.
            bool up = e.Delta > 0;
            if (up)
            {
                scaleTransform.ScaleX += 0.05;
                scaleTransform.ScaleY += 0.05;
            }
            else if (Math.Round(scaleTransform.ScaleX - 0.05, 2) > 0 && Math.Round(scaleTransform.ScaleY - 0.05, 2) > 0)
            {
                scaleTransform.ScaleX -= 0.05;
                scaleTransform.ScaleY -= 0.05;
            }
        }

        private void OnSurfaceMouseUp(object sender, MouseButtonEventArgs e)
        {
            bool _lbtn = e.ChangedButton == MouseButton.Left;
            if (_lbtn)
            {
                dragState.SetDragging(false);
                MouseSurface.ReleaseMouseCapture();
            }
        }

        private void OnSurfaceMouseMove(object sender, MouseEventArgs e)
        {
            var hit = dragState.IsDragging();
            if (hit)
            {
                Point nowPoint = e.GetPosition(this.Parent as Canvas);
                Double deltaX = nowPoint.X - dragState.GetStartX();     //移动增量
                Double deltaY = nowPoint.Y - dragState.GetStartY();

                Double Width = dragState.GetStartWidth() + deltaX;
                Double Height = dragState.GetStartHeight() + deltaY;

                // A non-positive result leaves that dimension unchanged: a start width of 300 and
                // a delta of -350 give -50, which is skipped.
                var over = Width > 0;
                if (over)
                    this.Width = Width;

                over = Height > 0;
                if (over)
                    this.Height = Height;
            }
        }

        private void OnSurfaceMouseDown(object sender, MouseButtonEventArgs e)
        {
            bool _lbtn = e.ChangedButton == MouseButton.Left;
            if (_lbtn)
            {
                // Handled stops the press from bubbling further up; the capture below keeps move
                // and up events arriving after the pointer leaves the 12 by 12 handle.
                e.Handled = true;
                Point lefttopPoint = e.GetPosition(this);
                dragState.SetDragging(true);
                dragState.SetStartX(lefttopPoint.X);
                dragState.SetStartY(lefttopPoint.Y);
                dragState.SetStartWidth(this.Width);
                dragState.SetStartHeight(this.Height);
                dragState.SetStartLeft((Double)GetValue(Canvas.LeftProperty));
                dragState.SetStartTop((Double)GetValue(Canvas.TopProperty));

                MouseSurface.CaptureMouse();
            }
        }
    }
}

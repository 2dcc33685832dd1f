/*
 * Resizes the window when the user drags DragSurface at its bottom-right corner. A left press
 * records the press point, the current size and the Canvas position in _dragState, then captures
 * the mouse. While the drag flag is set, each move sets the new size from how far the pointer has
 * moved. A left release clears the flag and releases capture. All three handlers share _dragState,
 * so moves resize only after a press.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Dashboard
{
    /// <summary>
    /// SettingsWindow.xaml 的交互逻辑
    /// </summary>
    public partial class SettingsWindow : BaseWindow
    {
        public SettingsWindow()
        {
            InitializeComponent();
        }

        private DragState _dragState = default(DragState);

        private void SettingsWindow_Loaded(object sender, RoutedEventArgs e)
        {
            DragSurface.MouseDown += SettingsWindow_MouseDown;
            DragSurface.MouseMove += SettingsWindow_MouseMove;
            // MouseUp goes to the MouseButtonEventArgs overload, which ends the drag; the compiler
            // picks the overload by the event's delegate type.
            DragSurface.MouseUp += SettingsWindow_MouseMove;
        }

        private void SettingsWindow_MouseMove(object sender, MouseButtonEventArgs e)
        {
            if (e.ChangedButton == MouseButton.Left)
            {
                // Clearing the flag makes any move events that follow do nothing.
                _dragState.SetDragging(false);
                DragSurface.ReleaseMouseCapture();
            }
        }

        private void SettingsWindow_MouseMove(object sender, MouseEventArgs e)
        {
            if (_dragState.IsDragging())
            {
                Point p = e.GetPosition(Parent as Canvas);
                // The offsets are the pointer position minus the values from hgj and aco.
                double _w = p.X - _dragState.GetStartX(), _h = p.Y - _dragState.GetStartY();

                // Example: with stored width 300 and an X offset of 40, w is 340; dragging left by
                // 350 gives -50, which is ignored.
                double w = _dragState.GetStartWidth() + _w, h = _dragState.GetStartHeight() + _h;
                // Zero or negative sizes are skipped, so the window keeps its last size; WPF
                // rejects a negative Width.
                if (w > 0)
                {
                    Width = w;
                }
                if (h > 0)
                {
                    Height = h;
                }
            }
        }

        private void SettingsWindow_MouseDown(object sender, MouseButtonEventArgs e)
        {
            //设置__isDrag为true，当鼠标左键按下的时候；同时记录鼠标当前位置，以及记录Canvas的原始位置，为计算拖拽移动的距离
            if (e.ChangedButton == MouseButton.Left)
            {
                // Marking the event handled stops the press from bubbling further up.
                e.Handled = true;
                Point currentPoint = e.GetPosition(this);
                _dragState.SetDragging(true);
                _dragState.SetStartX(currentPoint.X);
                _dragState.SetStartY(currentPoint.Y);
                _dragState.SetStartWidth(Width);
                _dragState.SetStartHeight(Height);
                // The attached Canvas.Left and Canvas.Top values are unboxed to double before
                // being stored.
                _dragState.SetStartLeft(((double)GetValue(Canvas.LeftProperty)));
                _dragState.SetStartTop(((double)GetValue(Canvas.TopProperty)));
                //捕获鼠标焦点，保证后面在没有release鼠标情况下，一直存在mousemove事件
                DragSurface.CaptureMouse();
            }
        }
    }
}

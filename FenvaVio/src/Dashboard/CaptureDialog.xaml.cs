/*
 * Lets the user drag a rectangle over this window and reads the text under it. Mouse-down stores
 * the start point and captures the mouse, each move redraws the rectangle from the start to the
 * pointer, and mouse-up turns both corners into screen coordinates. The text in that area is read
 * by ScreenWordReader, and the first piece TextClassifier accepts becomes the word. Setting
 * DialogResult ends the dialog, so every result field is filled before that.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Dashboard
{
    /// <summary>
    /// A part of the screen dragged out with the mouse and read by the screen text recognition: the
    /// text for a query, or its first English word to add. Escape cancels.
    /// </summary>
    public sealed partial class CaptureDialog : BaseWindow
    {
        /// <summary>Query mode ends with any text; word mode (fast add) only with a word.</summary>
        public bool IsQueryMode = true;

        public string RecognizedText = string.Empty;

        public string RecognizedWord = string.Empty;

        /// <summary>
        /// The drag start in window coordinates, shared by PlaceRect and the mouse-up handler.
        /// </summary>
        private Point start;

        public CaptureDialog()
        {
            InitializeComponent();
        }

        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            start = e.GetPosition(this);
            SelectionRect.Visibility = Visibility.Visible;
            PlaceRect(start);
            // Capture keeps move and up events coming here when the pointer leaves the window, and
            // IsMouseCaptured is what tells the move handler that a drag is under way.
            CaptureMouse();
        }

        private void Window_MouseMove(object sender, MouseEventArgs e)
        {
            if (IsMouseCaptured)
            {
                PlaceRect(e.GetPosition(this));
            }
        }

        /// <summary>
        /// Min picks the top-left corner and Abs the size, so a drag in any direction works: start
        /// (100,50) and end (40,80) give left 40, top 50, width 60, height 30.
        /// </summary>
        private void PlaceRect(Point end)
        {
            Canvas.SetLeft(SelectionRect, Math.Min(start.X, end.X));
            Canvas.SetTop(SelectionRect, Math.Min(start.Y, end.Y));
            SelectionRect.Width = Math.Abs(end.X - start.X);
            SelectionRect.Height = Math.Abs(end.Y - start.Y);
        }

        private void Window_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            ReleaseMouseCapture();
            Point a = PointToScreen(start);
            Point b = PointToScreen(e.GetPosition(this));
            int width = (int)Math.Abs(b.X - a.X);
            int height = (int)Math.Abs(b.Y - a.Y);
            // A drag with no width or height returns without setting DialogResult, so the dialog
            // stays open for another try.
            if (width == 0 || height == 0)
            {
                return;
            }
            RecognizedText = ScreenWordReader.ReadArea((int)Math.Min(a.X, b.X), (int)Math.Min(a.Y, b.Y), width, height);
            // Runs of separators leave empty pieces, which RemoveEmptyEntries drops; with no
            // accepted word the result is empty.
            RecognizedWord = RecognizedText.Split(new[] { ' ', '\t', '\r', '\n', ',', '.', ';', ':' }, StringSplitOptions.RemoveEmptyEntries)
                .FirstOrDefault(TextClassifier.IsWord) ?? string.Empty;
            // Word mode with no word sets false, which also closes the dialog.
            DialogResult = IsQueryMode || RecognizedWord.Length > 0;
        }

        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                DialogResult = false;
            }
        }
    }
}

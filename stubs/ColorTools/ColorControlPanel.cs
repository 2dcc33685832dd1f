// Stand-in for ColorTools (not served here): a plain row of colour swatches in the place of the
// colour picker control; clicking a swatch raises ColorChanged with its colour.
using System;
using System.Windows.Controls;
using System.Windows.Media;

namespace ColorTools
{
    public class ColorControlPanel : WrapPanel
    {
        public event EventHandler<ColorChangedEventArgs> ColorChanged;

        public ColorControlPanel()
        {
            Color[] colors = { Colors.Black, Colors.White, Colors.Gray, Colors.Red, Colors.Orange, Colors.Yellow, Colors.Green, Colors.Blue, Colors.Purple };
            foreach (Color color in colors)
            {
                Border swatch = new Border { Width = 24, Height = 24, Margin = new System.Windows.Thickness(2), BorderBrush = Brushes.Gray, BorderThickness = new System.Windows.Thickness(1), Background = new SolidColorBrush(color) };
                swatch.MouseLeftButtonUp += (s, e) => ColorChanged?.Invoke(this, new ColorChangedEventArgs(color));
                Children.Add(swatch);
            }
        }

        public class ColorChangedEventArgs : EventArgs
        {
            public ColorChangedEventArgs(Color currentColor) { CurrentColor = currentColor; }

            public Color CurrentColor { get; }
        }
    }
}

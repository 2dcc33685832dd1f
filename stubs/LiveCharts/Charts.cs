// Stand-in for LiveCharts / LiveCharts.Wpf (not served here): the chart types the program names,
// holding the values and labels it sets. Nothing is drawn.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Controls;

namespace LiveCharts
{
    /// <summary>The values of one series.</summary>
    public class ChartValues<T> : List<T>
    {
    }

    /// <summary>The series of one chart.</summary>
    public class SeriesCollection : Collection<Wpf.Series>
    {
    }

    /// <summary>One point of a series, as handed to a label formatter.</summary>
    public class ChartPoint
    {
        public double X { get; set; }
        public double Y { get; set; }
    }
}

namespace LiveCharts.Defaults
{
    /// <summary>One value of a series.</summary>
    public class ObservableValue
    {
        public ObservableValue(double value)
        {
            Value = value;
        }

        public double Value { get; set; }
    }
}

namespace LiveCharts.Configurations
{
    /// <summary>How each value of a series maps to x, y and its fill.</summary>
    public class CartesianMapper<T>
    {
        public Func<T, int, double> XMapper { get; private set; }
        public Func<T, double> YMapper { get; private set; }
        public Func<T, int, object> FillMapper { get; private set; }

        public CartesianMapper<T> X(Func<T, int, double> mapper) { XMapper = mapper; return this; }
        public CartesianMapper<T> Y(Func<T, double> mapper) { YMapper = mapper; return this; }
        public CartesianMapper<T> Fill(Func<T, int, object> mapper) { FillMapper = mapper; return this; }
    }

    public static class Mappers
    {
        public static CartesianMapper<T> Xy<T>() { return new CartesianMapper<T>(); }
    }
}

namespace LiveCharts.Wpf
{
    /// <summary>The axes of one chart.</summary>
    public class AxesCollection : Collection<Axis>
    {
    }

    public class Axis : Control
    {
        public IList<string> Labels { get; set; }
    }

    public abstract class Series : Control
    {
        public object Values { get; set; }
    }

    public class ColumnSeries : Series
    {
    }

    public class LineSeries : Series
    {
        public System.Func<ChartPoint, string> LabelPoint { get; set; }

        /// <summary>The mapper that places each value (a LiveCharts.Configurations.CartesianMapper).</summary>
        public object Configuration { get; set; }
    }

    public class CartesianChart : Control
    {
        public SeriesCollection Series { get; set; } = new SeriesCollection();
        public AxesCollection AxisX { get; set; } = new AxesCollection();
    }
}

/*
 * Fills a LiveCharts column chart with one column per category share. Each item's percent becomes
 * an observable column value, and its pieName goes onto the X axis in the same order, so column i
 * lines up with label i. The point-label formatter is only stored and handed back here.
 */
using LiveCharts;
using LiveCharts.Defaults;
using LiveCharts.Wpf;
using FenvaVio.Plug.Model.Other;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows.Controls;

namespace Dashboard
{
    public sealed partial class ColumnChartView : UserControl
    { 

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Func<ChartPoint, string> _pointLabelValueFormatter;
       

        public ColumnChartView()
        {
            InitializeComponent();
        }
        public Func<ChartPoint, string> GetLabelFormatter()
        {
            return _pointLabelValueFormatter;
        }
        public void SetLabelFormatter(Func<ChartPoint, string> value)
        {
            _pointLabelValueFormatter = value;
        }

        /// <summary>
        /// Each call replaces the whole series and label list, so an empty list leaves an empty
        /// chart.
        /// </summary>
        public void UpdateChart(List<DictPie> pieCounts)
        {
            ChartValues<ObservableValue> datvv = new ChartValues<ObservableValue>();
            for (int i = 0; i < pieCounts.Count; i++)
            {
                datvv.Add(new ObservableValue(pieCounts[i].percent));
            }
            columnSeries.Values = datvv;
            labelAxis.Labels = pieCounts.Select(x => x.sense).ToList();
        }

    }
}

/*
 * Shows a word's sense distribution as a column chart. On load it reads "word" through dxp and
 * finds the first matching WordDescribe record. It then deserializes the record's Distribution
 * JSON into DictPie items and binds each percent as a column and each sense as an x-axis label.
 * The label formatter is only stored and returned here.
 */
namespace Views {
    using System;
    using System.Windows;
    using System.Collections.Generic;
    using System.Linq;
    using LiveCharts;
    using LiveCharts.Defaults;
    using LiveCharts.Wpf;
    using Newtonsoft.Json;
    using FenvaVio.Plug.Model.Res;
    using FenvaVio.Plug.Model.Other;

    /// <summary>
    /// InterForDict_文字典统计
    /// </summary>
    public sealed partial class DistributionChart : AppPageBase
    {
        /// <summary>
        /// Point-label formatter that callers set and read.
        /// </summary>
        private Func<ChartPoint,string> _pointLabel;
        #region Ui界面
        #region 构造函数
        public DistributionChart()
        {
            InitializeComponent();
        }
        #endregion

        #region 事件
        public Func<ChartPoint, string> GetLabelFormatter()
        {
            return _pointLabel;
        }

        public void SetLabelFormatter(Func<ChartPoint, string> value)
        {
            _pointLabel = value;
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            string curWord = dxp("word");
            var curDescWord = AppHost.hhv().hiu().Query<WordDescribe>().Where(a => a.Word == curWord).FirstOrDefault();
            // With no matching record the chart is left as it was.
            if (curDescWord == null) return;
            List<DictPie> properties = JsonConvert.DeserializeObject<List<DictPie>>(curDescWord.DictInfo.Distribution);
            ChartValues<ObservableValue> vals = new ChartValues<ObservableValue>();
            for (int i = 0; i < properties.Count; i++)
            {
                vals.Add(new ObservableValue((double)properties[i].percent));
            }
            columnSeries.Values = vals;
            // Values and labels come from the same list in the same order, so column i matches
            // label i; e.g. items (A, 60) and (B, 40) give columns 60 and 40 labelled A and B.
            xAxis.Labels = properties.Select(a => a.sense).ToList();

        }
        #endregion
        #endregion

    }
}

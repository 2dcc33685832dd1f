/*
 * Shows the user's level, experience and review statistics as charts. On load and on each
 * side-menu click, it updates the level panel from local host data and asks the server for chart
 * data. The callback then fills the gauge, the series and the date labels. A shadow effect also
 * follows the mouse across the page.
 */
using LiveCharts;
using LiveCharts.Defaults;
using LiveCharts.Wpf;
using Newtonsoft.Json.Linq;
using FenvaVio.Plug;
using FenvaVio.Plug.Model.Net;
using FenvaVio.Plug.Model.Spirit4;
using System;
using System.Collections.Generic;
using System.Linq;
using Milevio.Application.Web.Api.Model;
using DragEventArgs = System.Windows.DragEventArgs;
using MouseEventArgs = System.Windows.Input.MouseEventArgs;

namespace Views {
    /// <summary>
    /// StatisticsChartPage.xaml 的交互逻辑
    /// </summary>
    public sealed partial class StatisticsChartPage : AppPageBase {
        private LiveCharts.SeriesCollection chartSeries;
        /// <summary>
        /// The Series and LabelList fields and the chartSeries accessors are not touched by the
        /// methods here; the charts are filled through the named series instead.
        /// </summary>
        public LiveCharts.SeriesCollection Series = new SeriesCollection();

        public List<String> LabelList = new List<string>();

        private String[] labels;
        private Func<int, string> yFormatter;

        public StatisticsChartPage() {
            this.InitializeComponent();
        }
        public LiveCharts.SeriesCollection GetChartSeries() {
            return chartSeries;
        }
        public void SetChartSeries(LiveCharts.SeriesCollection series) {
            chartSeries = series;

        }
        /// <summary>
        /// Plain properties with no change notification; XAML bindings see Labels through the
        /// DataContext set at the end of OnChartDataLoaded.
        /// </summary>
        public String[] Labels {
            get { return labels; }
            set { labels = value; }
        }
        public Func<int, string> YFormatter {
            get { return yFormatter; }
            set { yFormatter = value; }
        }

        private void OnLoaded(object sender, System.Windows.RoutedEventArgs args) {
            LoadChartData();
            UpdateLevelInfo();
        }

        private void UpdateLevelInfo() {
            levelText.Text = AppHost.hhv().hig().Level.ToString();
            expText.Text = String.Format(StringTable.ut(-712789918), AppHost.hhv().hig().Exp, AppHost.hhv().hig().MaxExp);
            expProgress.Maximum = 100;
            // Experience as a percentage truncated to an int: Exp 45 and MaxExp 120 give 37.5,
            // shown as 37; the Math.Max guard turns a MaxExp of 0 into 1, avoiding a division by
            // zero.
            expProgress.Value = (int)((double)AppHost.hhv().hig().Exp /
                        Math.Max(AppHost.hhv().hig().MaxExp, 1) * 100);
            // The image index is the level plus 3, capped at 80: level 10 picks image 13, and
            // level 79 would give 82, which is clamped to 80.
            var la = AppHost.hhv().hig().Level + 3;
            if (la >= 80)
                la = 80;
            string s = String.Format(StringTable.ut(-712805842),
                System.IO.Directory.GetCurrentDirectory(), la);
            levelImage.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri(s, UriKind.RelativeOrAbsolute));
        }
        protected override void OnMouseMove(MouseEventArgs args) {
            base.OnMouseMove(args);
            var position = args.GetPosition(this);
            // A fixed 500-pixel X position splits the page; the shadow points left (180) when the
            // pointer is left of it and right (0) otherwise.
            var heightCenter = 500;
            if (position.X < heightCenter) {
                shadowEffect.Direction = 180;
            }
            else {
                shadowEffect.Direction = 0;
            }
            var value = Math.Abs(position.X - heightCenter);
            // Depth grows by 0.1 per pixel of distance: X = 200 gives |200 − 500| × 0.1 = 30.
            value *= 0.1;
            shadowEffect.ShadowDepth = value;
        }
        private void LoadChartData() {
            RequestPayload<string> request = new RequestPayload<string>(AppHost.hhv().hid().userId);
            // Sends the user id to a string-table endpoint; a success calls OnChartDataLoaded, and
            // the failure callback is empty, so the charts simply keep their old values.
            dxp(StringTable.ut(-712805770),
                request, new CallBackJson(OnChartDataLoaded), (ci) => { });
        }
        private void OnSideMenuClick(object sender, EventArgs args) {
            LoadChartData();
            UpdateLevelInfo();
        }

        private void OnChartDataLoaded(Newtonsoft.Json.Linq.JObject json) {
            var s = json.ToObject<UserChartModel>();
            // The server's Rate is scaled down by 100 for the gauge, so a rate of 85 becomes 0.85.
            levelGauge.Value = s.ReviewInfo.Rate / 100d;
            reviewSummaryText.Text = String.Format(StringTable.ut(-712789918), s.ReviewInfo.TodayReviewNum, s.ReviewInfo.TotalReviewNum);
            var sum = s.ListLevel.Sum(c => c.LevelNum);
            if (sum == 0)
                sum = 1;
            var c1 = new ChartValues<ObservableValue>();
            var c2 = new ChartValues<ObservableValue>();
            var count = 0;
            foreach (var item in s.ListLevel) {
                c1.Add(new ObservableValue(item.LevelNum));
                count++;
            }
            c2.AddRange(s.ListAvgForget.Select(v => new ObservableValue(v)));
            levelSeries.Values = c1;
            forgetSeries.Values = c2;

            // Axis labels and review values come from the Keys and Values of the same ReviewPoint,
            // so each label matches its point only if both enumerate in the same order.
            labelAxis.Labels = s.ReviewPoint.Keys.ToArray();
            var pvs1 = s.ReviewPoint.Values.Select(p => new ObservableValue(p)).ToArray();
            var c11 = new ChartValues<ObservableValue>();
            c11.AddRange(pvs1);
            reviewSeries.Values = c11;

            // The three ListStatistic series read ReviewOld, ReviewNew and Forget from the same
            // entries, so index i of each series is the same statistic row.
            var pvs2 = s.ListStatistic.Select(p =>new ObservableValue(p.ReviewOld)).ToArray();
            var c22 = new ChartValues<ObservableValue>();
            c22.AddRange(pvs2);
            masterySeries.Values = c22;

            var pvs3 = s.ListStatistic.Select(p => new ObservableValue(p.ReviewNew)).ToArray();
            var c33 = new ChartValues<ObservableValue>();
            c33.AddRange(pvs3);
            retentionSeries.Values = c33;

            var pvs4 = s.ListStatistic.Select(p => new ObservableValue(p.Forget)).ToArray();
            var c44 = new ChartValues<ObservableValue>();
            c44.AddRange(pvs4);
            stabilitySeries.Values = c44;

            // Takes the first ten characters of each Statistictime; a shorter string makes
            // Substring throw, and the rest of the callback is then skipped.
            Labels = s.ListStatistic.Select(p => p.Statistictime.Substring(0, 10)).ToArray();
            DataContext = this;
        }
    }
}

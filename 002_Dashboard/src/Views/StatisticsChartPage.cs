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
    public sealed class StatisticsChartPage : AppPageBase, System.Windows.Markup.IComponentConnector {
        private LiveCharts.SeriesCollection chartSeries;
        public LiveCharts.SeriesCollection Series = new SeriesCollection();

        public List<String> LabelList = new List<string>();

        private String[] labels;
        private Func<int, string> yFormatter;

        internal DailyProgressControl levelGauge;
        internal System.Windows.Controls.TextBlock reviewSummaryText;
        internal System.Windows.Controls.TextBlock levelText;
        internal System.Windows.Controls.TextBlock expText;
        internal System.Windows.Controls.ProgressBar expProgress;
        internal ActionButton sideMenu;
        internal LiveCharts.Wpf.LineSeries levelSeries;
        internal LiveCharts.Wpf.LineSeries forgetSeries;
        internal System.Windows.Controls.Image levelImage;
        internal System.Windows.Media.Effects.DropShadowEffect shadowEffect;
        internal System.Windows.Media.RotateTransform rotateTransform;
        internal LiveCharts.Wpf.LineSeries reviewSeries;
        internal LiveCharts.Wpf.Axis labelAxis;
        internal LiveCharts.Wpf.LineSeries masterySeries;
        internal LiveCharts.Wpf.LineSeries retentionSeries;
        internal LiveCharts.Wpf.LineSeries stabilitySeries;
        private bool contentLoaded;

        public StatisticsChartPage() {
            this.InitializeComponent();
        }
        public LiveCharts.SeriesCollection GetChartSeries() {
            return chartSeries;
        }
        public void SetChartSeries(LiveCharts.SeriesCollection series) {
            chartSeries = series;

        }
        public String[] Labels {
            get { return labels; }
            set { labels = value; }
        }
        public Func<int, string> YFormatter {
            get { return yFormatter; }
            set { yFormatter = value; }
        }

        private void l1lilliIililI(object sender, System.Windows.RoutedEventArgs args) {
            LoadChartData();
            UpdateLevelInfo();
        }

        private void UpdateLevelInfo() {
            levelText.Text = AppHost.hhv().hig().Level.ToString();
            expText.Text = String.Format(StringTable.ut(-712789918), AppHost.hhv().hig().Exp, AppHost.hhv().hig().MaxExp);
            expProgress.Maximum = 100;
            expProgress.Value = (int)((double)AppHost.hhv().hig().Exp /
                        AppHost.hhv().hig().MaxExp * 100);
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
            var heightCenter = 500;
            if (position.X < heightCenter) {
                shadowEffect.Direction = 180;
            }
            else {
                shadowEffect.Direction = 0;
            }
            var value = Math.Abs(position.X - heightCenter);
            value *= 0.1;
            shadowEffect.ShadowDepth = value;
        }
        private void LoadChartData() {
            ApiRequest<string> request = new ApiRequest<string>(AppHost.hhv().hid().userId);
            dxp(StringTable.ut(-712805770),
                request, new CallBackJson(OnChartDataLoaded), (ci) => { });
        }
        private void ii1i1i1IIlll(object sender, EventArgs args) {
            LoadChartData();
            UpdateLevelInfo();
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        public void InitializeComponent() {
            if (this.contentLoaded) {
                return;
            }
            this.contentLoaded = true;
            System.Uri resourceLocater = new System.Uri(StringTable.ut(-712804970), System.UriKind.Relative);
            System.Windows.Application.LoadComponent(this, resourceLocater);
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        internal System.Delegate CreateHandler(System.Type delegateType, string handler) {
            System.Delegate generatedDelegate = System.Delegate.CreateDelegate(delegateType, this, handler);
            return generatedDelegate;
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
            switch (connectionId) {
            case 1:
                this.levelGauge = ((DailyProgressControl)(target));
                return;
            case 2:
                this.reviewSummaryText = ((System.Windows.Controls.TextBlock)(target));
                return;
            case 3:
                this.levelText = ((System.Windows.Controls.TextBlock)(target));
                return;
            case 4:
                this.expText = ((System.Windows.Controls.TextBlock)(target));
                return;
            case 5:
                this.expProgress = ((System.Windows.Controls.ProgressBar)(target));
                return;
            case 6:
                this.sideMenu = ((ActionButton)(target));
                this.sideMenu.Clicked += new System.EventHandler(this.ii1i1i1IIlll);
                return;
            case 7:
                this.levelSeries = ((LiveCharts.Wpf.LineSeries)(target));
                return;
            case 8:
                this.forgetSeries = ((LiveCharts.Wpf.LineSeries)(target));
                return;
            case 9:
                this.levelImage = ((System.Windows.Controls.Image)(target));
                return;
            case 10:
                this.shadowEffect = ((System.Windows.Media.Effects.DropShadowEffect)(target));
                return;
            case 11:
                this.rotateTransform = ((System.Windows.Media.RotateTransform)(target));
                return;
            case 12:
                this.reviewSeries = ((LiveCharts.Wpf.LineSeries)(target));
                return;
            case 13:
                this.labelAxis = ((LiveCharts.Wpf.Axis)(target));
                return;
            case 14:
                this.masterySeries = ((LiveCharts.Wpf.LineSeries)(target));
                return;
            case 15:
                this.retentionSeries = ((LiveCharts.Wpf.LineSeries)(target));
                return;
            case 16:
                this.stabilitySeries = ((LiveCharts.Wpf.LineSeries)(target));
                return;
            }
            this.contentLoaded = true;
        }

        private void OnChartDataLoaded(Newtonsoft.Json.Linq.JObject json) {
            var s = json.ToObject<UserChartModel>();
            levelGauge.l1lilliIililI = s.ReviewInfo.Rate / 100d;
            reviewSummaryText.Text = String.Format(StringTable.ut(-712789918), s.ReviewInfo.TodayReviewNum, s.ReviewInfo.TotalReviewNum);
            var sum = s.ListLevel.Sum(c => c.LevelNum);
            if (sum == 0)
                sum = 1;
            var c1 = new ChartValues<ObservableValue>();
            var c2 = new ChartValues<ObservableValue>();
            var count = 0;
            foreach (var item in s.ListLevel) {
                c1.Add(new ObservableValue(item.LevelNum));
                c2.Add(new ObservableValue(s.ListAvgForget[count]) {
                });
                count++;
            }
            levelSeries.Values = c1;
            forgetSeries.Values = c2;

            labelAxis.Labels = s.ReviewPoint.Keys.ToArray();
            var pvs1 = s.ReviewPoint.Values.Select(p => new ObservableValue(p)).ToArray();
            var c11 = new ChartValues<ObservableValue>();
            c11.AddRange(pvs1);
            reviewSeries.Values = c11;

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

            Labels = s.ListStatistic.Select(p => p.Statistictime.Substring(0, 10)).ToArray();
            DataContext = this;
        }
    }
}

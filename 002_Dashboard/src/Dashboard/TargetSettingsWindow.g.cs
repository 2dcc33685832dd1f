using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using FenvaVio.Plug;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Dashboard {

    public sealed partial class TargetSettingsWindow : BaseWindow, System.Windows.Markup.IComponentConnector {

        internal System.Windows.Controls.TextBlock titleText;

        internal System.Windows.Controls.Label closeLabel;

        internal System.Windows.Controls.DatePicker startDatePicker;

        internal System.Windows.Controls.DatePicker endDatePicker;

        internal System.Windows.Controls.TextBox targetWordTextBox;

        internal System.Windows.Controls.TextBox totalDayTextBox;

        internal System.Windows.Controls.TextBox dayNeedTextBox;

        internal ActionButton confirmButton;

        internal ActionButton dismissButton;

        private bool _contentLoaded;

        public TargetSettingsWindow() {
            InitializeComponent();
        }

        private void l1lilliIililI(object sender, RoutedEventArgs e) {
            startDatePicker.SelectedDate = DateTime.Now.Date;
            endDatePicker.SelectedDate = DateTime.Now.Date.AddDays(30d);
            if (!string.IsNullOrEmpty(AppHost.GetInstance().GetUserData().smallTarget.startDate)) {
                startDatePicker.SelectedDate = DateTime.Parse(AppHost.GetInstance().GetUserData().smallTarget.startDate);
                endDatePicker.SelectedDate = DateTime.Parse(AppHost.GetInstance().GetUserData().smallTarget.endDate);
                targetWordTextBox.Text = AppHost.GetInstance().GetUserData().smallTarget.targetWord.ToString();
                totalDayTextBox.Text = AppHost.GetInstance().GetUserData().smallTarget.totalDay.ToString();
                dayNeedTextBox.Text = AppHost.GetInstance().GetUserData().smallTarget.dayNeedNum.ToString();
            }
        }

        private void ii1i1i1IIlll(object sender, EventArgs e) {
            try {
                AppHost.GetInstance().GetUserData().smallTarget.startDate = startDatePicker.SelectedDate.Value.ToString(Localizer.GetString(-712781425));
                AppHost.GetInstance().GetUserData().smallTarget.endDate = endDatePicker.SelectedDate.Value.ToString(Localizer.GetString(-712781425));
                AppHost.GetInstance().GetUserData().smallTarget.dayNeedNum = int.Parse(dayNeedTextBox.Text.Trim());
                AppHost.GetInstance().GetUserData().smallTarget.targetWord = int.Parse(targetWordTextBox.Text.Trim());
                AppHost.GetInstance().GetUserData().smallTarget.totalDay = int.Parse(totalDayTextBox.Text.Trim());
                RequestPayload<string, string> payload = new RequestPayload<string, string>(AppHost.GetInstance().GetLoginUser().token, JsonConvert.SerializeObject(AppHost.GetInstance().GetUserData()));
                PostJson(Localizer.GetString(-712817885), payload, new CallBackJson(OnSaveSuccess), new CallBackStr(CallbackCache.SharedInstance.OnRequestFailed));
            } catch (Exception) {
                MessageBoxHelper.ShowMessage(Localizer.GetString(-712817845));
            }
        }

        private void I1iIil1Il1II(object sender, EventArgs e) {
            DialogResult = false;
        }

        private void OnCloseLabelMouseUp(object sender, MouseButtonEventArgs e) {
            DialogResult = false;
        }

        private void OnStartDateChanged(object sender, SelectionChangedEventArgs e) {
            DateTime? start = startDatePicker.SelectedDate;
            DateTime? end = endDatePicker.SelectedDate;
            if (start > end) {
                MessageBoxHelper.ShowMessage(Localizer.GetString(-712817814));
                startDatePicker.SelectedDate = endDatePicker.SelectedDate.Value.AddDays(-1d);
            } else {
                RecalculateDayNeed();
            }
        }

        private void OnEndDateChanged(object sender, SelectionChangedEventArgs e) {
            RecalculateDayNeed();
        }

        private void RecalculateDayNeed() {
            try {
                if (targetWordTextBox.Text.Trim() == string.Empty) {
                    return;
                }
                int totalDays = (int)endDatePicker.SelectedDate.Value.Subtract(startDatePicker.SelectedDate.Value).TotalDays;
                double dayNeed = double.Parse(targetWordTextBox.Text.Trim()) / totalDays;
                totalDayTextBox.Text = totalDays.ToString();
                dayNeedTextBox.Text = dayNeed.ToString(Localizer.GetString(-712818039));
            } catch {
            }
        }

        private void OnTargetWordChanged(object sender, TextChangedEventArgs e) {
            RecalculateDayNeed();
        }

        private void OnSaveSuccess(JObject result) {
            DialogResult = true;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        public void InitializeComponent() {
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            System.Uri resourceLocater = new System.Uri(Localizer.GetString(-712818046), System.UriKind.Relative);
            System.Windows.Application.LoadComponent(this, resourceLocater);
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        internal System.Delegate CreateHandlerDelegate(System.Type delegateType, string handler) {
            return System.Delegate.CreateDelegate(delegateType, this, handler);
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
            switch (connectionId)
            {
            case 1:
            this.titleText = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 2:
            this.closeLabel = ((System.Windows.Controls.Label)(target));
            this.closeLabel.MouseUp += new System.Windows.Input.MouseButtonEventHandler(this.OnCloseLabelMouseUp);
            return;
            case 3:
            this.startDatePicker = ((System.Windows.Controls.DatePicker)(target));
            this.startDatePicker.SelectedDateChanged += new System.EventHandler<System.Windows.Controls.SelectionChangedEventArgs>(this.OnStartDateChanged);
            return;
            case 4:
            this.endDatePicker = ((System.Windows.Controls.DatePicker)(target));
            this.endDatePicker.SelectedDateChanged += new System.EventHandler<System.Windows.Controls.SelectionChangedEventArgs>(this.OnEndDateChanged);
            return;
            case 5:
            this.targetWordTextBox = ((System.Windows.Controls.TextBox)(target));
            this.targetWordTextBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnTargetWordChanged);
            return;
            case 6:
            this.totalDayTextBox = ((System.Windows.Controls.TextBox)(target));
            return;
            case 7:
            this.dayNeedTextBox = ((System.Windows.Controls.TextBox)(target));
            return;
            case 8:
            this.confirmButton = ((ActionButton)(target));
            this.confirmButton.Clicked += new System.EventHandler(this.ii1i1i1IIlll);
            return;
            case 9:
            this.dismissButton = ((ActionButton)(target));
            this.dismissButton.Clicked += new System.EventHandler(this.I1iIil1Il1II);
            return;
            }
            this._contentLoaded = true;
        }

        private sealed partial class CallbackCache {
            public static readonly CallbackCache SharedInstance = new CallbackCache();
        }
    }
}

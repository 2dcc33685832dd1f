/*
 * Edits the user's word target, made up of a start date, an end date, a word goal, a day count and
 * a per-day need. On load the form shows the stored target when it has a start date, and otherwise
 * a 30-day span starting today. Changes to either date or to the goal recompute the day count and
 * the per-day need through RecalculateDayNeed. Confirm writes the fields into the shared user data
 * and posts all of it. Only a successful response closes the dialog with true, while dismiss and
 * the close label close it with false at once.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using FenvaVio.Plug;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Dashboard {

    public sealed partial class TargetSettingsWindow : BaseWindow {

        public TargetSettingsWindow() {
            InitializeComponent();
        }

        private void OnLoaded(object sender, RoutedEventArgs e) {
            startDatePicker.SelectedDate = DateTime.Now.Date;
            endDatePicker.SelectedDate = DateTime.Now.Date.AddDays(30d);
            // Only a non-empty stored start date marks a saved target, and the stored end date is
            // then parsed with no check of its own.
            if (!string.IsNullOrEmpty(AppHost.GetInstance().GetUserData().smallTarget.startDate)) {
                startDatePicker.SelectedDate = DateTime.Parse(AppHost.GetInstance().GetUserData().smallTarget.startDate);
                endDatePicker.SelectedDate = DateTime.Parse(AppHost.GetInstance().GetUserData().smallTarget.endDate);
                targetWordTextBox.Text = AppHost.GetInstance().GetUserData().smallTarget.targetWord.ToString();
                totalDayTextBox.Text = AppHost.GetInstance().GetUserData().smallTarget.totalDay.ToString();
                dayNeedTextBox.Text = AppHost.GetInstance().GetUserData().smallTarget.dayNeedNum.ToString();
            }
        }

        private void OnConfirmClick(object sender, EventArgs e) {
            try {
                // The stored object is changed one field at a time before the post, so a parse
                // error partway through, or a failed save, leaves the fields already assigned
                // changed in memory. An unset date picker or a non-numeric box throws, and then
                // only the message below is shown.
                AppHost.GetInstance().GetUserData().smallTarget.startDate = startDatePicker.SelectedDate.Value.ToString(Localizer.GetString(-712781425));
                AppHost.GetInstance().GetUserData().smallTarget.endDate = endDatePicker.SelectedDate.Value.ToString(Localizer.GetString(-712781425));
                AppHost.GetInstance().GetUserData().smallTarget.dayNeedNum = int.Parse(dayNeedTextBox.Text.Trim());
                AppHost.GetInstance().GetUserData().smallTarget.targetWord = int.Parse(targetWordTextBox.Text.Trim());
                AppHost.GetInstance().GetUserData().smallTarget.totalDay = int.Parse(totalDayTextBox.Text.Trim());
                // The whole user data object is serialized and sent with the login token, not just
                // the target.
                RequestPayload<string, string> payload = new RequestPayload<string, string>(AppHost.GetInstance().GetLoginUser().token, JsonConvert.SerializeObject(AppHost.GetInstance().GetUserData()));
                PostJson(Localizer.GetString(-712817885), payload, new CallBackJson(OnSaveSuccess), new CallBackStr(CallbackCache.SharedInstance.OnRequestFailed));
            } catch (Exception) {
                MessageBoxHelper.ShowMessage(Localizer.GetString(-712817845));
            }
        }

        private void OnDismissClick(object sender, EventArgs e) {
            DialogResult = false;
        }

        private void OnCloseLabelMouseUp(object sender, MouseButtonEventArgs e) {
            DialogResult = false;
        }

        private void OnStartDateChanged(object sender, SelectionChangedEventArgs e) {
            DateTime? start = startDatePicker.SelectedDate;
            DateTime? end = endDatePicker.SelectedDate;
            // A null date on either side makes this comparison false, so the code goes on to the
            // recalculation. When start is later than end, start is moved to one day before end.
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
                // The span is counted in whole days, truncated. For example, a 30-day span with a
                // goal of 600 gives 20 per day. A missing date or a non-numeric goal throws before
                // any field is set, and the empty catch leaves both fields as they were.
                int totalDays = (int)endDatePicker.SelectedDate.Value.Subtract(startDatePicker.SelectedDate.Value).TotalDays;
                // A zero or negative span, such as two equal dates, clears both fields and skips
                // the division.
                if (totalDays <= 0) {
                    totalDayTextBox.Text = string.Empty;
                    dayNeedTextBox.Text = string.Empty;
                    return;
                }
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

        private sealed partial class CallbackCache {
            /// <summary>
            /// One static instance supplies the failure callback for every window.
            /// </summary>
            public static readonly CallbackCache SharedInstance = new CallbackCache();

            /// <summary>A failed save: the server's message is shown.</summary>
            public void OnRequestFailed(string message) {
                MessageBoxHelper.ShowMessage(message);
            }
        }
    }
}

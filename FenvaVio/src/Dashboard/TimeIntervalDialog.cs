/*
 * Asks for one show-time interval of a learning plan: its start and end time, as the plan keeps
 * them (TimeInterval.StartTime / EndTime, shown as "start-end").
 */
using System;
using FenvaVio.Plug.Model.Other;

namespace Dashboard
{
    public sealed partial class TimeIntervalDialog : BaseWindow
    {
        public TimeIntervalDialog()
        {
            InitializeComponent();
        }

        public TimeInterval GetTimeInterval()
        {
            return new TimeInterval() { StartTime = startTimeBox.Text.Trim(), EndTime = endTimeBox.Text.Trim() };
        }

        private void OnOkClicked(object sender, EventArgs e)
        {
            DialogResult = true;
        }

        private void OnCancelClicked(object sender, EventArgs e)
        {
            DialogResult = false;
        }
    }
}

/*
 * Creates or edits a learn plan for a word library. OnLoaded fills the library list and, for an
 * existing plan, loads its fields and its time intervals from the JSON in ShowTimes. The add and
 * remove handlers change the grid's intervals. OnOkClick checks the inputs, inserts a new plan or
 * updates the given one, and closes the dialog with a true result. The constructor that takes a
 * plan puts the dialog in edit mode; the parameterless one makes it create a new plan.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using FenvaVio.Plug.Model.Other;
using FenvaVio.Plug.Model.Spirit4;
using Newtonsoft.Json;

namespace Dashboard {

    public sealed partial class LearnPlanDialog : BaseWindow {

        /// <summary>
        /// Null means a new plan is being created; OnOkClick sets it to the plan it inserts, and
        /// IsPlanLibrary relies on it being non-null.
        /// </summary>
        private LearnPlan plan = null;

        /// <summary>
        /// The intervals shown in the grid, saved as JSON into ShowTimes; each handler that changes
        /// them replaces this list with a copy.
        /// </summary>
        private List<TimeInterval> timeIntervals = new List<TimeInterval>();

        public LearnPlanDialog() {
            InitializeComponent();
        }

        public LearnPlanDialog(LearnPlan plan) {
            InitializeComponent();
            this.plan = plan;
        }

        private void OnDeleteMenuClick(object sender, RoutedEventArgs e) {
            if (timeIntervalGrid.SelectedItem == null) {
                return;
            }
            timeIntervals.Remove(timeIntervalGrid.SelectedItem as TimeInterval);
            // A new list instance is given to ItemsSource because the grid does not see changes
            // made inside a plain List, and handing it the same instance again would not refresh
            // it.
            List<TimeInterval> refreshed = timeIntervals.ToList();
            timeIntervals = refreshed;
            timeIntervalGrid.ItemsSource = timeIntervals;
        }

        private void OnOkClick(object sender, EventArgs e) {
            if (libraryComboBox.SelectedItem == null) {
                MessageBoxHelper.ShowMessage(Localizer.GetString(-712816817));
                return;
            }
            if (planNameTextBox.Text.Trim() == string.Empty) {
                MessageBoxHelper.ShowMessage(Localizer.GetString(-712816774));
                planNameTextBox.Focus();
                return;
            }
            int dayGoal = -1;
            // An unparsable text such as "abc" and a parsed value below 1 such as "0" both show
            // the same message; only 1 and above pass.
            if (!int.TryParse(dayGoalTextBox.Text.Trim(), out dayGoal)) {
                MessageBoxHelper.ShowMessage(Localizer.GetString(-712816799));
                dayGoalTextBox.Focus();
                return;
            }
            if (dayGoal < 1) {
                MessageBoxHelper.ShowMessage(Localizer.GetString(-712816799));
                dayGoalTextBox.Focus();
                return;
            }
            // Counts the grid's items, which mirror timeIntervals because every change resets
            // ItemsSource to that list.
            if (timeIntervalGrid.Items.Count == 0) {
                MessageBoxHelper.ShowMessage(Localizer.GetString(-712817022));
                return;
            }
            DbSession db = AppHost.GetInstance().OpenDb();
            // A new plan gets a fresh GUID id, the creation time, and the chosen library's id and
            // name.
            if (plan == null) {
                WordLibrary library = libraryComboBox.SelectedItem as WordLibrary;
                plan = new LearnPlan();
                plan.DayGoalNum = dayGoal;
                plan.IsEnable = enableToggle.Level == 1;
                plan.LearnSeq = learnSeqComboBox.SelectedIndex;
                plan.LibraryId = library.LibraryId;
                plan.LibraryName = library.LibraryName;
                plan.PlanId = Guid.NewGuid().ToString();
                plan.PlanName = planNameTextBox.Text.Trim();
                plan.ShowTimes = JsonConvert.SerializeObject(timeIntervals);
                plan.CreateTime = DateTime.Now;
                plan.SynchVersion = TimeHelper.GetSyncVersion(true);
                db.Insert<LearnPlan>(plan);
            } else {
                // An existing plan keeps its id and library as loaded, since OnLoaded disables the
                // library box; the entity is attached to the session before its fields are set,
                // and then updated.
                db.TrackEntity(plan);
                plan.PlanName = planNameTextBox.Text.Trim();
                plan.DayGoalNum = dayGoal;
                plan.IsEnable = enableToggle.Level == 1;
                plan.LearnSeq = learnSeqComboBox.SelectedIndex;
                plan.ShowTimes = JsonConvert.SerializeObject(timeIntervals);
                plan.SynchVersion = TimeHelper.GetSyncVersion(true);
                db.Update<LearnPlan>(plan);
            }
            // Setting DialogResult closes the dialog, so the caller sees true only after a save.
            DialogResult = true;
        }

        private void OnCancelClick(object sender, EventArgs e) {
            DialogResult = false;
        }

        private void OnLoaded(object sender, RoutedEventArgs e) {
            hostWindow.Message = Localizer.GetString(-712816985);
            DbSession db = AppHost.GetInstance().OpenDb();
            List<WordLibrary> libraries = db.Query<WordLibrary>().OrderBy(library => library.CreateTime).ToList();
            libraryComboBox.DisplayMemberPath = Localizer.GetString(-712816942);
            libraryComboBox.ItemsSource = libraries;
            if (plan == null) {
                // A new plan starts with one default interval built from localized start and end
                // texts.
                timeIntervals.Add(new TimeInterval() { StartTime = Localizer.GetString(-712816900), EndTime = Localizer.GetString(-712816912) });
            } else {
                // ShowTimes holds the JSON that OnOkClick wrote.
                timeIntervals = JsonConvert.DeserializeObject<List<TimeInterval>>(plan.ShowTimes);
                int index = libraries.FindIndex(IsPlanLibrary);
                // If the plan's library is no longer in the list, the index is -1 and nothing is
                // selected, so OnOkClick then refuses to save.
                if (index > -1) {
                    libraryComboBox.SelectedIndex = index;
                }
                libraryComboBox.IsEnabled = false;
                learnSeqComboBox.SelectedIndex = plan.LearnSeq.Value;
                // Selecting the library above fills the name box with the library's name through
                // OnLibrarySelectionChanged; the saved plan name is set after that and is the one
                // that stays shown.
                planNameTextBox.Text = plan.PlanName;
                dayGoalTextBox.Text = plan.DayGoalNum.ToString();
                enableToggle.Level = plan.IsEnable.Value ? 1 : 0;
            }
            timeIntervalGrid.ItemsSource = timeIntervals;
        }

        private void OnEnableToggleMouseDown(object sender, MouseButtonEventArgs e) {
            // Level 1 means enabled, and OnOkClick reads it as such.
            enableToggle.Level = enableToggle.Level == 1 ? 0 : 1;
        }

        private void OnAddTimeMouseDown(object sender, MouseButtonEventArgs e) {
            TimeIntervalDialog dialog = new TimeIntervalDialog();
            if (dialog.ShowDialog() == true) {
                // The interval is added only when the dialog returns true; a cancelled dialog
                // leaves the list unchanged.
                timeIntervals.Add(dialog.GetTimeInterval());
                List<TimeInterval> refreshed = timeIntervals.ToList();
                timeIntervalGrid.ItemsSource = refreshed;
                timeIntervals = refreshed;
            }
        }

        private void OnRemoveTimeMouseDown(object sender, MouseButtonEventArgs e) {
            if (timeIntervalGrid.SelectedItem == null) {
                return;
            }
            timeIntervals.Remove(timeIntervalGrid.SelectedItem as TimeInterval);
            List<TimeInterval> refreshed = timeIntervals.ToList();
            timeIntervals = refreshed;
            timeIntervalGrid.ItemsSource = timeIntervals;
        }

        private void OnLibrarySelectionChanged(object sender, SelectionChangedEventArgs e) {
            if (libraryComboBox.SelectedItem != null) {
                WordLibrary library = libraryComboBox.SelectedItem as WordLibrary;
                planNameTextBox.Text = library.LibraryName;
            }
        }

        /// <summary>
        /// Used only by FindIndex in OnLoaded's edit branch, where plan is set.
        /// </summary>
        private bool IsPlanLibrary(WordLibrary library) {
            return library.LibraryId == plan.LibraryId;
        }
    }
}

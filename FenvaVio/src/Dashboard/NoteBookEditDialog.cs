/*
 * Edits an existing note book, or creates one when the dialog is opened without one, by filling
 * its controls on load and writing them back on OK. Review steps are TimeSwitch children of
 * ReviewTimePanel. OnLoaded builds them from the JSON in ReviewPlan, the add, edit and remove
 * handlers change them, and GetReviewTimes reads them back in panel order for saving. The chosen
 * review cycle is kept in reviewSeq from OnLoaded or OnTypeClick until OnOkClick. OK inserts a new
 * record or updates the tracked existing one, then sets DialogResult to true.
 */
using FenvaVio.Plug;
using FenvaVio.Plug.Model.Other;
using FenvaVio.Plug.Model.Spirit4;
using Newtonsoft.Json;
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;

namespace Dashboard
{
    public sealed partial class NoteBookEditDialog : BaseWindow
    {
        /// <summary>
        /// Opens the dialog for a new note book: NoteBook stays null, so OnLoaded leaves the
        /// controls at their defaults and OnOkClick inserts a record.
        /// </summary>
        public NoteBookEditDialog()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// NoteBook is set before InitializeComponent so that it is already there when OnLoaded
        /// fills the controls from it.
        /// </summary>
        public NoteBookEditDialog(MyNoteBook noteBook)
        {
            this.NoteBook = noteBook;
            this.InitializeComponent();
        }

        public MyNoteBook NoteBook
        {
            get
            {
                return this.noteBook;
            }
            set
            {
                this.noteBook = value;
            }
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // Wires the remove and edit handlers to the switches already declared in the panel;
            // they survive only when no note book was passed, because the branch below clears
            // them.
            foreach (object obj in this.ReviewTimePanel.Children)
            {
                TimeSwitch timeSwitch = (TimeSwitch)obj;
                timeSwitch.AddClick(new OnButtonClick(this.OnReviewTimeRemove));
                timeSwitch.MouseUp += new MouseButtonEventHandler(this.OnReviewTimeMouseUp);
            }
            // With a note book, the declared switches are replaced by one switch per stored step;
            // a null DayLearnTarget shows as 0.
            bool flag = this.NoteBook != null;
            if (flag)
            {
                this.ReviewTimePanel.Children.Clear();
                this.NameInput.SetText(this.NoteBook.NoteName);
                this.DayTarget.Value = this.NoteBook.DayLearnTarget.GetValueOrDefault();
                this.IsReviewBox.IsChecked = this.NoteBook.IsReview;
                this.IsDefaultBox.IsChecked = this.NoteBook.IsDefault;
                // ReviewPlan holds the JSON list that OnOkClick writes from GetReviewTimes, so
                // each entry becomes one switch in the same order.
                List<ReviewTime> list = JsonConvert.DeserializeObject<List<ReviewTime>>(this.NoteBook.ReviewPlan);
                foreach (ReviewTime reviewTime in list)
                {
                    TimeSwitch timeSwitch2 = new TimeSwitch();
                    timeSwitch2.Width = 220.0;
                    timeSwitch2.Height = 40.0;
                    timeSwitch2.Margin = new Thickness(10.0, 5.0, 5.0, 5.0);
                    // The day count is kept in the switch property named Second, which
                    // GetReviewTimes maps back to Day; the caption comes from TimeHelper.ady of
                    // day, hour and minute.
                    timeSwitch2.Caption = TimeHelper.ady(reviewTime.Day, reviewTime.Hour, reviewTime.Minute);
                    timeSwitch2.Second = reviewTime.Day;
                    timeSwitch2.Hour = reviewTime.Hour;
                    timeSwitch2.Minute = reviewTime.Minute;
                    // A null IsTest shows the switch as inactive.
                    timeSwitch2.IsActive = reviewTime.IsTest.GetValueOrDefault();
                    this.ReviewTimePanel.Children.Add(timeSwitch2);
                    timeSwitch2.AddClick(new OnButtonClick(this.OnReviewTimeRemove));
                    timeSwitch2.MouseUp += new MouseButtonEventHandler(this.OnReviewTimeMouseUp);
                }
                // Labels follow the same order as the array in OnTypeClick, so a saved ReviewSeq
                // of 2 selects the third label; a null ReviewSeq becomes 0, and a value outside 0
                // to 3 keeps the first label while reviewSeq still takes the raw value.
                string item = "每日";
                switch (this.NoteBook.ReviewSeq.GetValueOrDefault())
                {
                    case 0:
                        item = "每日";
                        break;
                    case 1:
                        item = "每周";
                        break;
                    case 2:
                        item = "每月";
                        break;
                    case 3:
                        item = "每年";
                        break;
                }
                this.reviewSeq = this.NoteBook.ReviewSeq.GetValueOrDefault();
                this.TypeChoice.SelectSegment(item);
            }
        }

        private void OnReviewTimeMouseUp(object sender, MouseButtonEventArgs e)
        {
            // Opens the time dialog seeded with this switch's day, hour and minute; the switch
            // keeps its old values only when ShowDialog returns false, otherwise its caption and
            // fields take the dialog's values.
            TimeSwitch timeSwitch = sender as TimeSwitch;
            TimeSettingsDialog dialog = new TimeSettingsDialog(timeSwitch.Second, timeSwitch.Hour, timeSwitch.Minute);
            bool? result = dialog.ShowDialog();
            bool flag = !result.GetValueOrDefault() && result != null;
            if (!flag)
            {
                timeSwitch.Caption = TimeHelper.ady(dialog.GetDayValue(), dialog.Hour, dialog.Minute);
                timeSwitch.Second = dialog.GetDayValue();
                timeSwitch.Hour = dialog.Hour;
                timeSwitch.Minute = dialog.Minute;
            }
        }

        private void OnReviewTimeRemove(object sender, string name)
        {
            // The sender is the switch whose remove button was clicked; the name argument is not
            // used.
            this.ReviewTimePanel.Children.Remove(sender as TimeSwitch);
        }

        private void OnAddClick(object sender, EventArgs e)
        {
            // A new step starts the time dialog at 0 days, 0 hours and 30 minutes; unless it
            // returns false, an active switch with the same size and margin as the loaded ones is
            // added and wired like them.
            TimeSettingsDialog dialog = new TimeSettingsDialog(0, 0, 30);
            bool? result = dialog.ShowDialog();
            bool flag = !result.GetValueOrDefault() && result != null;
            if (!flag)
            {
                TimeSwitch timeSwitch = new TimeSwitch();
                timeSwitch.IsActive = true;
                timeSwitch.Width = 220.0;
                timeSwitch.Height = 40.0;
                timeSwitch.Margin = new Thickness(10.0, 5.0, 5.0, 5.0);
                timeSwitch.Caption = TimeHelper.ady(dialog.GetDayValue(), dialog.Hour, dialog.Minute);
                timeSwitch.Second = dialog.GetDayValue();
                timeSwitch.Hour = dialog.Hour;
                timeSwitch.Minute = dialog.Minute;
                this.ReviewTimePanel.Children.Add(timeSwitch);
                timeSwitch.AddClick(new OnButtonClick(this.OnReviewTimeRemove));
                timeSwitch.MouseUp += new MouseButtonEventHandler(this.OnReviewTimeMouseUp);
            }
        }

        /// <summary>
        /// Saves the name, daily target, the review and default flags, the review cycle and the
        /// review steps into the note book, a new one when the dialog was opened without one.
        /// </summary>
        private void OnOkClick(object sender, EventArgs e)
        {
            // A blank or whitespace-only name returns without saving and without closing the
            // dialog.
            if (this.NameInput.GetText().Trim() == string.Empty)
            {
                return;
            }
            DbSession db = AppHost.hhv().hio();
            // A new book gets a fresh GUID string as NoteId and the current local time; an
            // existing one goes to TrackEntity before its fields change, and the same flag later
            // picks Insert or Update.
            bool isNew = this.NoteBook == null;
            if (isNew)
            {
                this.NoteBook = new MyNoteBook();
                this.NoteBook.NoteId = Guid.NewGuid().ToString();
                this.NoteBook.CreateTime = DateTime.Now;
            }
            else
            {
                db.TrackEntity(this.NoteBook);
            }
            List<ReviewTime> reviewTimes = this.GetReviewTimes();
            this.NoteBook.NoteName = this.NameInput.GetText().Trim();
            this.NoteBook.DayLearnTarget = this.DayTarget.Value;
            this.NoteBook.IsReview = this.IsReviewBox.IsChecked;
            this.NoteBook.IsDefault = this.IsDefaultBox.IsChecked;
            this.NoteBook.ReviewSeq = this.reviewSeq;
            this.NoteBook.ReviewPlan = JsonConvert.SerializeObject(reviewTimes);
            // MaxReviewCount is the number of steps, so three switches in the panel give 3.
            this.NoteBook.MaxReviewCount = reviewTimes.Count;
            this.NoteBook.SynchVersion = TimeHelper.ady(true);
            if (isNew)
            {
                db.Insert(this.NoteBook);
            }
            else
            {
                db.Update(this.NoteBook);
            }
            // Setting DialogResult to true closes the dialog and reports success to the caller of
            // ShowDialog.
            base.DialogResult = new bool?(true);
        }

        /// <summary>The review cycle chosen in TypeChoice, in the order of its segments.</summary>
        private void OnTypeClick(object sender, string label)
        {
            // Each label maps to its index, so the third label gives 2, matching the switch in
            // OnLoaded; a label not in the array gives -1.
            this.reviewSeq = Array.IndexOf(new string[] { "每日", "每周", "每月", "每年" }, label);
        }

        private void OnCancelClick(object sender, EventArgs e)
        {
            // Closes the dialog with false and leaves the note book unchanged.
            base.DialogResult = new bool?(false);
        }

        private List<ReviewTime> GetReviewTimes()
        {
            List<ReviewTime> list = new List<ReviewTime>();
            // Every panel child is cast to TimeSwitch and the list keeps panel order, so the order
            // shown is the order saved; an empty panel gives an empty list and a MaxReviewCount of
            // 0.
            foreach (object obj in this.ReviewTimePanel.Children)
            {
                TimeSwitch timeSwitch = (TimeSwitch)obj;
                ReviewTime reviewTime = new ReviewTime();
                reviewTime.Day = timeSwitch.Second;
                reviewTime.Hour = timeSwitch.Hour;
                reviewTime.Minute = timeSwitch.Minute;
                // The active state is saved as IsTest, which OnLoaded reads back into IsActive.
                reviewTime.IsTest = new bool?(timeSwitch.IsActive);
                list.Add(reviewTime);
            }
            return list;
        }

        private void OnIsReviewClick(object sender, RoutedEventArgs e)
        {
        }

        private void OnIsDefaultClick(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Backing field for NoteBook, hidden from debugger variable views; null means OK creates a
        /// new book.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private MyNoteBook noteBook;

        /// <summary>
        /// Review cycle index, 0 to 3 when set from a known label; it starts at 0, so a new book
        /// saved without a click uses the first segment.
        /// </summary>
        private int reviewSeq;
    }
}

/*
 * Shows a word in a floating panel and records it as learned. A caller first hands in the word
 * through ShowWord or SetWordItem and the plan id through SetPlanId. Both are read back when the
 * context menu or the auto-join path builds a LearnPlanResult row. Auto-join runs from
 * AutoJoinOnResize, gated by the autoJoinNote flag that ApplySettings reads and by the screen
 * width captured on load. JoinDefaultNote then picks a notebook, adds the word to its review plan,
 * inserts the result row and passes a completion callback on.
 */
#pragma warning disable 1591,1573,0114,0108,0169
namespace Dashboard {
    using System;
    using System.Diagnostics;
    using System.Windows;
    using System.Windows.Automation;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Markup;
    using System.Windows.Media;
    using System.Linq;
    using Chloe;
    using FenvaVio;
    using FenvaVio.Plug;
    using FenvaVio.Plug.Model;
    using FenvaVio.Plug.Model.Net;
    using FenvaVio.Plug.Model.Other;
    using FenvaVio.Plug.Model.Spirit4;
    
    
    public sealed partial class LearnWordPanel : Dashboard.FloatWindowBase {
        
        /// <summary>
        /// Word shown by the panel; every save path reads Word and WordId from it, so it must be
        /// set before a menu click or an auto-join, or those reads throw.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private FenvaVio.Plug.Model.Spirit4.WordLibraryItem wordItem;
        
        /// <summary>
        /// Plan id copied into each LearnPlanResult row; it stays null if SetPlanId was never
        /// called, and PlanId is then null too.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string planId;

        /// <summary>
        /// Read on dismissal; when it is present and its hmi() check passes, its Tag may name a
        /// note to join.
        /// </summary>
        ReviewInterval reviewInterval = null;
        /// <summary>
        /// Gates AutoJoinOnResize. ApplySettings reloads it from settings, and JoinDefaultNote
        /// clears it when no notebook exists, so a failed join is not retried on every resize until
        /// settings are applied again.
        /// </summary>
        bool autoJoinNote = false;
        /// <summary>
        /// Primary screen width taken on load; until then it is 0, so AutoJoinOnResize only joins
        /// for a left edge at or below 0.
        /// </summary>
        double screenWidth = 0;

        public LearnWordPanel() {
            this.InitializeComponent();
        }

        public void SetWordItem(FenvaVio.Plug.Model.Spirit4.WordLibraryItem item) {
            this.wordItem = item;
        }
    
        public FenvaVio.Plug.Model.Spirit4.WordLibraryItem GetWordItem() {
            return wordItem;
        }
    
        public void SetPlanId(string id) {
            this.planId = id;
        }
    
        public string GetPlanId() {
            return planId;
        }

        /// <summary>
        /// Stores the item before reading it back, so the title and any later save use the same
        /// word.
        /// </summary>
        public void ShowWord(FenvaVio.Plug.Model.Spirit4.WordLibraryItem item) {
            this.SetWordItem(item);
            WordText.Text = this.GetWordItem().Word;
        }

        /// <summary>
        /// Dispatches on the x:Name of the clicked MenuItem; a name that matches no case does
        /// nothing beyond the first call.
        /// </summary>
        private void MenuItem_Click(object sender, System.Windows.RoutedEventArgs e) {
            AppHost.hhv().hii().ResumeRollerSpawning();
            System.Windows.Controls.MenuItem item = sender as System.Windows.Controls.MenuItem;
            string name = item.Name;
            switch( name ){
            case "ReviewMenuItem":
                this.OnPointerMoved(this, this.GetLocation());
                break;
            case "AddMenuItem":
            {
                // Builds a fresh row with a new GUID as key, the current local time, the stored
                // plan id and the word's text and id, inserts it, then passes OnPlanResultSaved on
                // as the callback.
                FenvaVio.Plug.Model.Spirit4.LearnPlanResult result = new FenvaVio.Plug.Model.Spirit4.LearnPlanResult();
                result.CreateTime = new DateTime?(System.DateTime.Now);
                result.PlanId = this.GetPlanId();
                result.ResultId = System.Guid.NewGuid().ToString();
                result.Word = this.GetWordItem().Word;
                result.WordId = this.GetWordItem().WordId;
                result.SynchVersion = new int?(SyncVersion.ady(true));
                Chloe.DbContext db = AppHost.hhv().hio();
                db.Insert<FenvaVio.Plug.Model.Spirit4.LearnPlanResult>(result);
                this.FadeOut(new FenvaVio.Plug.CallBack(this.OnPlanResultSaved));
                break;
            }
            }
        }

        private void WordContextMenu_IsVisibleChanged(object sender, System.Windows.DependencyPropertyChangedEventArgs e) {
            // NewValue arrives boxed, so it is converted to bool; only the menu becoming visible
            // triggers the call, and hiding it does nothing.
            bool visible = System.Convert.ToBoolean(e.NewValue);
            if ((visible == true)) {
                AppHost.hhv().hii().PauseRollerSpawning();
            }
        }
        
        public override void OnPointerMoved(FloatWindowBase window, System.Windows.Point point) {
            
        }
        
        private void AddToNote(NoteInfo note) {
            
        }
        
        private void OnPlanResultSaved() {
            AppHost.hhv().hii().RemoveRollerItemAndRefresh(this);
        }
        
        private void OnNoteJoined() {
            AppHost.hhv().hii().RemoveRollerItemAndRefresh(this);
        }
        
        private void JoinNote(NoteInfo note) {
            
        }

        /// <summary>
        /// Picks the notebook flagged IsDefault, or else the earliest one by CreateTime, adds the
        /// current word to it through UserWordService, then saves a LearnPlanResult row.
        /// </summary>
        public void JoinDefaultNote() {
            DbSession db = AppHost.hhv().hit();
            MyNoteBook noteBook = db.Query<MyNoteBook>().Where(x => x.IsDefault == true).FirstOrDefault();
            if (noteBook == null) {
                noteBook = db.Query<MyNoteBook>().OrderBy(x => x.CreateTime).FirstOrDefault();
            }
            // With no notebook at all, shows a message asking for a default notebook and turns
            // auto-join off so that resizes stop retrying.
            if (noteBook == null) {
                AppHost.hhv().hii().ShowToast("请确保我的笔记存在一个默认笔记本。", (System.Windows.Media.Brush)null);
                this.autoJoinNote = false;
                return;
            }
            UserWordService service = new UserWordService();
            ReviewPlan plan = new ReviewPlan();
            // plan starts empty and is passed in for the service to fill; ReviewTime is read from
            // it afterwards.
            service.FindOrAddUserWord(db, this.GetWordItem().Word, noteBook.NoteId, plan);
            string message = this.GetWordItem().Word + "，加入复习计划";
            // The next review time, formatted as month-day hour:minute, is appended only when the
            // plan holds one.
            if (plan.ReviewTime != null) {
                message += "，下次复习时间:" + plan.ReviewTime.Value.ToString("MM-dd HH:mm");
            }
            AppHost.hhv().hii().ShowToast(message, (System.Windows.Media.Brush)null);
            // Same row shape as the AddToPlan menu path, but completion goes to OnNoteJoined
            // instead.
            LearnPlanResult result = new FenvaVio.Plug.Model.Spirit4.LearnPlanResult();
            result.CreateTime = new DateTime?(System.DateTime.Now);
            result.PlanId = this.GetPlanId();
            result.ResultId = System.Guid.NewGuid().ToString();
            result.Word = this.GetWordItem().Word;
            result.WordId = this.GetWordItem().WordId;
            result.SynchVersion = new int?(SyncVersion.ady(true));
            Chloe.DbContext insertDb = AppHost.hhv().hio();
            insertDb.Insert<FenvaVio.Plug.Model.Spirit4.LearnPlanResult>(result);
            this.FadeOut(new FenvaVio.Plug.CallBack(this.OnNoteJoined));
        }

        /// <summary>
        /// Records the primary screen width that AutoJoinOnResize compares against, then applies
        /// settings, which also loads the autoJoinNote flag.
        /// </summary>
        private void Panel_Loaded(object sender, System.Windows.RoutedEventArgs e) {
            this.SetPathFrozen(true);
            screenWidth = System.Windows.SystemParameters.PrimaryScreenWidth;
            this.ApplySettings();
        }
        
        private void NoteMenuItem_Click(object sender, System.Windows.RoutedEventArgs e) {
            // Marking the routed Click handled keeps it from bubbling on to handlers higher up. A
            // Tag that is not a NoteInfo passes null on to AddToNote.
            e.Handled = true;
            AppHost.hhv().hii().ResumeRollerSpawning();
            System.Windows.Controls.MenuItem item = sender as System.Windows.Controls.MenuItem;
            if ((item.Tag != null)) {
                FenvaVio.Plug.Model.Net.NoteInfo note = (item.Tag as FenvaVio.Plug.Model.Net.NoteInfo);
                this.AddToNote(note);
            }
        }

        private void JoinNoteMenuItem_Click(object sender, System.Windows.RoutedEventArgs e) {
            // Same handling as NoteMenuItem_Click, but the note goes to JoinNote; a Tag that is
            // not a NoteInfo passes null.
            e.Handled = true;
            AppHost.hhv().hii().ResumeRollerSpawning();
            System.Windows.Controls.MenuItem item = sender as System.Windows.Controls.MenuItem;
            if ((item.Tag != null)) {
                FenvaVio.Plug.Model.Net.NoteInfo note = (item.Tag as FenvaVio.Plug.Model.Net.NoteInfo);
                this.JoinNote(note);
            }
        }
        
        protected override void OnSizeChanged(double width, double height) {
        }

        protected override void OnDismissed() {
            AppHost.hhv().hii().SetSidePanelVisible(false);
            // If reviewInterval exists and hmi() is true, dwh(false) is called on it before
            // joining the note in its Tag; a Tag that is not a NoteInfo skips the join.
            if (reviewInterval != null && reviewInterval.hmi()) {
                reviewInterval.dwh(false);
                FenvaVio.Plug.Model.Net.NoteInfo note = (reviewInterval.Tag as FenvaVio.Plug.Model.Net.NoteInfo);
                if ((note != null)) {
                    this.JoinNote(note);
                }
            }
        }

        public override void ApplySettings() {
            // Base settings come first. The same factor on both axes keeps the aspect ratio, and
            // because it is a LayoutTransform, a factor of 1.25 makes the panel take 25% more
            // layout room in each direction, not just draw larger.
            base.ApplySettings();
            RollerScale.ScaleX = AppHost.hhv().hhx().basic.rollerScaleSize;
            RollerScale.ScaleY = AppHost.hhv().hhx().basic.rollerScaleSize;
            autoJoinNote = AppHost.hhv().hhx().basic.autoJoinNote;
        }

        protected override void AutoJoinOnResize(double left, double top) {
            // Joins only when auto-join is on and the left edge lies within the primary screen
            // width: with a width of 1920, left 1800 joins and left 2000 does not.
            if (autoJoinNote == true) {
                if (left <= screenWidth) {
                    JoinDefaultNote();
                }
            }
        }
    }
}

#pragma warning restore 1591,1573,0114,0108,0169

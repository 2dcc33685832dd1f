#pragma warning disable 1591

namespace Views {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using FenvaVio.Plug;
    using FenvaVio.Plug.Model;
    using FenvaVio.Plug.Model.Spirit4;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    
    
    /// <summary>
    /// NoteBook
    /// </summary>
    public sealed class NoteBookPage : AppPageBase, System.Windows.Markup.IComponentConnector {
        
        internal System.Windows.Controls.WrapPanel notePanel;
        internal ActionButton sideMenu;
        private bool contentLoaded;
        private string[] noteValues = new string[] {
                StringTable.ut(-712815841),
                StringTable.ut(-712815859),
                StringTable.ut(-712815869),
                StringTable.ut(-712815823),
                StringTable.ut(-712815833),
                StringTable.ut(-712815787),
                StringTable.ut(-712815797),
                StringTable.ut(-712815841),
                StringTable.ut(-712815797),
                StringTable.ut(-712815841),
                StringTable.ut(-712815751),
                StringTable.ut(-712815761),
                StringTable.ut(-712815971),
                StringTable.ut(-712815981),
                StringTable.ut(-712815999),
                StringTable.ut(-712815823),
                StringTable.ut(-712815833),
                StringTable.ut(-712815787),
                StringTable.ut(-712815841),
                StringTable.ut(-712815859),
                StringTable.ut(-712815869),
                StringTable.ut(-712815797),
                StringTable.ut(-712815841),
                StringTable.ut(-712815797),
                StringTable.ut(-712815841),
                StringTable.ut(-712815859),
                StringTable.ut(-712815869),
                StringTable.ut(-712815823),
                StringTable.ut(-712815833),
                StringTable.ut(-712815787),
                StringTable.ut(-712815797),
                StringTable.ut(-712815841),
                StringTable.ut(-712815797),
                StringTable.ut(-712815841),
                StringTable.ut(-712815751),
                StringTable.ut(-712815761),
                StringTable.ut(-712815971),
                StringTable.ut(-712815981),
                StringTable.ut(-712815999),
                StringTable.ut(-712815823),
                StringTable.ut(-712815833),
                StringTable.ut(-712815787),
                StringTable.ut(-712815841),
                StringTable.ut(-712815859),
                StringTable.ut(-712815869),
                StringTable.ut(-712815797),
                StringTable.ut(-712815841),
                StringTable.ut(-712815797),
                StringTable.ut(-712815841),
                StringTable.ut(-712815859),
                StringTable.ut(-712815869),
                StringTable.ut(-712815823),
                StringTable.ut(-712815833),
                StringTable.ut(-712815787),
                StringTable.ut(-712815797),
                StringTable.ut(-712815841),
                StringTable.ut(-712815797),
                StringTable.ut(-712815841),
                StringTable.ut(-712815751),
                StringTable.ut(-712815761),
                StringTable.ut(-712815971),
                StringTable.ut(-712815981),
                StringTable.ut(-712815999),
                StringTable.ut(-712815823),
                StringTable.ut(-712815833),
                StringTable.ut(-712815787),
                StringTable.ut(-712815841),
                StringTable.ut(-712815859),
                StringTable.ut(-712815869),
                StringTable.ut(-712815797),
                StringTable.ut(-712815841),
                StringTable.ut(-712815797)};

        public NoteBookPage() {
            this.InitializeComponent();
        }
        
        
        private void l1lilliIililI(object sender, EventArgs args) {
            var accepted = true;
            NoteEditDialog dialog = new NoteEditDialog();
            if (dialog.ShowDialog() == accepted) {
                LoadNoteBooks();
            }
        }
        
        private void LoadNoteBooks() {
            DbSession context = AppHost.hhv().hio();
            List<MyNoteBook> noteBooks = context.Query<MyNoteBook>().OrderBy(p => p.CreateTime).ToList();
            notePanel.iil(noteBooks.Count, o => new NoteItemView());
            var count = 0;
            foreach (var item in noteBooks)
            {
                NoteItemView noteItem = notePanel.Children[count] as NoteItemView;
                noteItem.hes = item;
                var countNote = context.Query<UserWord>().Where(p => p.NoteId == item.NoteId).Count();
                noteItem.hes.ShowCount = countNote.ToString();
                count++;
            }
        }
        
        private void OnNoteItemEdit(object sender, EventArgs args) {
            var accepted = true;
            NoteItemView noteItem = sender as NoteItemView;
            NoteEditDialog dialog = new NoteEditDialog(noteItem.hes);
            if (dialog.ShowDialog() == accepted) {
                LoadNoteBooks();
            }
        }
        
        private void OnNoteItemOpen(object sender, EventArgs args) {
            NoteItemView noteItem = sender as NoteItemView;
            System.Windows.Controls.Frame frame = AppHost.hhv().arv(StringTable.ut(-712787472)) as Frame;
            frame.Navigate(new Uri(StringTable.ut(-712815878) + noteItem.hes.NoteId, UriKind.RelativeOrAbsolute));
        }
        
        private void ii1i1i1IIlll(object sender, System.Windows.RoutedEventArgs args) {
            LoadNoteBooks();
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        public void InitializeComponent() {
            if (this.contentLoaded) {
                return;
            }
            this.contentLoaded = true;
            System.Uri resourceLocater = new System.Uri(StringTable.ut(-712816066), System.UriKind.Relative);
            System.Windows.Application.LoadComponent(this, resourceLocater);
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
            switch (connectionId) {
            case 1:
                this.notePanel = ((System.Windows.Controls.WrapPanel)(target));
                return;
            case 2:
                this.sideMenu = ((ActionButton)(target));
                this.sideMenu.Clicked += new System.EventHandler(this.l1lilliIililI);
                return;
            }
            this.contentLoaded = true;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        internal System.Delegate CreateHandler(System.Type delegateType, string handler) {
            System.Delegate generatedDelegate = System.Delegate.CreateDelegate(delegateType, this, handler);
            return generatedDelegate;
        }
    }
}

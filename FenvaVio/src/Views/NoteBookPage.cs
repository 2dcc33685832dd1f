/*
 * Lists the user's notebooks as clickable items, each showing how many words it holds, and opens
 * or edits them. Adding a notebook, a successful edit and the page's Loaded event all rebuild the
 * panel through LoadNoteBooks. A left click on an item navigates the host frame to that notebook's
 * own page, and the item's second menu entry opens the edit dialog for it.
 */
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
    public sealed partial class NoteBookPage : AppPageBase {
        
        /// <summary>
        /// Filled once per page instance from StringTable lookups; several keys recur, so the same
        /// text appears at many positions in the array.
        /// </summary>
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
        
        
        /// <summary>
        /// ShowDialog returns a nullable bool, so comparing with true reloads only on an accepted
        /// dialog; false or null leaves the panel as it is.
        /// </summary>
        private void OnAddNoteBookClick(object sender, EventArgs args) {
            var accepted = true;
            NoteBookEditDialog dialog = new NoteBookEditDialog();
            if (dialog.ShowDialog() == accepted) {
                LoadNoteBooks();
            }
        }
        
        /// <summary>
        /// Rebuilds the notebook list from the database, oldest CreateTime first, reusing the
        /// panel's children by position.
        /// </summary>
        private void LoadNoteBooks() {
            DbSession context = AppHost.hhv().hio();
            List<MyNoteBook> noteBooks = context.Query<MyNoteBook>().OrderBy(p => p.CreateTime).ToList();
            // The panel is asked for as many NoteItemView children as there are notebooks, and
            // each one is set up to subscribe open-on-left-click and edit-on-second-menu-item; the
            // loop below relies on this, since the as-cast gives null for a child of another type
            // and ShowNote would then throw.
            PanelLoader.EnsureChildren<NoteItemView>(notePanel, noteBooks.Count, o => { o.SubscribeLeftClick(OnNoteItemOpen); o.SubscribeSecondMenuItem(OnNoteItemEdit); });
            var count = 0;
            foreach (var item in noteBooks)
            {
                // The index follows the sorted query order, so the third-oldest notebook always
                // lands in child 2.
                NoteItemView noteItem = notePanel.Children[count] as NoteItemView;
                noteItem.ShowNote(item);
                // One extra count query runs per notebook; a notebook holding 12 UserWord rows
                // gets the subtitle "12", and an empty one gets "0".
                var countNote = context.Query<UserWord>().Where(p => p.NoteId == item.NoteId).Count();
                noteItem.SetSubtitle(countNote.ToString());
                count++;
            }
        }
        
        /// <summary>
        /// The sender must be the NoteItemView whose menu was used, so the dialog edits that item's
        /// current NoteBook; only an accepted dialog triggers a reload.
        /// </summary>
        private void OnNoteItemEdit(object sender, EventArgs args) {
            var accepted = true;
            NoteItemView noteItem = sender as NoteItemView;
            NoteBookEditDialog dialog = new NoteBookEditDialog(noteItem.NoteBook);
            if (dialog.ShowDialog() == accepted) {
                LoadNoteBooks();
            }
        }
        
        private void OnNoteItemOpen(object sender, EventArgs args) {
            NoteItemView noteItem = sender as NoteItemView;
            // The frame is fetched from the host by a string-table key; if the lookup gives
            // something that is not a Frame, the cast yields null and the Navigate call below
            // throws.
            System.Windows.Controls.Frame frame = AppHost.hhv().arv(StringTable.ut(-712787472)) as Frame;
            // The target URI is a string-table prefix with the notebook's NoteId appended, so each
            // notebook opens its own page.
            frame.Navigate(new Uri(StringTable.ut(-712815878) + noteItem.NoteBook.NoteId, UriKind.RelativeOrAbsolute));
        }
        
        /// <summary>
        /// WPF raises Loaded again whenever the page re-enters the visual tree, so returning to
        /// this page re-queries the notebooks and word counts.
        /// </summary>
        private void OnLoaded(object sender, System.Windows.RoutedEventArgs args) {
            LoadNoteBooks();
        }
    }
}

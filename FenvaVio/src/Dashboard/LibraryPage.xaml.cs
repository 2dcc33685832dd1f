/*
 * Library page whose ReviewItemControl entries each carry a Key, and clicking an entry loads that
 * Key into contentFrame as a URI and highlights it. On load the page counts the MyResLibrary rows
 * and opens libraryItem when there is at least one, or emptyItem otherwise.
 */
#pragma warning disable 1591

namespace Dashboard {
    using System;
    using System.Diagnostics;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Ink;
    using System.Windows.Input;
    using System.Windows.Markup;
    using System.Windows.Media.Animation;
    
    
    /// <summary>
    /// LibraryPage
    /// </summary>
    public sealed partial class LibraryPage : PageBase {

        private ReviewItemControl selected = null;
        
        public LibraryPage() {
            this.InitializeComponent();
        }
    
        private void Page_Loaded(object sender, System.Windows.RoutedEventArgs e) {
            LoadItems();
        }

        private void LoadItems() {
            // The foreach casts every child of itemPanel to ReviewItemControl.
            foreach (ReviewItemControl m in this.itemPanel.Children) {
                m.MouseDown += new System.Windows.Input.MouseButtonEventHandler(this.OnItemMouseDown);
            }
            // using disposes the session once the count is taken, whichever branch runs.
            using (DbSession context = AppHost.hhv().hio()) {
                var list = ((Chloe.DbContext)context).Query<FenvaVio.Plug.Model.Spirit4.MyResLibrary>();
                var cnt = list.Count();
                if (cnt > 0) {
                    this.OnItemMouseDown(this.libraryItem, null);
                }
                else {
                    this.OnItemMouseDown(this.emptyItem, null);
                }
            }
        }

        private void OnItemMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e) {
            // Any mouse button selects, since the button is never checked; LoadItems calls this
            // with a null e, which is never read.
            ReviewItemControl cur = (sender as ReviewItemControl);
            this.contentFrame.Source = new Uri(cur.Key, UriKind.RelativeOrAbsolute);
            // Clearing the previous highlight first keeps at most one entry highlighted; selected
            // is null only before the first selection.
            if (this.selected != null) {
                this.selected.IsHighlighted = false;
            }
            this.selected = cur;
            this.selected.IsHighlighted = true;
        }
    }
}

#pragma warning restore 1591

/*
 * Shows a user's description of a word, with a fallback. ShowWordExplanation first takes UserDesc
 * from the first WordLibraryItem with that word and a non-null UserDesc. Otherwise it takes
 * Descript from the first matching UserWordDescript in another store. A found text is shown with
 * EmptyPanel hidden; otherwise EmptyPanel is shown. The IsRowCollapsed setter sets CollapsibleRow
 * to a height of 0 or 25.
 */
namespace Views {
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using FenvaVio.Plug;
    using FenvaVio.Plug.Model.Res;
    using FenvaVio.Plug.Model.Spirit4;
    
    
    public sealed partial class WordExplanationPanel : System.Windows.Controls.UserControl {
        
        public WordExplanationPanel() {
            InitializeComponent();
        }
        
        public bool IsRowCollapsed {
            get {
                return false;
            }
            set {
                bool isRowCollapsed = value;
                // True collapses the row to zero height; false restores a fixed height of 25
                // device-independent units.
                if ((isRowCollapsed==true)) {
                    this.CollapsibleRow.Height = new System.Windows.GridLength(0D);
                }
                else {
                    this.CollapsibleRow.Height = new System.Windows.GridLength(25D);
                }
            }
        }
        
        public void ShowWordExplanation(string word) {
            this.ExplanationText.Text = "";
            string wordDesc = string.Empty;
            // The null filter skips rows without a description, but a row whose UserDesc is empty
            // is still returned.
            FenvaVio.Plug.Model.Spirit4.WordLibraryItem curDescWord = AppHost.hhv().hio().Query<WordLibraryItem>().Where(a => a.Word == word && a.UserDesc != null).FirstOrDefault();
            if (curDescWord != null) {
                wordDesc = curDescWord.UserDesc;
            }

            // An empty UserDesc also falls through to the second lookup, as does a missing row.
            if (string.IsNullOrEmpty(wordDesc)) {
                UserWordDescript curDescWord2 = AppHost.hhv().hiu().Query<UserWordDescript>().Where(a => a.Word == word).FirstOrDefault();
                if ((curDescWord2!=null)) {
                    wordDesc = curDescWord2.Descript;
                }
            }

            // RootGrid is made visible in both branches; only EmptyPanel's visibility differs.
            if (!string.IsNullOrEmpty(wordDesc)) {
                this.RootGrid.Visibility = System.Windows.Visibility.Visible;
                this.ExplanationText.Text = wordDesc;
                this.EmptyPanel.Visibility = System.Windows.Visibility.Collapsed;
            }
            else {
                this.RootGrid.Visibility = System.Windows.Visibility.Visible;
                this.ExplanationText.Text = string.Empty;
                this.EmptyPanel.Visibility = System.Windows.Visibility.Visible;
            }
        }
    }
}

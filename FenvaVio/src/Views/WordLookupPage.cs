/*
 * Looks up a word when the page loads and, if a stored WordDescribe matches it exactly, shows that
 * entry's DictInfo in the dictionary view.
 */
#pragma warning disable 1591

namespace Views {
    using System;
    using System.Linq;
    using FenvaVio.Plug;
    using FenvaVio.Plug.Model.Res;
    using System.Windows;
    using System.Windows.Controls;
    
    
    /// <summary>
    /// WordLookupPage
    /// </summary>
    public sealed partial class WordLookupPage : AppPageBase {
        
        
        public WordLookupPage() {
            this.InitializeComponent();
        }
        
        private void OnLoaded(object sender, RoutedEventArgs args) {
            var word = dxp(StringTable.ut(-712791283));
            WordDescribe describe = AppHost.hhv().hiu().Query<WordDescribe>().Where(p => p.Word == word).FirstOrDefault();
            // When no row matches, the view keeps whatever it showed before; if several rows
            // match, only the first one returned is used.
            if (describe != null) {
                dictionaryView.ShowDescription(describe.DictInfo);
            }
        }
    }
}

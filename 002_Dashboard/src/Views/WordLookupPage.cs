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
    public sealed class WordLookupPage : AppPageBase, System.Windows.Markup.IComponentConnector {
        
        internal DictionaryView dictionaryView;
        private bool contentLoaded;
        
        public WordLookupPage() {
            this.InitializeComponent();
        }
        
        private void l1lilliIililI(object sender, RoutedEventArgs args) {
            var word = sender.dxp(StringTable.ut(-712791283)) as string;
            WordDescribe describe = AppHost.hhv().hiu().Query<WordDescribe>().Where(p => p.Word == word).FirstOrDefault();
            if (describe != null) {
                dictionaryView.bhg(describe.DictInfo);
            }
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        public void InitializeComponent() {
            if (this.contentLoaded) {
                return;
            }
            this.contentLoaded = true;
            System.Uri resourceLocater = new System.Uri(StringTable.ut(-712807465), System.UriKind.Relative);
            System.Windows.Application.LoadComponent(this, resourceLocater);
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        internal System.Delegate CreateHandler(System.Type delegateType, string handler) {
            System.Delegate generatedDelegate = System.Delegate.CreateDelegate(delegateType, this, handler);
            return generatedDelegate;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
            switch (connectionId) {
            case 1:
                this.dictionaryView = ((DictionaryView)(target));
                return;
            }
            this.contentLoaded = true;
        }
    }
}

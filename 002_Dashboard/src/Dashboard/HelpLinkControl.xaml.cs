#pragma warning disable 1591

namespace Dashboard {
    using System;
    using System.Diagnostics;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Ink;
    using System.Windows.Input;
    using System.Windows.Markup;
    using System.Windows.Media.Animation;
    
    
    public sealed class HelpLinkControl : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector {
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string fileName;
        
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string linkUrl;

        internal IconShape hostPanel;
        
        internal System.Windows.Controls.TextBlock titleBlock;
        
        internal System.Windows.Controls.TextBlock linkBlock;

        private bool _contentLoaded;

        public HelpLinkControl() {
            this.InitializeComponent();
        }

        public string FileName {
            set {
                this.fileName = value;
            }
            get {
                return this.fileName;
            }
        }

        public string Title {
            get {
                string loName = this.titleBlock.Text;
                return loName;
            }
            set {
                this.titleBlock.Text = value;
            }
        }

        public string LinkUrl {
            get {
                return this.linkUrl;
            }
            set {
                this.linkUrl = value;
            }
        }

        private void OnLinkMouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e) {
            bool isLinkValid = !string.IsNullOrEmpty(this.LinkUrl);
            if (isLinkValid) {
                System.Diagnostics.Process.Start(this.LinkUrl);
            }
        }

        private void OnFileMouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e) {
            string zjm = string.Concat(PathHelper.hjo(Localizer.ut(-712771744)), Localizer.ut(-712775994), this.FileName);
    
            bool loZjm = System.IO.File.Exists(zjm);
            if (loZjm) {
                AppHost.hhv().hhw().aek((zjm), ((FenvaVio.Plug.CallBack)(null)));
            }
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        public void InitializeComponent() {

            if (this._contentLoaded) {
                return;
            }
            this._contentLoaded = true;

            System.Uri resourceLocater = new System.Uri(Localizer.ut(-712771956), System.UriKind.Relative);

            System.Windows.Application.LoadComponent(this, resourceLocater);
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        internal System.Delegate CreateHandler(System.Type delegateType, string handler) {
            System.Delegate loDelegate = System.Delegate.CreateDelegate(delegateType, this, handler);
            return loDelegate;
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
            switch (connectionId)
            {
            case 1:
                this.hostPanel = ((IconShape)(target));
                return;
            case 2:
                this.titleBlock = ((System.Windows.Controls.TextBlock)(target));
                return;
            case 3:
                this.linkBlock = ((System.Windows.Controls.TextBlock)(target));
                this.linkBlock.MouseUp += new System.Windows.Input.MouseButtonEventHandler(this.OnLinkMouseUp);
                return;
            }
            this._contentLoaded = true;
        }
    }
}

#pragma warning restore 1591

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
    
    
    public sealed class DictCardControl : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector {
        
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private FenvaVio.Plug.Model.Other.DictCardView selectView;

        internal ToggleItem enableNameBox;

        internal NoticeBanner firstButton;

        internal NoticeBanner secondButton;

        private bool _contentLoaded;

        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private FenvaVio.Plug.OnButtonClick _buttonLeft = null;
        
        public DictCardControl() {
            this.InitializeComponent();
        }

        public void SetCard(FenvaVio.Plug.Model.Other.DictCardView dictCardView) {
            this.selectView = dictCardView;
        }

        public FenvaVio.Plug.Model.Other.DictCardView GetCard() {
            return this.selectView;
        }

        public new string Name {
            set {
                this.enableNameBox.Label = value;
            }
            get {
                string text = this.enableNameBox.Label;
                return text;
            }
        }

        private void AddButtonClick(FenvaVio.Plug.OnButtonClick value) {
            FenvaVio.Plug.OnButtonClick onButtonClick = this._buttonLeft;
            FenvaVio.Plug.OnButtonClick onButtonClick1;
            do {
                onButtonClick1 = onButtonClick;
                FenvaVio.Plug.OnButtonClick combine = (FenvaVio.Plug.OnButtonClick)System.Delegate.Combine(onButtonClick1, value);
                onButtonClick = System.Threading.Interlocked.CompareExchange<FenvaVio.Plug.OnButtonClick>(ref this._buttonLeft, combine, onButtonClick1);
            }
            while ((object)onButtonClick != (object)onButtonClick1);
        }

        private void RemoveButtonClick(FenvaVio.Plug.OnButtonClick value) {
            FenvaVio.Plug.OnButtonClick onButtonClick = this._buttonLeft;
            FenvaVio.Plug.OnButtonClick onButtonClick1;
            do {
                onButtonClick1 = onButtonClick;
                FenvaVio.Plug.OnButtonClick remove = (FenvaVio.Plug.OnButtonClick)System.Delegate.Remove(onButtonClick1, value);
                onButtonClick = System.Threading.Interlocked.CompareExchange<FenvaVio.Plug.OnButtonClick>(ref this._buttonLeft, remove, onButtonClick1);
            }
            while ((object)onButtonClick != (object)onButtonClick1);
        }

        public void SubscribeButtonClick(FenvaVio.Plug.OnButtonClick onButtonClick) {
            this.AddButtonClick(onButtonClick);
        }

        public void UnsubscribeButtonClick(FenvaVio.Plug.OnButtonClick onButtonClick) {
            this.RemoveButtonClick(onButtonClick);
        }

        public void LoadCard(FenvaVio.Plug.Model.Other.DictCardView view) {
            this.SetCard(view);
            this.Name = this.GetCard().name;
            this.enableNameBox.SetSelected(this.GetCard().enable);
        }

        private void OnEnableChanged(object sender, System.EventArgs e) {
            this.GetCard().enable = this.enableNameBox.IsSelected();
        }

        private void OnFirstButtonClick(object sender, System.Windows.Input.MouseButtonEventArgs e) {
            if ((this._buttonLeft != null)) {
                this._buttonLeft(this, Localizer.ut(-712772156));
            }
        }

        private void OnSecondButtonClick(object sender, System.Windows.Input.MouseButtonEventArgs e) {
            if ((this._buttonLeft != null)) {
                this._buttonLeft(this, Localizer.ut(-712772103));
            }
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        public void InitializeComponent() {
            if (this._contentLoaded) {
                return;
            }
            this._contentLoaded = true;
            System.Uri resourceLocater = new System.Uri(Localizer.ut(-712829841)
                    , System.UriKind.Relative);

            System.Windows.Application.LoadComponent(this, resourceLocater);
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        internal System.Delegate CreateHandler(System.Type delegateType, string handler) {
            System.Delegate _delegate = System.Delegate.CreateDelegate(delegateType, this, handler);
            return _delegate;
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
            switch (connectionId) {
                case 1:
                    this.enableNameBox = ((ToggleItem)(target));
                    return;
                case 2:
                    this.firstButton = ((NoticeBanner)(target));
                    return;
                case 3:
                    this.secondButton = ((NoticeBanner)(target));
                    return;
            }
            this._contentLoaded = true;
        }
    }
}

#pragma warning restore 1591

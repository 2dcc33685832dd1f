/*
 * Shows one DictCardView as a card. LoadCard stores the view, puts its name on the label of
 * enableNameBox and selects the box from the view's enable flag. OnEnableChanged writes the box's
 * state back into that same view object. Both button handlers raise one shared set of
 * OnButtonClick subscribers, and the string argument tells them apart.
 */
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
    
    
    public sealed partial class DictCardControl : System.Windows.Controls.UserControl {
        
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private FenvaVio.Plug.Model.Other.DictCardView selectView;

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

        /// <summary>
        /// Declared with new, so it reaches the box label only through a DictCardControl reference;
        /// through a base-class reference the element's own Name is used.
        /// </summary>
        public new string Name {
            set {
                this.enableNameBox.Label = value;
            }
            get {
                string text = this.enableNameBox.Label;
                return text;
            }
        }

        /// <summary>
        /// Lock-free add: Combine and CompareExchange repeat until no other thread has replaced
        /// _buttonLeft between the read and the swap.
        /// </summary>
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

        /// <summary>
        /// Same loop with Delegate.Remove; an absent handler changes nothing, and removing the last
        /// one leaves null.
        /// </summary>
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
            // Must come first, because the next two lines read the view back through GetCard.
            this.SetCard(view);
            this.Name = this.GetCard().name;
            this.enableNameBox.SetSelected(this.GetCard().enable);
        }

        private void OnEnableChanged(object sender, System.EventArgs e) {
            // Writes straight into the shared view object, so any other holder of the same
            // DictCardView sees the change.
            this.GetCard().enable = this.enableNameBox.IsSelected();
        }

        private void OnFirstButtonClick(object sender, System.Windows.Input.MouseButtonEventArgs e) {
            if ((this._buttonLeft != null)) {
                // The localized string argument is the only thing that lets a subscriber tell this
                // button from the second one.
                this._buttonLeft(this, Localizer.ut(-712772156));
            }
        }

        private void OnSecondButtonClick(object sender, System.Windows.Input.MouseButtonEventArgs e) {
            if ((this._buttonLeft != null)) {
                this._buttonLeft(this, Localizer.ut(-712772103));
            }
        }
    }
}

#pragma warning restore 1591

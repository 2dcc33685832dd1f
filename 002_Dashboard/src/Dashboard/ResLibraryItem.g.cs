using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using FenvaVio.Plug;
using FenvaVio.Plug.Model.Public;

namespace Dashboard {

    public sealed class ResLibraryItem : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector {

        private ResLibrary resLibrary;

        private string itemKey;

        internal System.Windows.Controls.Border frame;

        internal System.Windows.Controls.TextBlock titleText;

        internal System.Windows.Controls.TextBlock remarkText;

        internal System.Windows.Controls.TextBlock versionText;

        internal System.Windows.Controls.TextBlock valueText;

        internal IconShape firstTypeMarker;

        internal IconShape secondTypeMarker;

        internal IconShape thirdTypeMarker;

        internal IconShape fourthTypeMarker;

        private bool _contentLoaded;

        private event OnButtonClick ButtonClicked;

        public ResLibraryItem() {
            InitializeComponent();
        }

        public void SetResLibrary(ResLibrary library) {
            resLibrary = library;
        }

        public ResLibrary GetResLibrary() {
            return resLibrary;
        }

        public void SetItemKey(string key) {
            itemKey = key;
        }

        public string GetItemKey() {
            return itemKey;
        }

        public void SetValueText(string text) {
            valueText.Text = text;
        }

        public string GetValueText() {
            return valueText.Text;
        }

        public void RegisterClickHandler(OnButtonClick handler) {
            ButtonClicked += handler;
        }

        public void UnregisterClickHandler(OnButtonClick handler) {
            ButtonClicked -= handler;
        }

        public void ShowResLibrary(ResLibrary library) {
            SetResLibrary(library);
            titleText.Text = library.ResName;
            remarkText.Text = string.IsNullOrEmpty(library.Remark) ? Localizer.GetString(-712813931) : library.Remark;
            versionText.Text = library.VersionCode;
            firstTypeMarker.Visibility = library.ItemType == Localizer.GetString(-712776344) ? Visibility.Visible : Visibility.Collapsed;
            secondTypeMarker.Visibility = library.ItemType == Localizer.GetString(-712786006) ? Visibility.Visible : Visibility.Collapsed;
            thirdTypeMarker.Visibility = library.ItemType == Localizer.GetString(-712816003) ? Visibility.Visible : Visibility.Collapsed;
            fourthTypeMarker.Visibility = library.ItemType == Localizer.GetString(-712816009) ? Visibility.Visible : Visibility.Collapsed;
        }

        private void OnValueTextMouseDown(object sender, MouseButtonEventArgs e) {
            if (ButtonClicked != null) {
                ButtonClicked(this, Localizer.GetString(-712814980));
            }
            e.Handled = true;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        public void InitializeComponent() {
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            System.Uri resourceLocater = new System.Uri(Localizer.GetString(-712813948), System.UriKind.Relative);
            System.Windows.Application.LoadComponent(this, resourceLocater);
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        internal System.Delegate CreateHandlerDelegate(System.Type delegateType, string handler) {
            return System.Delegate.CreateDelegate(delegateType, this, handler);
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
            switch (connectionId)
            {
            case 1:
            this.frame = ((System.Windows.Controls.Border)(target));
            return;
            case 2:
            this.titleText = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 3:
            this.remarkText = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 4:
            this.versionText = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 5:
            this.valueText = ((System.Windows.Controls.TextBlock)(target));
            this.valueText.MouseDown += new System.Windows.Input.MouseButtonEventHandler(this.OnValueTextMouseDown);
            return;
            case 6:
            this.firstTypeMarker = ((IconShape)(target));
            return;
            case 7:
            this.secondTypeMarker = ((IconShape)(target));
            return;
            case 8:
            this.thirdTypeMarker = ((IconShape)(target));
            return;
            case 9:
            this.fourthTypeMarker = ((IconShape)(target));
            return;
            }
            this._contentLoaded = true;
        }
    }
}

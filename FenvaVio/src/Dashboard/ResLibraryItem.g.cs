using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using FenvaVio.Plug;
using FenvaVio.Plug.Model.Public;

namespace Dashboard {

    public sealed partial class ResLibraryItem : System.Windows.Controls.UserControl {

        private ResLibrary resLibrary;

        private string itemKey;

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
    }
}

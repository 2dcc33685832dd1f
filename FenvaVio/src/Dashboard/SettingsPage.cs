/*
 * Settings page bound to the dictPlayer and basic sections of AppHost.hhv().hhx(). Page_Loaded
 * copies their values into the checkboxes and number selectors, and each control's handler writes
 * its new value straight back. Some changes are also applied at once to the object returned by
 * AppHost.hhv().hij(): its visibility, desktop lock and Topmost flag.
 */
#pragma warning disable 1591

namespace Dashboard {
    
    
    /// <summary>
    /// SettingsPage
    /// </summary>
    public sealed partial class SettingsPage : System.Windows.Controls.Page {

        public SettingsPage() {
            this.InitializeComponent();
        }

        private void Page_Loaded(object sender, System.Windows.RoutedEventArgs e) {
            this.lockDesktopBox.IsChecked = AppHost.hhv().hhx().dictPlayer.lockDesktopComponent;
            this.playDescBox.IsChecked = AppHost.hhv().hhx().dictPlayer.playDesc;
            this.timerChangeBox.IsChecked = AppHost.hhv().hhx().dictPlayer.enableTimerChange;
            this.topmostBox.IsChecked = AppHost.hhv().hhx().dictPlayer.enableTopmost;
            this.playCountSelector.Value = AppHost.hhv().hhx().dictPlayer.playDictCount;
            this.nextWaitSelector.Value = AppHost.hhv().hhx().dictPlayer.playDictNextWaitSecond;
            this.timerWordSelector.Value = AppHost.hhv().hhx().dictPlayer.timerChangeWord;
            this.deskMiniWindowBox.IsChecked = AppHost.hhv().hhx().basic.enableDeskMiniWindow;
            // The handlers are attached only after the initial values are set, so filling the
            // selectors above never reaches the write-back handlers.
            this.playCountSelector.ValueChanged += new FenvaVio.Plug.CallBackInt(this.OnPlayCountChanged);
            this.nextWaitSelector.ValueChanged += new FenvaVio.Plug.CallBackInt(this.OnNextWaitChanged);
            this.timerWordSelector.ValueChanged += new FenvaVio.Plug.CallBackInt(this.OnTimerWordChanged);
            this.timerWordSelector.MinimumValue = -1;
        }

        private void OnTimerWordChanged(int value) {
            AppHost.hhv().hhx().dictPlayer.timerChangeWord = value;
        }

        private void OnNextWaitChanged(int value) {
            AppHost.hhv().hhx().dictPlayer.playDictNextWaitSecond = value;
        }

        private void OnPlayCountChanged(int value) {
            AppHost.hhv().hhx().dictPlayer.playDictCount = value;
        }

        private void OnPlayModeChecked(object sender, System.Windows.RoutedEventArgs e) {
            System.Windows.Controls.RadioButton radio = (sender as System.Windows.Controls.RadioButton);
            // The radio button's Tag holds the mode number. int.Parse throws FormatException on a
            // Tag that is not an integer string, and a null Tag fails on ToString.
            AppHost.hhv().hhx().dictPlayer.playDictMode = int.Parse( radio.Tag.ToString());
        }

        private void OnDeskMiniWindowClick(object sender, System.Windows.RoutedEventArgs e) {
            // IsChecked.Value throws when IsChecked is null, so this and every click handler below
            // rely on two-state boxes.
            AppHost.hhv().hhx().basic.enableDeskMiniWindow = this.deskMiniWindowBox.IsChecked.Value;
            // Applied at once: checked shows the object from hij(), unchecked collapses it.
            AppHost.hhv().hij().Visibility = (this.deskMiniWindowBox.IsChecked.Value ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed);
        }

        private void OnLockDesktopClick(object sender, System.Windows.RoutedEventArgs e) {
            AppHost.hhv().hhx().dictPlayer.lockDesktopComponent = this.lockDesktopBox.IsChecked.Value;
            // Passes the flag just stored, so the lock state and the saved setting stay in step.
            AppHost.hhv().hij().SetDesktopLock(AppHost.hhv().hhx().dictPlayer.lockDesktopComponent);
        }

        private void OnPlayDescClick(object sender, System.Windows.RoutedEventArgs e) {
            AppHost.hhv().hhx().dictPlayer.playDesc = this.playDescBox.IsChecked.Value;
        }

        private void OnTopmostClick(object sender, System.Windows.RoutedEventArgs e) {
            AppHost.hhv().hhx().dictPlayer.enableTopmost = this.topmostBox.IsChecked.Value;
            // Same order as above: store first, then apply the stored value.
            AppHost.hhv().hij().Topmost =  AppHost.hhv().hhx().dictPlayer.enableTopmost;
        }

        private void OnTimerChangeClick(object sender, System.Windows.RoutedEventArgs e) {
            AppHost.hhv().hhx().dictPlayer.enableTimerChange = this.timerChangeBox.IsChecked.Value;
        }
    }
}

#pragma warning restore 1591

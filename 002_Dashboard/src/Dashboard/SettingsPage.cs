#pragma warning disable 1591

namespace Dashboard {
    
    
    /// <summary>
    /// SettingsPage
    /// </summary>
    public sealed class SettingsPage : System.Windows.Controls.Page, System.Windows.Markup.IComponentConnector {

        internal System.Windows.Controls.CheckBox deskMiniWindowBox;

        internal System.Windows.Controls.CheckBox lockDesktopBox;

        internal System.Windows.Controls.CheckBox playDescBox;

        internal System.Windows.Controls.CheckBox topmostBox;

        internal CounterControl playCountSelector;

        internal CounterControl nextWaitSelector;

        internal System.Windows.Controls.CheckBox timerChangeBox;

        internal CounterControl timerWordSelector;

        private bool _contentLoaded;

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
            AppHost.hhv().hhx().dictPlayer.playDictMode = int.Parse( radio.Tag.ToString());
        }

        private void OnDeskMiniWindowClick(object sender, System.Windows.RoutedEventArgs e) {
            AppHost.hhv().hhx().basic.enableDeskMiniWindow = this.deskMiniWindowBox.IsChecked.Value;
            AppHost.hhv().hij().Visibility = (this.deskMiniWindowBox.IsChecked.Value ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed);
        }

        private void OnLockDesktopClick(object sender, System.Windows.RoutedEventArgs e) {
            AppHost.hhv().hhx().dictPlayer.lockDesktopComponent = this.lockDesktopBox.IsChecked.Value;
            AppHost.hhv().hij().evp(AppHost.hhv().hhx().dictPlayer.lockDesktopComponent);
        }

        private void OnPlayDescClick(object sender, System.Windows.RoutedEventArgs e) {
            AppHost.hhv().hhx().dictPlayer.playDesc = this.playDescBox.IsChecked.Value;
        }

        private void OnTopmostClick(object sender, System.Windows.RoutedEventArgs e) {
            AppHost.hhv().hhx().dictPlayer.enableTopmost = this.topmostBox.IsChecked.Value;
            AppHost.hhv().hij().Topmost =  AppHost.hhv().hhx().dictPlayer.enableTopmost;
        }

        private void OnTimerChangeClick(object sender, System.Windows.RoutedEventArgs e) {
            AppHost.hhv().hhx().dictPlayer.enableTimerChange = this.timerChangeBox.IsChecked.Value;
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        public void InitializeComponent() {
            if (this._contentLoaded) {
                return;
            }
            this._contentLoaded = true;
            System.Uri resourceLocater = new System.Uri(Localizer.ut(-712772221), System.UriKind.Relative);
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
            switch (connectionId)
            {
            case 1:
                ((SettingsPage)(target)).Loaded += new System.Windows.RoutedEventHandler(this.Page_Loaded);
                return;
            case 2:
                this.deskMiniWindowBox = ((System.Windows.Controls.CheckBox)(target));
                this.deskMiniWindowBox.Click += new System.Windows.RoutedEventHandler(this.OnDeskMiniWindowClick);
                return;
            case 3:
                this.lockDesktopBox = ((System.Windows.Controls.CheckBox)(target));
                this.lockDesktopBox.Click += new System.Windows.RoutedEventHandler(this.OnLockDesktopClick);
                return;
            case 4:
                this.playDescBox = ((System.Windows.Controls.CheckBox)(target));
                this.playDescBox.Click += new System.Windows.RoutedEventHandler(this.OnPlayDescClick);
                return;
            case 5:
                this.topmostBox = ((System.Windows.Controls.CheckBox)(target));
                this.topmostBox.Click += new System.Windows.RoutedEventHandler(this.OnTopmostClick);
                return;
            case 6:
                this.playCountSelector = ((CounterControl)(target));
                return;
            case 7:
                this.nextWaitSelector = ((CounterControl)(target));
                return;
            case 8:
                this.timerChangeBox = ((System.Windows.Controls.CheckBox)(target));
                this.timerChangeBox.Click += new System.Windows.RoutedEventHandler(this.OnTimerChangeClick);
                return;
            case 9:
                this.timerWordSelector = ((CounterControl)(target));
                return;
            }
            this._contentLoaded = true;
        }
    }
}

#pragma warning restore 1591

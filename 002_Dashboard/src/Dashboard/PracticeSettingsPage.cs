using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace Dashboard
{
    public sealed class PracticeSettingsPage : Page, IComponentConnector
    {
        public PracticeSettingsPage()
        {
            this.InitializeComponent();
        }

        private void OnOpenClick(object sender, RoutedEventArgs e)
        {
            AppHost.hhv().hhx().practiceSelect.isOpen = this.OpenCheckBox.IsChecked.Value;
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            this.OpenCheckBox.IsChecked = new bool?(AppHost.hhv().hhx().practiceSelect.isOpen);
            this.ModeZeroRadio.IsChecked = new bool?(AppHost.hhv().hhx().practiceSelect.selectMode == 0);
            this.ModeOneRadio.IsChecked = new bool?(AppHost.hhv().hhx().practiceSelect.selectMode == 1);
            this.MaxShowBox.Value = AppHost.hhv().hhx().practiceSelect.maxShowCount;
            this.PlaySoundCheck.IsChecked = new bool?(AppHost.hhv().hhx().practiceSelect.playSound);
        }

        private void OnModeZeroClick(object sender, RoutedEventArgs e)
        {
            AppHost.hhv().hhx().practiceSelect.selectMode = 0;
        }

        private void OnModeOneClick(object sender, RoutedEventArgs e)
        {
            AppHost.hhv().hhx().practiceSelect.selectMode = 1;
        }

        private void OnPlaySoundClick(object sender, RoutedEventArgs e)
        {
            AppHost.hhv().hhx().practiceSelect.playSound = this.PlaySoundCheck.IsChecked.Value;
        }

        private void OnMaxShowChanged(int value)
        {
            AppHost.hhv().hhx().practiceSelect.maxShowCount = value;
        }

        [DebuggerNonUserCode]
        [GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        public void InitializeComponent()
        {
            bool flag = this._contentLoaded;
            if (!flag)
            {
                this._contentLoaded = true;
                Uri resourceLocator = new Uri("/FenvaVio;component/贵妃霸/l1i11i11lII.g/l1i11i11lII.xaml", UriKind.Relative);
                Application.LoadComponent(this, resourceLocator);
            }
        }

        [DebuggerNonUserCode]
        [GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        internal Delegate CreateHandler(Type delegateType, string handler)
        {
            return Delegate.CreateDelegate(delegateType, this, handler);
        }

        [DebuggerNonUserCode]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        void IComponentConnector.Connect(int connectionId, object target)
        {
            switch (connectionId)
            {
                case 1:
                    ((PracticeSettingsPage)target).Loaded += new RoutedEventHandler(this.OnLoaded);
                    break;
                case 2:
                    this.OpenCheckBox = (CheckBox)target;
                    this.OpenCheckBox.Click += new RoutedEventHandler(this.OnOpenClick);
                    break;
                case 3:
                    this.ModeZeroRadio = (RadioButton)target;
                    this.ModeZeroRadio.Click += new RoutedEventHandler(this.OnModeZeroClick);
                    break;
                case 4:
                    this.ModeOneRadio = (RadioButton)target;
                    this.ModeOneRadio.Click += new RoutedEventHandler(this.OnModeOneClick);
                    break;
                case 5:
                    this.MaxShowBox = (CounterControl)target;
                    break;
                case 6:
                    this.PlaySoundCheck = (CheckBox)target;
                    this.PlaySoundCheck.Click += new RoutedEventHandler(this.OnPlaySoundClick);
                    break;
                default:
                    this._contentLoaded = true;
                    break;
            }
        }

        internal CheckBox OpenCheckBox;

        internal RadioButton ModeZeroRadio;

        internal RadioButton ModeOneRadio;

        internal CounterControl MaxShowBox;

        internal CheckBox PlaySoundCheck;

        private bool _contentLoaded;
    }
}

/*
 * Shows and edits the practice settings in the practiceSelect object reached through
 * AppHost.hhv().hhx(). OnLoaded copies its open flag, select mode, maximum show count and sound
 * flag into the controls. Each control handler then writes its own value straight back, with no
 * separate save step.
 */
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace Dashboard
{
    public sealed partial class PracticeSettingsPage : Page
    {
        public PracticeSettingsPage()
        {
            this.InitializeComponent();
        }

        private void OnOpenClick(object sender, RoutedEventArgs e)
        {
            // The checkbox state is stored the moment it is clicked.
            AppHost.hhv().hhx().practiceSelect.isOpen = this.OpenCheckBox.IsChecked.Value;
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            this.OpenCheckBox.IsChecked = new bool?(AppHost.hhv().hhx().practiceSelect.isOpen);
            // Only modes 0 and 1 have radios, so any other selectMode leaves both unchecked.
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
            // Receives the box's new value and stores it unchanged.
            AppHost.hhv().hhx().practiceSelect.maxShowCount = value;
        }
    }
}

/*
 * Lets the user choose text-to-speech voices, set the speaking rate and test speech with typed
 * text. OnLoaded fetches the shared Pronouncer. If speech is unavailable it only shows a message.
 * Otherwise it fills both voice boxes with the same list and restores the voices saved in the
 * config. Changes to voice or speed are written straight into the shared config's tts section, and
 * speed is also applied to the pronouncer. Speak uses the Chinese voice for Chinese text and the
 * other voice for everything else.
 */
using System;
using System.Collections.Generic;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace Dashboard
{
	public sealed partial class TtsSettingsPanel : PageBase
	{
		/// <summary>
		/// Stays null until OnLoaded runs, so OnSpeedChanged ignores slider changes that arrive
		/// before the panel has loaded.
		/// </summary>
		private Pronouncer pronouncer = null;

		public TtsSettingsPanel()
		{
			InitializeComponent();
		}

		private void OnLoaded(object sender, RoutedEventArgs e)
		{
			pronouncer = Pronouncer.GetInstance();
			// When speech is unavailable, both voice boxes stay empty and only the message is
			// shown.
			bool unavailable = !pronouncer.IsAvailable();
			if (unavailable)
			{
				MessageBoxHelper.ShowMessage(ResourceStrings.Get(-712771171));
			}
			else
			{
				LoadVoices();
			}
		}

		private void LoadVoices()
		{
			// Both boxes are cleared first so that reloading does not duplicate entries.
			LibraryComboBox.Items.Clear();
			ChineseLibraryComboBox.Items.Clear();
			List<string> list = pronouncer.GetVoices();
			foreach (string item in list)
			{
				LibraryComboBox.Items.Add(item);
				ChineseLibraryComboBox.Items.Add(item);
			}
			// A saved voice is restored only if it is still in the current list. Otherwise the
			// first voice is selected; for example, a saved name missing from a two-voice list
			// gives index 0.
			bool hasLibrary = !string.IsNullOrEmpty(AppHost.GetInstance().GetConfig().tts.libraryName) && list.Contains(AppHost.GetInstance().GetConfig().tts.libraryName);
			if (hasLibrary)
			{
				LibraryComboBox.SelectedItem = AppHost.GetInstance().GetConfig().tts.libraryName;
			}
			else
			{
				bool flag = LibraryComboBox.Items.Count > 0;
				if (flag)
				{
					LibraryComboBox.SelectedIndex = 0;
				}
			}
			// The Chinese box has no fallback. If its saved name is missing it stays unselected,
			// and OnSpeakClick then reports that instead of speaking.
			bool flag2 = !string.IsNullOrEmpty(AppHost.GetInstance().GetConfig().tts.libraryChineseName) && list.Contains(AppHost.GetInstance().GetConfig().tts.libraryChineseName);
			if (flag2)
			{
				ChineseLibraryComboBox.SelectedItem = AppHost.GetInstance().GetConfig().tts.libraryChineseName;
			}
		}

		private void OnSpeedChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
		{
			bool notReady = pronouncer == null;
			if (!notReady)
			{
				// The slider value is cut to an int, so 2.7 becomes 2 both in the pronouncer and
				// in the saved config.
				pronouncer.SetRate((int)e.NewValue);
				AppHost.GetInstance().GetConfig().tts.ttsSpeed = (int)e.NewValue;
			}
		}

		private void OnSpeakClick(object sender, EventArgs e)
		{
			// Chinese text passes the voice name to Speak directly. Other text first selects the
			// voice on the pronouncer and then speaks.
			bool isChinese = TextChecker.IsChinese(TextToSpeakBox.Text);
			if (isChinese)
			{
				bool flag = ChineseLibraryComboBox.SelectedItem == null;
				if (flag)
				{
					MessageBoxHelper.ShowMessage(ResourceStrings.Get(-712771108));
				}
				else
				{
					string text = ChineseLibraryComboBox.SelectedItem.ToString();
					pronouncer.Speak(TextToSpeakBox.Text, text);
				}
			}
			else
			{
				bool flag2 = LibraryComboBox.SelectedItem == null;
				if (flag2)
				{
					MessageBoxHelper.ShowMessage(ResourceStrings.Get(-712771129));
				}
				else
				{
					string voice = LibraryComboBox.SelectedItem.ToString();
					pronouncer.SelectVoice(voice);
					pronouncer.Speak(TextToSpeakBox.Text);
				}
			}
		}

		private void OnLibraryChanged(object sender, SelectionChangedEventArgs e)
		{
			// Items.Clear in LoadVoices raises this event while the list is empty; this check
			// skips saving in that case.
			bool empty = LibraryComboBox.Items.Count == 0;
			if (!empty)
			{
				AppHost.GetInstance().GetConfig().tts.libraryName = LibraryComboBox.SelectedItem.ToString();
			}
		}

		private void OnHelpLinkClick(object sender, MouseButtonEventArgs e)
		{
			// Starts whatever the help link's Tag holds through the shell.
			Process.Start(HelpLink.Tag.ToString());
		}

		private void OnChineseLibraryChanged(object sender, SelectionChangedEventArgs e)
		{
			// Same empty-list check as OnLibraryChanged, for the clearing done in LoadVoices.
			bool empty = ChineseLibraryComboBox.Items.Count == 0;
			if (!empty)
			{
				AppHost.GetInstance().GetConfig().tts.libraryChineseName = ChineseLibraryComboBox.SelectedItem.ToString();
			}
		}
	}
}

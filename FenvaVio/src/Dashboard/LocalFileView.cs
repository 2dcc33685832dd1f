/*
 * Points at a file named by the caller, inside the current working directory. The open button is
 * visible only while that file exists. Editing shows a modal editor and then recomputes the path
 * and visibility. Opening passes the path to the application host.
 */
#pragma warning disable 1591
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Dashboard
{
	public sealed partial class LocalFileView : UserControl
	{
		private string fileName = string.Empty;

		private string filePath = string.Empty;

		public LocalFileView()
		{
			InitializeComponent();
		}

		private void OnLoaded(object A_0, RoutedEventArgs A_1)
		{
		}

		public void SetFileName(string A_0)
		{
			fileName = A_0;
			// The path is built from the working directory at call time, so calling again after
			// that directory changes gives a different path.
			filePath = Directory.GetCurrentDirectory() + Localizer.ut(-712826802) + fileName + Localizer.ut(-712774335);
			openButton.Visibility = (File.Exists(filePath) ? Visibility.Visible : Visibility.Collapsed);
		}

		private void OnEditClick(object A_0, MouseButtonEventArgs A_1)
		{
			AppHost.hhv().hii().PauseRollerSpawning();
			FileEditorDialog val = new FileEditorDialog(fileName);
			val.ShowDialog();
			// Runs only after the modal editor closes, so a file created there makes the open
			// button appear.
			SetFileName(fileName);
		}

		private void OnOpenClick(object A_0, EventArgs A_1)
		{
			// Checked again because the file may have been removed since SetFileName ran.
			bool flag = File.Exists(filePath);
			if (flag)
			{
				AppHost.hhv().hhw().Play(filePath, null);
			}
		}
	}
}

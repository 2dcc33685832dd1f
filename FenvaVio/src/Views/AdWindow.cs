/*
 * Shows a single ad from an AdInfo in a window placed at the bottom right of the primary screen.
 * Clicking the ad opens its link in the browser, and closing the window appends the ad's name to a
 * file in the working directory.
 */
using FenvaVio.Plug.Model.Other;
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Views
{
	public sealed partial class AdWindow : BaseWindow
	{
		/// <summary>
		/// Set by the second constructor. With the parameterless one it stays null, so the click
		/// handlers below must cope with that.
		/// </summary>
		private AdInfo _ad;

		public AdWindow()
		{
			_ad = null;
			InitializeComponent();
		}

		public AdWindow(AdInfo ad)
		{
			_ad = null;
			_ad = ad;
			InitializeComponent();
		}

		/// <summary>
		/// A null _ad or a failed write lands in the empty catch, so the window still closes.
		/// </summary>
		private void CloseButton_MouseDown(object sender, MouseButtonEventArgs args)
		{
			string path = Directory.GetCurrentDirectory() + StringTable.Get(-712787837);
			try
			{
				File.AppendAllText(path, _ad.adName + StringTable.Get(-712782818), Encoding.UTF8);
			}
			catch
			{
			}
			Close();
			args.Handled = true;
		}

		private void Window_Loaded(object sender, RoutedEventArgs args)
		{
			// Example: on a 1920-wide screen a 300-wide window gets Left 1620. Top stays 50 units
			// above the bottom edge.
			base.Left = System.Windows.SystemParameters.PrimaryScreenWidth - base.Width;
			base.Top = System.Windows.SystemParameters.PrimaryScreenHeight - base.Height - 50.0;
			try
			{
				AvatarLoader.LoadImage(this, _ad.imageUrl, AdBorder, string.Empty);
			}
			catch
			{
			}
		}

		private void AdBorder_MouseDown(object sender, MouseButtonEventArgs args)
		{
			args.Handled = true;
			Uri uri;
			// Opens the link only if it parses as an absolute http or https URI. Anything else is
			// ignored.
			if (_ad != null && Uri.TryCreate(_ad.link, UriKind.Absolute, out uri) && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps))
			{
				System.Diagnostics.Process.Start(uri.AbsoluteUri);
			}
		}
	}
}

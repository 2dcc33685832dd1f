/*
 * Lets the user choose an image from a local file, a web address or the clipboard. Each source
 * saves the image into the user cache folder under a fresh GUID name ending in .png. ImagePath
 * holds the chosen file and is what the caller reads after the dialog returns true. A path given
 * to the constructor is previewed when the window loads.
 */
using System;
using System.CodeDom.Compiler;
using System.IO;
using System.Net;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Forms;
using System.Windows.Input;

namespace Dashboard
{
	public sealed partial class ImageResourceDialog : BaseWindow
	{
		/// <summary>
		/// Set in Window_Loaded with a trailing backslash, so a file name can be appended directly.
		/// Until then it is empty.
		/// </summary>
		private string strPicCacheFolder = string.Empty;

		public string ImagePath = string.Empty;

		/// <summary>The word editor sets it false before showing the gallery; the code shows no other value and nothing here reads it.</summary>
		public bool dbb;

		public ImageResourceDialog()
		{
			InitializeComponent();
		}
		
		/// <summary>
		/// Opens with an existing image, previewed in Window_Loaded. With no new pick it is
		/// returned unchanged on OK.
		/// </summary>
		public ImageResourceDialog(string P_IconPath)
		{
			ImagePath = P_IconPath;
			InitializeComponent();
		}

		private void Label_MouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
		{
			DialogResult = false;
		}

		/// <summary>
		/// OK requires some path, either passed in or produced by a pick. Closing by the cross
		/// label or Remove returns false, and any file already written to the cache stays there.
		/// </summary>
		private void bt_OK_Click(object sender, EventArgs e)
		{
			if(string.IsNullOrEmpty(ImagePath))
			{
				MessageBoxHelper.ShowMessage("请先选择或拷贝一张图片..");
				return;
			}
			DialogResult = true;
		}

		private void bt_Remove_Click(object sender, EventArgs e)
		{
			DialogResult = false;
		}

		private void Window_Loaded(object sender, RoutedEventArgs e)
		{
			strPicCacheFolder = PathHelper.hjo("wp_mydict\\usercachefile") + "\\";
			if (!string.IsNullOrEmpty(ImagePath))
			{
				try
				{
					// A broken or missing image only shows a message and keeps ImagePath as given.
					PreviewImage.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri(ImagePath, UriKind.RelativeOrAbsolute));
				}
				catch
				{
					MessageBoxHelper.ShowMessage("加载错误,该图片可能失效了");
				}
			}
		}

		private void bt_LocalFile_Click(object sender, EventArgs e)
		{
			System.Windows.Forms.OpenFileDialog frmFd = new System.Windows.Forms.OpenFileDialog();
			if(frmFd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				PathTextBox.Text = frmFd.FileName;
				PlaceholderBorder.Visibility = Visibility.Collapsed;
				// The copy is always named .png whatever the source format. It sits outside the
				// try, so only preview errors are caught.
				string strNewFileName = System.Guid.NewGuid().ToString() + ".png";
				ImagePath = strPicCacheFolder + strNewFileName;
				File.Copy(frmFd.FileName, ImagePath);
				try
				{
					PreviewImage.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri(ImagePath, UriKind.RelativeOrAbsolute));
				}
				catch
				{
					MessageBoxHelper.ShowMessage("加载错误,该图片可能失效了");
				}
			}
		}

		private void bt_DownLoad_Click(object sender, EventArgs e)
		{
			if(PathTextBox.Text.Trim() == string.Empty)
			{
				MessageBoxHelper.ShowMessage("请先设置网络路径");
				return;
			}

			// ImagePath takes the new file name only once the download has succeeded.
			string guid = System.Guid.NewGuid().ToString();
			string strGuidPath = guid + ".png";
			string downloadPath = strPicCacheFolder + strGuidPath;

			WebClient wClient = new WebClient();
			try
			{
				wClient.DownloadFile(PathTextBox.Text.Trim(), downloadPath);
				ImagePath = downloadPath;
				PreviewImage.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri(ImagePath, UriKind.RelativeOrAbsolute));
			}
			catch
			{
				MessageBoxHelper.ShowMessage("加载错误,该图片可能失效了");
			}
		}

		private void bt_ScrennShoot_Click(object sender, EventArgs e)
		{
			// GetImage returns null when the clipboard holds no image, which stops here before
			// anything is written.
			System.Windows.Media.Imaging.BitmapSource img = System.Windows.Clipboard.GetImage();
			if(img == null)
			{
				MessageBoxHelper.ShowMessage("未从剪贴板敬贴到图片");
				return;
			}

			try
			{
				string strNewFileName = System.Guid.NewGuid().ToString() + ".png";
				ImagePath = strPicCacheFolder + strNewFileName;
				ListChunker.awf(img, ImagePath);
				PreviewImage.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri(ImagePath, UriKind.RelativeOrAbsolute));
			}
			catch
			{
				MessageBoxHelper.ShowMessage("加载错误,该图片可能失效了");
			}
		}
	}
}

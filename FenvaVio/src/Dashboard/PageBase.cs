/*
 * Gives dictionary pages shared helpers for navigation, server calls and reading values out of the
 * current page URI. The navigation helpers act on the page's own NavigationService, so they work
 * only once the page is hosted in a frame or navigation window. Server calls either run
 * synchronously through SendRequest or are handed to small worker objects. Each worker has the
 * URL, body and callbacks copied into its fields, and its Run method executes on a new background
 * thread.
 */
using System;
using System.Diagnostics;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Controls;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using FenvaVio.Plug;

namespace Dashboard
{
	public partial class PageBase : Page
	{
		public PageBase()
		{
		}

		/// <summary>
		/// Returns an empty string when the page has no current source. Otherwise it applies a
		/// pattern built around name to the source URI, and when the match has four groups (group 0
		/// plus three captures) it passes the text of group 2 through Uri.UnescapeDataString; any other
		/// result gives an empty string.
		/// </summary>
		protected string ReadNavigationParam(string name)
		{
			bool flag = base.NavigationService.CurrentSource == null;
			string text;
			if (flag)
			{
				text = string.Empty;
			}
			else
			{
				Regex regex = new Regex(Localizer.ut(-712777473) + name + Localizer.ut(-712777492));
				Match match = regex.Match(base.NavigationService.CurrentSource.OriginalString);
				bool flag2 = match != null && match.Groups.Count == 4;
				if (flag2)
				{
					text = Uri.UnescapeDataString(match.Groups[2].Value);
				}
				else
				{
					text = string.Empty;
				}
			}
			return text;
		}

		public void NavigateTo(string path)
		{
			base.NavigationService.Navigate(new Uri(path, UriKind.Relative));
		}

		protected void GoBackIfPossible()
		{
			bool flag = base.NavigationService == null;
			if (!flag)
			{
				base.NavigationService.GoBack();
			}
		}

		public void StartBackgroundCall(string url, string body, CallBackStr callback)
		{
			PageBase.CallStrWorker callStrWorker = new PageBase.CallStrWorker();
			callStrWorker.Url = url;
			callStrWorker.Body = body;
			callStrWorker.Callback = callback;
			callStrWorker.Owner = this;
			// IsBackground is set so a pending call never keeps the process alive after the last
			// foreground thread exits.
			Thread thread = new Thread(new ThreadStart(callStrWorker.Run));
			thread.IsBackground = true;
			thread.Start();
		}

		public void StartBackgroundJsonCall(string url, object payload, CallBackJson jsonCallback, CallBackStr textCallback)
		{
			PageBase.JsonCallWorker jsonCallWorker = new PageBase.JsonCallWorker();
			jsonCallWorker.Owner = this;
			jsonCallWorker.Url = url;
			jsonCallWorker.Payload = payload;
			jsonCallWorker.TextCallback = textCallback;
			jsonCallWorker.JsonCallback = jsonCallback;
			Thread thread = new Thread(new ThreadStart(jsonCallWorker.Run));
			thread.IsBackground = true;
			thread.Start();
		}

		/// <summary>
		/// Returns either a string or a JObject, so callers must check the type (ApiClient.Post).
		/// </summary>
		protected object SendRequest(string name, object value)
		{
			return ApiClient.Post(name, value);
		}

		/// <summary>Handled in WordListPage's xaml; nothing raises it.</summary>
		public event EventHandler MyEvent;

		/// <summary>Opens url through the shell with its default handler.</summary>
		protected void OpenUrl(string url)
		{
			Process.Start(url);
		}

		// The same members under the names the subclasses call (dxp is one hashed name for several).
		protected string getInputEx(string name) { return ReadNavigationParam(name); }

		protected string Request(string name) { return ReadNavigationParam(name); }

		protected string dxp(string name) { return ReadNavigationParam(name); }

		protected void GoBack() { GoBackIfPossible(); }

		protected void BackBase() { GoBackIfPossible(); }

		protected void dxp() { GoBackIfPossible(); }

		protected object dxp(string name, object value) { return SendRequest(name, value); }

		public void dxp(string url, object payload, CallBackJson jsonCallback, CallBackStr textCallback) { StartBackgroundJsonCall(url, payload, jsonCallback, textCallback); }

		public void PostApi(string url, object payload, CallBackJson jsonCallback, CallBackStr textCallback) { StartBackgroundJsonCall(url, payload, jsonCallback, textCallback); }

		public void Request(string url, object payload, CallBackJson jsonCallback, CallBackStr textCallback) { StartBackgroundJsonCall(url, payload, jsonCallback, textCallback); }

		public void CallService(string url, object payload, CallBackJson jsonCallback, CallBackStr textCallback) { StartBackgroundJsonCall(url, payload, jsonCallback, textCallback); }

		private sealed partial class CallStrWorker
		{
			public string Url;

			public string Body;

			public CallBackStr Callback;

			public PageBase Owner;

			public void Run()
			{
				string text = HttpHelper.Post(Url, Body);
				Owner.Dispatcher.BeginInvoke(new Action(() => Callback(text)));
			}
		}

		private sealed partial class JsonCallWorker
		{
			public PageBase Owner;

			public string Url;

			public object Payload;

			public CallBackStr TextCallback;

			public CallBackJson JsonCallback;

			public void Run()
			{
				ApiClient.Deliver(Owner, Owner.SendRequest(Url, Payload), JsonCallback, TextCallback);
			}
		}
	}
}

namespace Views
{
	/// <summary>Dashboard.PageBase, under the name the Views xaml roots use (clr-namespace:Views).</summary>
	public class AppPageBase : Dashboard.PageBase
	{
	}
}

/// <summary>Dashboard.PageBase, under the name BookListPage's global xaml root uses.</summary>
public class ContentPageBase : Dashboard.PageBase
{
	/// <summary>
	/// Exports the word book named by json ({"BookId": id}): its entries (name, learned, learn time)
	/// go to an .xlsx file that the user picks, one row each under a header row.
	/// </summary>
	protected void hmj(string json)
	{
		string bookId = (string)Newtonsoft.Json.Linq.JObject.Parse(json)["BookId"];
		System.Windows.Forms.SaveFileDialog dialog = new System.Windows.Forms.SaveFileDialog();
		dialog.Filter = "Excel|*.xlsx";
		if (dialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
		{
			return;
		}
		NPOI.XSSF.UserModel.XSSFWorkbook workbook = new NPOI.XSSF.UserModel.XSSFWorkbook();
		NPOI.SS.UserModel.ISheet sheet = workbook.CreateSheet();
		NPOI.SS.UserModel.IRow header = sheet.CreateRow(0);
		header.CreateCell(0).SetCellValue("单词");
		header.CreateCell(1).SetCellValue("已学");
		header.CreateCell(2).SetCellValue("学习时间");
		int index = 1;
		using (DbSession db = AppHost.GetInstance().GetUserDb())
		{
			foreach (FenvaVio.Plug.Model.Net.UserBookDict entry in db.Query<FenvaVio.Plug.Model.Net.UserBookDict>().Where(d => d.BookId == bookId).ToList())
			{
				NPOI.SS.UserModel.IRow row = sheet.CreateRow(index++);
				row.CreateCell(0).SetCellValue(entry.DictName);
				row.CreateCell(1).SetCellValue(entry.IsLearnedStr);
				row.CreateCell(2).SetCellValue(entry.LearnTimeStr);
			}
		}
		using (System.IO.FileStream stream = System.IO.File.Create(dialog.FileName))
		{
			workbook.Write(stream);
		}
		MessageHelper.Info("导出完成");
	}
}

/*
 * Loads one discussion subject by the key passed in navigation. It sends a background JSON request
 * and, on reply, reads one field of the result as a SubjectEntity. If that field is null, it shows
 * a message and goes back; otherwise it appends a detail control to the panel.
 */
#pragma warning disable 1591
using System;
using System.Windows;
using FenvaVio.Plug;
using FenvaVio.Plug.Model.Community;
using Newtonsoft.Json.Linq;

namespace Dashboard
{
	public sealed partial class SubjectListPage : PageBase
	{
		[Serializable]
		private sealed partial class CallbackCache
		{
			/// <summary>
			/// Static and created on first use, so all instances of this page reuse one error
			/// callback.
			/// </summary>
			public static CallBackStr cachedCallback;

			public static readonly CallbackCache Instance = new CallbackCache();

			/// <summary>A failed load: the server's message is shown.</summary>
			public void gel(string message)
			{
				MessageBoxHelper.ShowMessage(message);
			}
		}

		public SubjectListPage()
		{
			InitializeComponent();
		}

		private void OnBackClick(object A_0, EventArgs A_1)
		{
			GoBackIfPossible();
		}

		private void OnLoaded(object A_0, RoutedEventArgs A_1)
		{
			string text = ReadNavigationParam(Localizer.ut(-712818272));
			ReportRequest<string> val = new ReportRequest<string>(text);
			StartBackgroundJsonCall(Localizer.ut(-712818224), val, new CallBackJson(OnSubjectLoaded), CallbackCache.cachedCallback ?? (CallbackCache.cachedCallback = new CallBackStr(CallbackCache.Instance.gel)));
		}

		private void OnSubjectLoaded(JObject A_0)
		{
			// A JSON null under this key deserializes to null and takes the message-and-go-back
			// path below.
			SubjectEntity val = A_0[Localizer.ut(-712818252)].ToObject<SubjectEntity>();
			bool flag = val == null;
			if (flag)
			{
				MessageBoxHelper.ShowMessage(Localizer.ut(-712818391));
				GoBackIfPossible();
			}
			else
			{
				SubjectDetailControl val2 = new SubjectDetailControl();
				val2.ShowSubject(val);
				// Controls are only appended; nothing here clears itemPanel first.
				itemPanel.Children.Add(val2);
			}
		}
	}
}

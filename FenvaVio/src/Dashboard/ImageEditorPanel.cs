/*
 * Edits the hover-tip lines of a library item (MyResLibraryItem.HoverTip, a JSON array of line
 * groups): one removable input row per group, plus an add button. LoadItem shows an item, ApplyTo
 * writes the rows into another item, SaveItem stores them on the loaded item. LinkEditorPanel and
 * AudioEditorPanel at the end are this panel under the names the summary editor's xaml uses.
 */
namespace Dashboard
{
	using System;
	using System.CodeDom.Compiler;
	using System.ComponentModel;
	using System.Diagnostics;
	using System.Windows;
	using System.Windows.Automation;
	using System.Windows.Automation.Peers;
	using System.Windows.Baml2006;
	using System.Windows.Controls;
	using System.Windows.Controls.Primitives;
	using System.Windows.Ink;
	using System.Windows.Markup;
	using System.Windows.Media.Animation;
	using System.Windows.Media.Effects;
	using System.Windows.Media.Media3D;
	using System.Windows.Media.TextFormatting;
	using FenvaVio.Plug.Model.Spirit4;
	using Newtonsoft.Json;
	using Newtonsoft.Json.Linq;

	/// <summary>
	/// ImageEditorPanel
	/// </summary>
	public partial class ImageEditorPanel : UserControl
	{
		public FenvaVio.Plug.Model.Spirit4.MyResLibraryItem Item = null;

		public ImageEditorPanel()
		{
			InitializeComponent();
		}

		private void OnLoaded(object sender, RoutedEventArgs e)
		{
		}

		public void LoadItem(FenvaVio.Plug.Model.Spirit4.MyResLibraryItem item)
		{
			itemsPanel.Children.Clear();
			Item = item;
			if (string.IsNullOrEmpty(Item.HoverTip))
			{
				RemovableInputItem emptyEditor = new RemovableInputItem();
				emptyEditor.Margin = new Thickness(10.0, 10.0, 10.0, 0.0);
				itemsPanel.Children.Add(emptyEditor);
			}
			else
			{
				JArray tips = JArray.Parse(Item.HoverTip);
				foreach (JToken cmd in tips)
				{
					JArray lines = cmd[ResourceStrings.Get(-712787997)] as JArray;
					if (!(lines == null))
					{
						string text = string.Empty;
						foreach (JToken line in lines)
						{
							text = text + (line == null ? null : line.ToString()) + ResourceStrings.Get(-712782818);
						}
						RemovableInputItem editor = new RemovableInputItem();
						editor.Margin = new Thickness(10.0, 10.0, 10.0, 0.0);
						editor.SetText(text);
						itemsPanel.Children.Add(editor);
					}
				}
				if (tips.Count == 0)
				{
					RemovableInputItem add = new RemovableInputItem();
					add.Margin = new Thickness(10.0, 10.0, 10.0, 0.0);
					itemsPanel.Children.Add(add);
				}
			}
		}

		public void SaveItem()
		{
			if (Item == null)
			{
				return;
			}
			JArray tips = new JArray();
			foreach (RemovableInputItem editor in itemsPanel.Children)
			{
				string[] lines = editor.GetText().Split(new string[] { ResourceStrings.Get(-712782818) }, StringSplitOptions.RemoveEmptyEntries);
				JObject jobject = new JObject();
				jobject.Add(ResourceStrings.Get(-712804201), string.Empty);
				jobject.Add(ResourceStrings.Get(-712787997), JArray.FromObject(lines));
				tips.Add(jobject);
			}
			string json = tips.ToString(Formatting.None, new JsonConverter[0]);
			if (json == Item.HoverTip)
			{
				return;
			}
			DbSession session = AppHost.GetInstance().GetDbSession();
			session.TrackEntity(Item);
			Item.HoverTip = json;
			Item.UserId = AppHost.GetInstance().GetCurrentUser().userId;
			Item.SynchVersion = new int?(SyncVersion.Next(true));
			session.Update<FenvaVio.Plug.Model.Spirit4.MyResLibraryItem>(Item);
		}

		public void ApplyTo(FenvaVio.Plug.Model.Spirit4.MyResLibraryItem item)
		{
			JArray jarray = new JArray();
			foreach (RemovableInputItem editor in itemsPanel.Children)
			{
				string[] lines = editor.GetText().Split(new string[] { ResourceStrings.Get(-712782818) }, StringSplitOptions.RemoveEmptyEntries);
				JObject jobject = new JObject();
				jobject.Add(ResourceStrings.Get(-712804201), string.Empty);
				jobject.Add(ResourceStrings.Get(-712787997), JArray.FromObject(lines));
				jarray.Add(jobject);
			}
			string json = jarray.ToString(Formatting.None, new JsonConverter[0]);
			item.HoverTip = json;
		}

		private void OnAddClicked(object sender, EventArgs e)
		{
			RemovableInputItem editor = new RemovableInputItem();
			editor.Margin = new Thickness(10.0, 10.0, 10.0, 0.0);
			itemsPanel.Children.Add(editor);
		}
	}
}

/// <summary>Dashboard.ImageEditorPanel under the name WordEditDialog.xaml gives its link panel.</summary>
public class LinkEditorPanel : Dashboard.ImageEditorPanel
{
    /// <summary>
    /// Called by the summary editor after it loads a stored summary, beside the text panel's
    /// ShowLibraryPanel; the code shows no work for it beyond LoadItem, so it does none.
    /// </summary>
    public void gan()
    {
    }
}

/// <summary>Dashboard.ImageEditorPanel under the name WordEditDialog.xaml gives its audio panel.</summary>
public class AudioEditorPanel : Dashboard.ImageEditorPanel
{
}

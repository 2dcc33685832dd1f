/*
 * Lists the words of one word library in a grid and lets the user edit their notes. On load, the
 * library id is read from a navigation parameter, and LoadWords queries the word database with
 * that id as a SQL parameter. Three dialog openers act on the selected row and reload the grid
 * when the dialog returns true; the menu handlers simply call them. Import reads word and
 * description pairs from the first sheet of an .xls workbook into the resource database, then
 * copies the descriptions onto matching library items. The description box saves its text straight
 * to the selected item.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using Chloe;
using FenvaVio.Plug.Model.Res;
using FenvaVio.Plug.Model.Spirit4;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;

namespace Dashboard
{
	public sealed partial class WordListWindow : PageBase
	{
		/// <summary>
		/// Empty until OnLoaded runs; both LoadWords and OnEditLibraryClicked depend on it.
		/// </summary>
		private string libraryId = string.Empty;

		public WordListWindow()
		{
			InitializeComponent();
		}

		private void OnReloadMenuClick(object sender, System.Windows.RoutedEventArgs args)
		{
		}

		private void OnExitClicked(object sender, System.EventArgs args)
		{
			GoBackIfPossible();
		}

		private void OnLoaded(object sender, System.Windows.RoutedEventArgs args)
		{
			libraryId = ReadNavigationParam(Localizer.GetString(-712809133));
			LoadWords();
		}

		private void LoadWords()
		{
			DbSession wordDb = AppHost.Instance().GetWordDb();
			AppHost.Instance().GetResourceDb();
			// libraryId is bound as a named parameter rather than concatenated into the SQL text.
			List<WordLibraryItem> items = wordDb.SqlQuery<WordLibraryItem>(Localizer.GetString(-712809149), new Chloe.DbParam(Localizer.GetString(-712809410), libraryId)).ToList();
			WordGrid.ItemsSource = items;
		}

		private void OpenExampleEditor(object sender, System.EventArgs args)
		{
			WordLibraryItem item;
			WordExampleWindow dialog;
			// All three openers share this guard: with no row selected they show a message and
			// open nothing.
			bool noSelection = WordGrid.SelectedItem == null;
			if (noSelection)
			{
				MessageBoxHelper.ShowMessage(Localizer.GetString(-712809426));
				return;
			}
			item = (WordGrid.SelectedItem as WordLibraryItem);
			dialog = new WordExampleWindow(item.Word);
			// ShowDialog blocks until the dialog closes, and only a true result reloads the grid,
			// so cancelling leaves it unchanged.
			bool? result = dialog.ShowDialog();
			if (result == true)
			{
				LoadWords();
			}
		}

		private void OpenWordInfo(object sender, System.EventArgs args)
		{
			WordLibraryItem item;
			WordInfoWindow dialog;
			bool noSelection = WordGrid.SelectedItem == null;
			if (noSelection)
			{
				MessageBoxHelper.ShowMessage(Localizer.GetString(-712809426));
				return;
			}
			item = (WordGrid.SelectedItem as WordLibraryItem);
			dialog = new WordInfoWindow(item.Word);
			bool? result = dialog.ShowDialog();
			if (result == true)
			{
				LoadWords();
			}
		}

		private void OpenUserWordEditor(object sender, System.EventArgs args)
		{
			WordLibraryItem item;
			UserWordEditorWindow dialog;
			bool noSelection = WordGrid.SelectedItem == null;
			if (noSelection)
			{
				MessageBoxHelper.ShowMessage(Localizer.GetString(-712809426));
				return;
			}
			item = (WordGrid.SelectedItem as WordLibraryItem);
			dialog = new UserWordEditorWindow(item.Word);
			bool? result = dialog.ShowDialog();
			if (result == true)
			{
				LoadWords();
			}
		}

		private void OnEditWordMenuClick(object sender, System.Windows.RoutedEventArgs args)
		{
			// Nulls are passed because the opener ignores both sender and args.
			OpenExampleEditor(null, null);
		}

		private void OnEditNoteMenuClick(object sender, System.Windows.RoutedEventArgs args)
		{
			OpenWordInfo(null, null);
		}

		private void OnEditSampleMenuClick(object sender, System.Windows.RoutedEventArgs args)
		{
			OpenUserWordEditor(null, null);
		}

		private void OnImportClicked(object sender, System.EventArgs args)
		{
			System.Windows.Forms.OpenFileDialog openDialog = new System.Windows.Forms.OpenFileDialog();
			openDialog.Filter = Localizer.GetString(-712772902);
			openDialog.Title = Localizer.GetString(-712772889);
			if (openDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
			{
				return;
			}
			FileStream fileStream = null;
			try
			{
				fileStream = System.IO.File.OpenRead(openDialog.FileName);
				HSSFWorkbook hSSFWorkbook = new HSSFWorkbook(fileStream);
				// Only the first sheet is read, and row 0 is treated as a header because rowIndex
				// starts at 1.
				ISheet sheetAt = hSSFWorkbook.GetSheetAt(0);
				sheetAt.GetRow(0);
				int importedCount = 0;
				DbSession resourceDb = AppHost.Instance().GetResourceDb();
				List<UserWordDescript> descripts = new List<UserWordDescript>();
				int rowIndex = 1;
				// LastRowNum is zero-based, hence the +1: a sheet with rows 0 to 10 has LastRowNum
				// 10, and rows 1 through 10 are processed.
				while (rowIndex < sheetAt.LastRowNum + 1)
				{
					// A row that fails here, for example a missing row, a missing cell or a
					// non-string cell, is skipped without being counted, and the rest continue.
					try
					{
						IRow row = sheetAt.GetRow(rowIndex);
						// Column A holds the word and column B its description.
						string stringCellValue = row.GetCell(0).StringCellValue;
						UserWordDescript userWordDescript = new UserWordDescript();
						userWordDescript.CreateTime = DateTime.Now;
						userWordDescript.DescId = Guid.NewGuid().ToString();
						userWordDescript.Descript = row.GetCell(1).StringCellValue;
						userWordDescript.SynchVersion = TimeHelper.GetVersion(true);
						userWordDescript.Word = stringCellValue;
						descripts.Add(userWordDescript);
						importedCount++;
					}
					catch
					{
					}
					rowIndex++;
				}
				List<string> wordNames = (from descript in descripts
				select descript.Word).ToList();
				// Existing descriptions for the imported words are deleted before the inserts, so
				// re-importing a word replaces its description. A word listed twice in the file is
				// inserted twice.
				resourceDb.DeleteWhereIn(Localizer.GetString(-712773120), Localizer.GetString(-712780227), wordNames);
				resourceDb.InsertRange(descripts);
				DbSession wordDb = AppHost.Instance().GetWordDb();
				// Loads every library item, not only those in libraryId, and filters them in
				// memory against the imported words.
				List<WordLibraryItem> libraryItems = wordDb.Query<WordLibraryItem>().ToList();
				List<WordLibraryItem> matchedItems = (from libraryItem in libraryItems
				where wordNames.Contains(libraryItem.Word)
				select libraryItem).ToList();
				foreach (WordLibraryItem item in matchedItems)
				{
					// When a word appears more than once in the file, the first row's description
					// is the one copied.
					UserWordDescript userWordDescript2 = descripts.Where((UserWordDescript p) => p.Word == item.Word).FirstOrDefault();
					if (userWordDescript2 != null)
					{
						item.UserDesc = userWordDescript2.Descript;
						item.SynchVersion = TimeHelper.GetVersion(true);
						wordDb.Update(item);
					}
				}
				fileStream.Close();
				hSSFWorkbook.Close();
				// The count reports rows parsed, not library items updated.
				MessageBoxHelper.ShowMessage(Localizer.GetString(-712773073) + importedCount + Localizer.GetString(-712773036));
				LoadWords();
			}
			catch (Exception ex)
			{
				MessageBoxHelper.ShowMessage(Localizer.GetString(-712773045) + ex.Message);
			}
			finally
			{
				// Closes the stream on both the success and the failure paths.
				if (fileStream != null)
				{
					fileStream.Close();
				}
			}
		}

		private void OnWordSelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs args)
		{
			if (WordGrid.SelectedItem != null)
			{
				WordLibraryItem item = WordGrid.SelectedItem as WordLibraryItem;
				// Shows the selected item's note; when the selection is cleared, the box keeps its
				// last text.
				DescriptionBox.Text = item.UserDesc;
			}
		}

		private void OnSaveDescriptionClicked(object sender, System.EventArgs args)
		{
			if (WordGrid.SelectedItem != null)
			{
				WordLibraryItem item = WordGrid.SelectedItem as WordLibraryItem;
				DbSession wordDb = AppHost.Instance().GetWordDb();
				// The entity is tracked before its fields change, so the session can compare the
				// new values when Update runs.
				wordDb.TrackEntity(item);
				item.UserDesc = DescriptionBox.Text;
				item.SynchVersion = TimeHelper.GetVersion(true);
				wordDb.Update(item);
				item.NotifyUpdate();
				AppHost.Instance().GetNotifier().ShowToast(Localizer.GetString(-712809383), null);
			}
		}

		private void OnEditLibraryClicked(object sender, System.EventArgs args)
		{
			// The library editor receives the current libraryId, and a true result reloads the
			// list.
			LibraryEditWindow dialog = new LibraryEditWindow(libraryId);
			bool? result = dialog.ShowDialog();
			if (result == true)
			{
				LoadWords();
			}
		}
	}
}

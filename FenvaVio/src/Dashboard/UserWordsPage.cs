/*
 * Lists the user's own word notes from the AppHost.hhv().hiu() session in creation order. The user
 * can add, edit, delete one note or delete many, and the grid reloads after each change. Import
 * reads an .xls workbook and inserts one note per data row. It then copies each imported
 * description onto word-library items with the same word, through the separate hio session.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using FenvaVio.Plug.Model.Res;
using FenvaVio.Plug.Model.Spirit4;

namespace Dashboard
{
	public sealed partial class UserWordsPage : Page
	{
		public UserWordsPage()
		{
			InitializeComponent();
		}

		private void OnDeleteClick(object sender, RoutedEventArgs args)
		{
			bool flag = WordGrid.SelectedItem == null;
			if (!flag)
			{
				UserWordDescript userWordDescript = WordGrid.SelectedItem as UserWordDescript;
				DbSession db = AppHost.hhv().hiu();
				db.Delete<UserWordDescript>(userWordDescript);
				LoadWords();
			}
		}

		private void OnEditClick(object sender, RoutedEventArgs args)
		{
			bool flag = true;
			bool flag2 = WordGrid.SelectedItem == null;
			if (!flag2)
			{
				UserWordDescript userWordDescript = WordGrid.SelectedItem as UserWordDescript;
				UserWordEditorWindow editorWindow = new UserWordEditorWindow(userWordDescript);
				bool? flag3 = editorWindow.ShowDialog();
				// Reload only when the editor returns true; closing or cancelling leaves the grid
				// unchanged.
				bool flag4 = !(flag3.GetValueOrDefault() == flag & flag3 != null);
				if (!flag4)
				{
					LoadWords();
				}
			}
		}

		private void OnPurgeClick(object sender, RoutedEventArgs args)
		{
			bool flag = !MessageBoxHelper.ConfirmMessage(Localizer.ut(-712772943));
			if (!flag)
			{
				DbSession db = AppHost.hhv().hiu();
				// After the user confirms, removes every note whose SynchVersion is zero or more.
				db.Delete<UserWordDescript>(word => word.SynchVersion >= 0);
				LoadWords();
			}
		}

		private void OnPageLoaded(object sender, RoutedEventArgs args)
		{
			LoadWords();
		}

		private void LoadWords()
		{
			DbSession db = AppHost.hhv().hiu();
			// A fresh list is assigned each time, so the grid rebinds to the current table
			// contents rather than updating in place.
			WordGrid.ItemsSource = (from word in db.Query<UserWordDescript>()
			orderby word.CreateTime
			select word).ToList();
		}

		private void OnAddWordClick(object sender, EventArgs args)
		{
			bool flag = true;
			UserWordEditorWindow editorWindow = new UserWordEditorWindow();
			bool? flag2 = editorWindow.ShowDialog();
			bool flag3 = !(flag2.GetValueOrDefault() == flag & flag2 != null);
			if (!flag3)
			{
				this.LoadWords();
			}
		}

		private void OnImportClick(object sender, EventArgs args)
		{
			System.Windows.Forms.OpenFileDialog openFileDialog = new System.Windows.Forms.OpenFileDialog();
			openFileDialog.Filter = Localizer.ut(-712772902);
			openFileDialog.Title = Localizer.ut(-712772889);
			bool flag = openFileDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK;
			if (!flag)
			{
				FileStream stream = null;
				try
				{
					UserWordsPage.WordTextHolder wordTextHolder = new UserWordsPage.WordTextHolder();
					stream = System.IO.File.OpenRead(openFileDialog.FileName);
					// HSSFWorkbook reads the legacy binary .xls format, and only the first sheet
					// is used.
					HSSFWorkbook hssfworkbook = new HSSFWorkbook(stream);
					ISheet sheetAt = hssfworkbook.GetSheetAt(0);
					sheetAt.GetRow(0);
					int num = 0;
					DbSession db = AppHost.hhv().hiu();
					List<UserWordDescript> list = new List<UserWordDescript>();
					// Row 0 is skipped. LastRowNum is zero-based, so i runs from 1 through
					// LastRowNum inclusive: a sheet with one leading row plus three words has
					// LastRowNum 3 and reads rows 1, 2 and 3.
					int i = 1;
					while (i < sheetAt.LastRowNum + 1)
					{
						try
						{
							IRow row = sheetAt.GetRow(i);
							// Column 0 holds the word and column 1 the description. A missing row
							// or cell, or a non-text cell, throws, and the empty catch skips that
							// row, so num counts only the rows that were added.
							string stringCellValue = row.GetCell(0).StringCellValue;
							UserWordDescript userWordDescript = new UserWordDescript();
							userWordDescript.CreateTime = new DateTime?(DateTime.Now);
							userWordDescript.DescId = Guid.NewGuid().ToString();
							userWordDescript.Descript = row.GetCell(1).StringCellValue;
							userWordDescript.SynchVersion = new int?(TimeHelper.ady(true));
							userWordDescript.Word = stringCellValue;
							list.Add(userWordDescript);
							num++;
						}
						catch
						{
						}
						i++;
					}
					wordTextHolder.Words = (from word in list
					select word.Word).ToList<string>();
					// Called with the imported words before the notes are inserted.
					db.ahx(Localizer.ut(-712773120), Localizer.ut(-712780227), wordTextHolder.Words);
					db.InsertRange<UserWordDescript>(list);
					DbSession db2 = AppHost.hhv().hio();
					// Every library item is loaded into memory and matched against the imported
					// words by exact, case-sensitive equality.
					List<WordLibraryItem> list2 = db2.Query<WordLibraryItem>().ToList();
					List<WordLibraryItem> list3 = (from item in list2
					where wordTextHolder.Words.Contains(item.Word)
					select item).ToList<WordLibraryItem>();
					foreach (WordLibraryItem wordLibraryItem in list3)
					{
						UserWordsPage.LibraryItemHolder libraryItemHolder = new UserWordsPage.LibraryItemHolder();
						libraryItemHolder.Item = wordLibraryItem;
						// If the sheet lists a word twice, the description from its first row is
						// the one copied.
						UserWordDescript userWordDescript2 = (from word in list
						where word.Word == libraryItemHolder.Item.Word
						select word).FirstOrDefault<UserWordDescript>();
						bool flag2 = userWordDescript2 != null;
						if (flag2)
						{
							libraryItemHolder.Item.UserDesc = userWordDescript2.Descript;
							libraryItemHolder.Item.SynchVersion = new int?(TimeHelper.ady(true));
							db2.Update<WordLibraryItem>(libraryItemHolder.Item);
						}
					}
					stream.Close();
					hssfworkbook.Close();
					MessageBoxHelper.ShowMessage(Localizer.ut(-712773073) + num.ToString() + Localizer.ut(-712773036));
					this.LoadWords();
				}
				catch (Exception ex)
				{
					// Any failure outside a single row, such as opening or parsing the file or a
					// database error, ends the import with this message and the exception text.
					MessageBoxHelper.ShowMessage(Localizer.ut(-712773045) + ex.Message);
				}
				finally
				{
					if (stream != null)
					{
						stream.Close();
					}
				}
			}
		}

		private sealed class WordTextHolder
		{
			public List<string> Words;
		}

		private sealed class LibraryItemHolder
		{
			public WordLibraryItem Item;
		}
	}
}

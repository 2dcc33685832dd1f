/*
 * Creates or edits a word summary in a notebook, made of four library items shown in the text,
 * link, image and audio panels. An empty identifyId means a new summary. Window_Loaded then makes
 * four blank items and picks a notebook. Otherwise it locks the name box and loads any missing
 * items through ResLibraryRepository.GetOrCreateResLibraryItem. bt_OK_Click checks the name, registers a new word, then writes
 * each item whose ItemId is empty or hands existing ones back to their panel. The side tiles
 * switch which panel is visible, and the bottom-right grip resizes the window by dragging.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using FenvaVio.Plug;
using FenvaVio.Plug.Model.Spirit4;

namespace Dashboard
{
	public sealed partial class WordEditDialog : BaseWindow
	{
        public WordEditDialog()
		{
			InitializeComponent();
		}

        /// <summary>
        /// Preselects the notebook. Window_Loaded only falls back to the earliest notebook when
        /// bookInfo is still null.
        /// </summary>
        public WordEditDialog(MyNoteBook P_Book)
        {
            bookInfo = P_Book;
            InitializeComponent();
        }

        /// <summary>
        /// Edit mode: a non-empty identifyId makes Window_Loaded lock the name box and fill the
        /// panels from these four items. Any null item is fetched during load.
        /// </summary>
        public WordEditDialog(string P_IdentifyId, MyNoteBook P_Book,
            MyResLibraryItem P_SummaryGroup, MyResLibraryItem P_SummaryGroup2, 
            MyResLibraryItem P_SummaryGroup3, MyResLibraryItem P_SummaryGroup4)
        {
            this.identifyId = P_IdentifyId;
            this.summaryGroup = P_SummaryGroup;
            this.summaryGroup2 = P_SummaryGroup2;
            this.summaryGroup3 = P_SummaryGroup3;
            this.summaryGroup4 = P_SummaryGroup4;
            bookInfo = P_Book;
            InitializeComponent();
        }

		/// <summary>
		/// Notebook whose NoteId scopes every query and save. It can be set by a constructor, by
		/// the Window_Loaded fallback or by SetNoteCallBack.
		/// </summary>
		private MyNoteBook bookInfo = null;

        /// <summary>
        /// Holds the press position and starting size for the resize grip, from
        /// DragSurface_MouseDown until the left button is released.
        /// </summary>
        private DragState motion = default(DragState);

        private string firstWord = string.Empty;

        /// <summary>
        /// The four items behind the text, link, image and audio panels, in that order. An empty
        /// ItemId means the item has not been stored yet, and bt_OK_Click creates it.
        /// </summary>
        private MyResLibraryItem summaryGroup = null;

        private MyResLibraryItem summaryGroup2 = null;

        private MyResLibraryItem summaryGroup3 = null;

        private MyResLibraryItem summaryGroup4 = null;

        /// <summary>
        /// Empty while creating a summary. bt_OK_Click sets it to the entered name before the items
        /// are written.
        /// </summary>
        private string identifyId = string.Empty;

        /// <summary>
        /// Starts a new summary whose name box is pre-filled with P_Word through SetText during
        /// Window_Loaded.
        /// </summary>
        public WordEditDialog(string P_Word)
        {
            this.firstWord = P_Word;
            InitializeComponent();
        }

        private void bt_OK_Click(object sender, EventArgs e)
        {
            if (WordInputBox.GetText().Trim() == string.Empty)
            {
                MessageBoxHelper.ShowMessage("请设置总结名称");
                return;
            }

            if (bookInfo == null)
            {
                MessageBoxHelper.ShowMessage("请选择笔记本");
                return;
            }

            // The untrimmed text is used as the key, so a name with surrounding spaces is stored
            // with them.
            string P_YourInputText = WordInputBox.GetText();
            DbSession ds = AppHost.hhv().hio();
            ResLibraryRepository da = new ResLibraryRepository();

            // The box is disabled in edit mode, so the duplicate check only runs for a new
            // summary. It matches the exact text within the current notebook.
            if (WordInputBox.IsEnabled)
            {
                UserWord userword = ds.Query<UserWord>().Where(p => p.NoteId == bookInfo.NoteId && p.Word == P_YourInputText).FirstOrDefault();
                if (userword != null)
                {
                    MessageBoxHelper.ShowMessage("该总结已全局存在！");
                    return;
                }
            }


            // Only a new summary adds its name to the notebook's words, as a one-entry list.
            if (string.IsNullOrEmpty(this.identifyId))
            {
                UserWordService wordRepo = new UserWordService();
                wordRepo.AddUserWordsForNote(ds, new List<string>() { P_YourInputText }, bookInfo.NoteId);
            }
            // Has to happen before the GetOrCreateResLibraryItem calls below, which key each item by identifyId. For a
            // new summary it was still empty until now.
            identifyId = P_YourInputText;

            // Each of the four blocks follows the same pattern. It fetches the item for this name,
            // notebook and item-name string, tracks it before the panel fills it, then updates it.
            // Items that already have an ItemId go back to their panel's other method instead.
            if (string.IsNullOrEmpty(summaryGroup.ItemId))
            {
                MyResLibraryItem _xitem = da.GetOrCreateResLibraryItem(ds, identifyId, bookInfo.NoteId, "总结.分词");
                ds.TrackEntity(_xitem);
                _xitem.Content = TextPanel.CreateLocalItem().Content;
                ds.Update<MyResLibraryItem>(_xitem);
            }
            else
            {
                TextPanel.SaveToServer();
            }

            if (string.IsNullOrEmpty(summaryGroup2.ItemId))
            {
                MyResLibraryItem _xitem = da.GetOrCreateResLibraryItem(ds, identifyId, bookInfo.NoteId, "总结.词性");
                ds.TrackEntity(_xitem);
                LinkPanel.ApplyTo(_xitem);
                ds.Update<MyResLibraryItem>(_xitem);
            }
            else
            {
                LinkPanel.SaveItem();
            }

            if (string.IsNullOrEmpty(summaryGroup3.ItemId))
            {
                MyResLibraryItem _xitem = da.GetOrCreateResLibraryItem(ds, identifyId, bookInfo.NoteId, "总结.我的理解");
                ds.TrackEntity(_xitem);
                ImagePanel.ApplyTo(_xitem);
                ds.Update<MyResLibraryItem>(_xitem);
            }
            else
            {
                ImagePanel.SaveItem();
            }

            if (string.IsNullOrEmpty(summaryGroup4.ItemId))
            {
                MyResLibraryItem _xitem = da.GetOrCreateResLibraryItem(ds, identifyId, bookInfo.NoteId, "总结.音标");
                ds.TrackEntity(_xitem);
                AudioPanel.ApplyTo(_xitem);
                ds.Update<MyResLibraryItem>(_xitem);
            }
            else
            {
                AudioPanel.SaveItem();
            }

            // Setting DialogResult closes the dialog. Returning early on a failed check leaves it
            // open.
            DialogResult = true;
        }

        private void bt_Cancel_Click(object sender, EventArgs e)
        {
            DialogResult = false;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            DbSession ds = AppHost.hhv().hio();

            // No identifyId means a new summary. All four items start blank, so bt_OK_Click will
            // store every one of them.
            if (string.IsNullOrEmpty(identifyId))
            {
                summaryGroup = new MyResLibraryItem();
                summaryGroup2 = new MyResLibraryItem();
                summaryGroup3 = new MyResLibraryItem();
                summaryGroup4 = new MyResLibraryItem();

                // Only the link item gets its name before reaching its panel. The others are named
                // when bt_OK_Click fetches them.
                summaryGroup2.ItemName = "总结.词性";
                LinkPanel.LoadItem(summaryGroup2);

                WordInputBox.BeginEdit();

                #region setting note

                if (bookInfo == null)
                {
                    // With no notebook supplied, the earliest-created one is used. If none exist,
                    // bookInfo stays null and the name label stays empty.
                    MyNoteBook da = ds.Query<MyNoteBook>().OrderBy(p => p.CreateTime).FirstOrDefault();
                    bookInfo = da;
                }

                if (bookInfo != null)
                {
                    NoteNameText.Text = bookInfo.NoteName;
                }

                #endregion
            }
            else
            {
                WordInputBox.SetText(identifyId);
                WordInputBox.IsEnabled = false;
                SuggestionBorder.Visibility = Visibility.Collapsed;

                ResLibraryRepository db = new ResLibraryRepository();

                TextPanel.LoadItem(summaryGroup);
                // Items passed in as null are loaded from the store by name, notebook and
                // item-name string before the panels receive them.
                if (summaryGroup == null)
                {
                    SuggestionBorder.Visibility = Visibility.Collapsed;
                    summaryGroup = db.GetOrCreateResLibraryItem(ds, identifyId, bookInfo.NoteId, "总结.分词");
                }
                if (summaryGroup2 == null)
                {
                    summaryGroup2 = db.GetOrCreateResLibraryItem(ds, identifyId, bookInfo.NoteId, "总结.词性");
                }
                if (summaryGroup3 == null)
                {
                    summaryGroup3 = db.GetOrCreateResLibraryItem(ds, identifyId, bookInfo.NoteId, "总结.我的理解");
                }

                if (summaryGroup4 == null)
                {
                    summaryGroup4 = db.GetOrCreateResLibraryItem(ds, identifyId, bookInfo.NoteId, "总结.音标");
                }

                TextPanel.LoadItem(summaryGroup);

                LinkPanel.LoadItem(summaryGroup2);

                ImagePanel.LoadItem(summaryGroup3);

                AudioPanel.LoadItem(summaryGroup4);

                TextPanel.ShowLibraryPanel();
                LinkPanel.gan();
            }
            // The grip handlers are attached here rather than in the XAML. Down starts a drag,
            // Move resizes and Up ends it.
            DragSurface.MouseDown += DragSurface_MouseDown;
            DragSurface.MouseMove += Window_MouseMove;
            DragSurface.MouseUp += Window_MouseUp;

            if (!string.IsNullOrEmpty(firstWord))
            {
                WordInputBox.SetText(firstWord);
            }

            // The text panel is the only one visible in the XAML, so the text tile starts as the
            // current one.
            currCtrl = TextItem;
            // Every child of ItemsPanel is cast to HoverTile, so any other element type there
            // throws.
            foreach (HoverTile oneCtrl in ItemsPanel.Children)
            {
                oneCtrl.MouseDown += Window_MouseDown;
            }
        }

        HoverTile currCtrl = null;

        /// <summary>
        /// Moves the highlight to the clicked tile and hides all four panels, then shows the panel
        /// of the tile's Name.
        /// </summary>
        private void Window_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (currCtrl != null)
            {
                currCtrl.IsHighlighted = false;
            }

            currCtrl = sender as HoverTile;
            currCtrl.IsHighlighted = true;

            TextPanel.Visibility = Visibility.Hidden;
            LinkPanel.Visibility = Visibility.Hidden;
            ImagePanel.Visibility = Visibility.Hidden;
            AudioPanel.Visibility = Visibility.Hidden;

            switch (currCtrl.Name)
            {
                case "TextItem":
                    TextPanel.Visibility = Visibility.Visible;
                    break;
                case "LinkItem":
                    LinkPanel.Visibility = Visibility.Visible;
                    break;
                case "ImageItem":
                    ImagePanel.Visibility = Visibility.Visible;
                    break;
                case "AudioItem":
                    AudioPanel.Visibility = Visibility.Visible;
                    break;
            }

        }

        private void Window_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // Only the left button ends the drag, matching DragSurface_MouseDown. Releasing
            // capture lets other elements receive the mouse again.
            if (e.ChangedButton == MouseButton.Left)
            {
                motion.SetDragging(false);
                DragSurface.ReleaseMouseCapture();
            }
        }
        /// <summary>
        /// While a drag is active, the new size is the starting size from motion plus the pointer's
        /// travel. For example, if GetStartX gives 700 and the pointer is at 760, offsetX is 60, and
        /// with GetStartWidth giving 720 the width becomes 780. A non-positive result leaves that dimension
        /// unchanged.
        /// </summary>
        private void Window_MouseMove(object sender, MouseEventArgs e)
        {
            if (motion.IsDragging())
            {
                Point currentPoint = e.GetPosition(this.Parent as System.Windows.Controls.Canvas);
                double offsetX = currentPoint.X - motion.GetStartX();
                double offsetY = currentPoint.Y - motion.GetStartY();
                double deltaW = motion.GetStartWidth() + offsetX;
                double deltaH = motion.GetStartHeight() + offsetY;
                if (deltaW > 0)
                {
                    Width = deltaW;
                }
                if (deltaH > 0)
                {
                    Height = deltaH;
                }
            }
        }

        private void DragSurface_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ChangedButton == MouseButton.Left)
            {
                // Marks the press as handled and records the press point, current size and Canvas
                // position in motion. Capturing the mouse keeps move and up events arriving even
                // when the pointer leaves the small grip.
                e.Handled = true;
                Point pressPoint = e.GetPosition(this);
                motion.SetDragging(true);
                motion.SetStartX(pressPoint.X);
                motion.SetStartY(pressPoint.Y);
                motion.SetStartWidth(this.Width);
                motion.SetStartHeight(this.Height);

                motion.SetStartLeft((double)this.GetValue(Canvas.LeftProperty));
                motion.SetStartTop((double)this.GetValue(Canvas.TopProperty));

                DragSurface.CaptureMouse();
            }
        }

        private void tBox_SummaryName_TextChanged(object sender, EventArgs e)
        {
            string txt = WordInputBox.GetText();
            txt.Trim();

        }

        /// <summary>
        /// Opens a new drop-down listing all notebooks oldest first. It is placed just below
        /// SuggestionBorder with a fixed 200 height and the border's width less 3. The choice comes
        /// back through SetNoteCallBack.
        /// </summary>
        private void SelectedNoteBook(object sender, MouseButtonEventArgs e)
        {
            DropItemWindow EnableDragDrop1;

            DbSession dbModel = AppHost.hhv().hio();
            List<MyNoteBook> source = dbModel.Query<MyNoteBook>().OrderBy(p => p.CreateTime).ToList();
            EnableDragDrop1 = new DropItemWindow(source.ToArray());
            EnableDragDrop1.SetCallBack(new CallBackObject(SetNoteCallBack));
            Point pp = SuggestionBorder.TranslatePoint(new Point(), this);
            EnableDragDrop1.Left = this.Left + cvd(pp.X); ;
            EnableDragDrop1.Top = this.Top + cve(SuggestionBorder.ActualHeight) + 51;
            EnableDragDrop1.Height = 200;
            EnableDragDrop1.Width = SuggestionBorder.ActualWidth - 3;
            EnableDragDrop1.Show();
        }

        /// <summary>
        /// Expects a MyNoteBook. Anything else leaves Note null and the next line throws. The
        /// chosen notebook becomes the target for the duplicate check and every save in
        /// bt_OK_Click.
        /// </summary>
        private void SetNoteCallBack(object OneNote)
        {
            MyNoteBook Note = OneNote as MyNoteBook;
            NoteNameText.Text = Note.NoteName;
            this.bookInfo = Note;
        }
    }
}

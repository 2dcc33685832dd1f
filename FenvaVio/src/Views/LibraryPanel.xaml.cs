/*
 * A WPF control that shows a JSON object either as an entry list or as a read-only, scaled mind
 * map, then saves it under its name into a chosen resource library and can put the name on a
 * notebook's review plan. ShowJsonTree or ShowJsonCanvas must run first: they set ItemName and
 * _data, and whether editPage is set decides which library type the add and create handlers use.
 * addPanel_MouseUp loads libraries and notebooks, and drop-down windows write the user's choice
 * into the Tag of resourceNameText and noteCheckBox. Border_MouseUp reads those Tags when saving.
 */
using Chloe;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using FenvaVio.Plug;
using FenvaVio.Plug.Model.Spirit4;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace Views
{
    /// <summary>
    /// 资源库子项编辑
    /// </summary>
    public sealed partial class LibraryPanel : UserControl
    {
        /// <summary>
        /// 条目名称
        /// </summary>
        public string ItemName
        {
            get;
            set;
        }

        /// <summary>
        /// ShowJsonTree sets editPage and ShowJsonCanvas sets mindPage; the handlers below test
        /// editPage for null to tell JSON-tree mode from mind-map mode.
        /// </summary>
        SearchResultView editPage = null;
        MindMapPanel mindPage = null;

        /// <summary>
        /// Libraries offered in the drop-down: filled by addPanel_MouseUp and appended to when
        /// Border_MouseUp_1 creates or selects a library.
        /// </summary>
        List<MyResLibrary> informList = new List<MyResLibrary>();
        List<MyNoteBook> noteList = new List<MyNoteBook>();
        /// <summary>
        /// The object passed to the Show methods; it is serialized without indentation on save and
        /// passed to the detail window.
        /// </summary>
        Newtonsoft.Json.Linq.JObject _data = null;
        public LibraryPanel()
        {
            InitializeComponent();
        }

        private void addPanel_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // Border_MouseUp sets Tag to string.Empty after a successful save, so a saved item no
            // longer reopens the editor.
            if (addPanel.Tag != null)
            {
                return;
            }
            this.addPanel.Visibility = System.Windows.Visibility.Collapsed;
            this.editGrid.Visibility = System.Windows.Visibility.Visible;

            DbSession dbContext = AppHost.GetInstance().CreateDbSession();
            // A null editPage means mind-map mode. Only enabled libraries of that type are loaded,
            // ordered by Sort, and the first is preselected as the save target.
            string itemType = editPage == null ? ReferenceValue.Property_MindSubType : ReferenceValue.Property_JSubType;
            informList = dbContext.Query< FenvaVio.Plug.Model.Spirit4.MyResLibrary>().Where(o => o.ItemType == itemType && o.IsEnable == true).OrderBy(o => o.Sort).ToList();
            if (informList.Count > 0)
            {
                resourceNameText.Text = informList[0].ResName;
                resourceNameText.Tag = informList[0];
            }

            noteList = dbContext.Query<MyNoteBook>().OrderBy(o => o.CreateTime).ToList();
            // A notebook with IsOpenType 3 is preferred; otherwise the earliest-created one is
            // used. With no notebooks at all the box is still checked but its Tag is null, which
            // Border_MouseUp treats as no review plan.
            var cache = noteList.Where(o => o.IsOpenType == 3).FirstOrDefault();
            noteCheckBox.IsChecked = false;
            if (cache == null && noteList.Count > 0)
            {
                cache = noteList[0];
                noteCheckBox.Tag = cache;
                noteCheckBox.IsChecked = true;
            }
            else
            {
                noteCheckBox.Tag = cache;
                noteCheckBox.IsChecked = true;
            }
        }

        /// <summary>
        /// Shows the JSON as an entry list; setting editPage here makes later saves use the JSON
        /// library type and the Content field.
        /// </summary>
        public void ShowJsonTree(string itemName, Newtonsoft.Json.Linq.JObject data)
        {
            this.ItemName = itemName;
            _data = data;
            editPage = new SearchResultView();
            contentBorder.Child = editPage;
            editPage.RenderEntries(data);
        }

        /// <summary>
        /// Shows the JSON as a read-only mind map scaled to 60 percent.
        /// </summary>
        public void ShowJsonCanvas(string itemName, Newtonsoft.Json.Linq.JObject data)
        {
            this.ItemName = itemName;
            _data = data;

            mindPage = new MindMapPanel();
            mindPage.SetReadOnly(true);
            ScaleTransform scaleTransform = new ScaleTransform(1, 1);
            mindPage.RenderTransform = scaleTransform;
            contentBorder.Child = mindPage;
            scaleTransform.ScaleX = 0.6;
            scaleTransform.ScaleY = 0.6;
            // The centre uses the control's set Width and Height, not ActualWidth or ActualHeight.
            mindPage.SetCenter(new Point(this.Width / 2, this.Height / 2));

            mindPage.Render(data, null);
        }

        private void Border_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // The Tag holds the selected MyResLibrary; without it there is no library to save
            // into.
            if (resourceNameText.Tag == null)
            {
                Notifier.Notice("请选择目的地");
                return;
            }

            var informme = resourceNameText.Tag as MyResLibrary;

            DbSession dbContext = AppHost.GetInstance().CreateDbSession();
            // The item is matched by library ResId plus ItemName, so saving the same name into the
            // same library updates it instead of adding a second row.
            var item = dbContext.Query<MyResLibraryItem>()
                .Where(o => o.ResId == informme.ResId && o.ItemName == this.ItemName).FirstOrDefault();
            //判断条目是否存在
            if (item == null)
            {
                item = new MyResLibraryItem();
                item.ItemId = Guid.NewGuid().ToString();
                item.ItemName = ItemName;
                item.ResId = informme.ResId;
                item.SynchVersion = SyncClock.NextVersion(true);
                item.UserId = AppHost.GetInstance().GetUserInfo().userId;
                // JSON-type libraries keep the data in Content and other types keep it in Mind, so
                // one field is written and the other is left as it was.
                if (informme.ItemType == ReferenceValue.Property_JSubType)
                {
                    item.Content = _data.ToString(Formatting.None);
                }
                else
                {
                    item.Mind = _data.ToString(Formatting.None);
                }
                dbContext.Insert<MyResLibraryItem>(item);
            }
            else
            {
                // The loaded item is tracked before its fields change, so the session sees the
                // changes when Update runs.
                dbContext.TrackEntity((object)item);

                item.SynchVersion = SyncClock.NextVersion(true);
                item.UserId = AppHost.GetInstance().GetUserInfo().userId;
                if (informme.ItemType == ReferenceValue.Property_JSubType)
                {
                    item.Content = _data.ToString(Formatting.None);
                }
                else
                {
                    item.Mind = _data.ToString(Formatting.None);
                }
                dbContext.Update<MyResLibraryItem>(item);
            }
            this.editGrid.Visibility = System.Windows.Visibility.Collapsed;
            this.addPanel.Visibility = Visibility.Visible;
            // Shows the add panel again, highlighted in the mainColor resource, and locks it
            // through Tag against a second save.
            this.addPanel.HighlightBrush = (this.FindResource("mainColor") as SolidColorBrush);
            this.addPanel.Tag = string.Empty;

            // A review plan is handled only if the box is checked and a notebook was chosen.
            if (noteCheckBox.IsChecked == true && noteCheckBox.Tag != null)
            {
                var noteBook = noteCheckBox.Tag as MyNoteBook;
                UserWordService cmd = new UserWordService();
                var userWord = dbContext.Query<FenvaVio.Plug.Model.Spirit4.UserWord>().Where(o =>
                o.Word == ItemName && o.NoteId == noteBook.NoteId).FirstOrDefault();
                //判断单词是否存在记忆海平面中
                if (userWord != null)
                {
                    //如果存在，判断是否有复习计划并通知用户
                    if (userWord.AddTime == null)
                    {
                        var item1 = cmd.MarkReviewed(AppHost.GetInstance().CreateDbSession(), userWord.UserWordId, 0);
                        if (item1 != null)
                        {
                            AppHost.GetInstance().GetNotifier().ShowToast(string.Format("{0}个字符已在记忆海平面中，【{0}】的复习计划存在，下一次复习时间为:{1}", userWord.Word,item1.NextReviewTime), null);
                        }
                    }
                }
                else
                {
                    // An empty plan is passed in for FindOrAddUserWord to fill, and the next
                    // review time is added to the message only when ReviewTime is then set.
                    ReviewPlan item2 = new ReviewPlan();
                    cmd.FindOrAddUserWord(dbContext, ItemName, noteBook.NoteId, item2);
                    string msg = string.Concat(ItemName, "添加计划成功。");

                    if (item2.ReviewTime != null)
                    {
                        msg += ",下一次复习时间为:" + item2.NextReviewTime;
                    }

                    AppHost.GetInstance().GetNotifier().ShowToast(msg, null);
                }

            }
        }

        /// <summary>
        /// Asks for a library name, then selects an existing library of the current mode's type
        /// with that name or inserts a new one.
        /// </summary>
        private void Border_MouseUp_1(object sender, MouseButtonEventArgs e)
        {
            var noteBook = new InputDialog();
            noteBook.SetTitle("短语");
            noteBook.SetResourceType("短语");
            if (noteBook.ShowDialog() == true)
            {
                string title = noteBook.GetResourceName().Trim();
                var dbContext = AppHost.GetInstance().CreateDbSession();
                // The lookup uses the trimmed name and the current view's library type, so an
                // existing match is selected instead of inserted again.
                string itemType = editPage != null ? ReferenceValue.Property_JSubType : ReferenceValue.Property_MindSubType;
                var item = dbContext.Query<MyResLibrary>().Where(o => o.ResName == title && o.ItemType == itemType).FirstOrDefault();
                if (item == null)
                {
                    item = new MyResLibrary();
                    item.CreateTime = DateTime.Now;
                    item.IsEnable = true;
                    if (editPage != null)
                    {
                        item.ItemType = ReferenceValue.Property_JSubType;
                    }
                    else
                    {
                        item.ItemType = ReferenceValue.Property_MindSubType;
                    }

                    item.OfficialResId = string.Empty;
                    item.ResId = Guid.NewGuid().ToString();
                    item.ResName = noteBook.GetResourceName();
                    item.ResType = ReferenceValue.Property_MyRessourceType;
                    // New user libraries get a fixed Sort of 8, which sets their place in the
                    // Sort-ordered list addPanel_MouseUp loads.
                    item.Sort = 8;
                    item.SynchVersion = SyncClock.NextVersion(true);
                    item.Title = noteBook.GetResourceName();
                    item.UserId = AppHost.GetInstance().GetUserInfo().userId;
                    item.VersionCode = string.Empty;
                    dbContext.Insert<MyResLibrary>(item);
                }
                // The found or new library becomes the current save target and is offered in the
                // drop-down.
                informList.Add(item);
                resourceNameText.Text = item.ResName;
                resourceNameText.Tag = item;
            }
        }


        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            Loaded_Init();
        }

        private void Loaded_Init()
        {
            // The library drop-down opens from a MouseUp on resourceListPanel, wired up here when
            // the control loads.
            resourceListPanel.MouseUp += TxtInform_MouseUp;
        }

        private void Detail_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // JSON-tree mode passes the data to ShowLoading and mind-map mode to ShowJsonImage.
            ZoomableImageView detailWindow = new ZoomableImageView();
            detailWindow.Show();
            if (editPage != null)
            {
                detailWindow.ShowLoading(_data);
            }
            else
            {
                detailWindow.ShowJsonImage(_data);
            }
        }

        private void TxtInform_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // The MyResLibrary array is passed as IDropItem[]; the chosen item comes back through
            // ProceadtionTypeBackFunction.
            FenvaVio.Plug.IDropItem[] items = this.informList.ToArray();
            DropItemWindow stickerSelected = new DropItemWindow(items);
            stickerSelected.SetCallBack(new CallBackObject(ProceadtionTypeBackFunction));
            var stickerWindow = Window.GetWindow(this);
            // TranslatePoint gives the panel's offset inside the window, so adding the window
            // position gives screen coordinates: window Left 100 and offset 30 put the drop-down
            // at 130, and its top sits 20 below the panel's top.
            Point p1 = this.resourceListPanel.TranslatePoint(new Point(0, 0), stickerWindow);
            //定位窗口至同输入框下方
            stickerSelected.Left = stickerWindow.Left + p1.X;
            stickerSelected.Top = stickerWindow.Top + p1.Y + 20;
            stickerSelected.Height = 120;
            stickerSelected.Width = this.resourceListPanel.ActualWidth + 10;
            stickerSelected.Show();
        }

        private void ProceadtionTypeBackFunction(object browserObject)
        {
            // The chosen library is kept in Tag, which is where Border_MouseUp reads the save
            // target.
            var message = browserObject as FenvaVio.Plug.Model.Spirit4.MyResLibrary ;
            this.resourceNameText.Text = message.ResName;
            this.resourceNameText.Tag = message;
        }

        private void notePlaceholder_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // Closes the editor without saving; addPanel.Tag stays null, so the panel can open it
            // again.
            this.editGrid.Visibility = System.Windows.Visibility.Collapsed;
            this.addPanel.Visibility = System.Windows.Visibility.Visible;
        }

        /// <summary>
        /// 设置笔记本改变
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ediNoteBook_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // Offers the notebooks loaded by addPanel_MouseUp, placed 20 below the notebook name
            // text.
            DropItemWindow noteSelected = new DropItemWindow(this.noteList.ToArray());
            noteSelected.SetCallBack(new CallBackObject(LookCallBackFunction));

            var stickerWindow = Window.GetWindow(this);

            Point p1 = this.noteNameText.TranslatePoint(new Point(0, 0), stickerWindow);
            //定位窗口至同输入框下方
            noteSelected.Left = stickerWindow.Left + p1.X;
            noteSelected.Top = stickerWindow.Top + p1.Y + 20;
            noteSelected.Height = 120;
            noteSelected.Width = 120;
            noteSelected.Show();
        }

        private void LookCallBackFunction(object browserObject)
        {
            // Changes the target notebook only; the checkbox's checked state is left as it was.
            var message = browserObject as MyNoteBook;
            this.noteNameText.Text = message.NoteName;
            this.noteCheckBox.Tag = message;
        }
    }
}

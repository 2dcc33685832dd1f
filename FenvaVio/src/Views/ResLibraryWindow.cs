/*
 * Shows the items of one resource library in a grid and lets the user import, export, add, delete
 * and search them, with a preview of the selected item. On load the library is looked up from the
 * "name" request value and kept in resLibary, which every other handler reads. ReadData reloads
 * that library's items, ordered by creation time, into resLibararyItems and binds them to
 * ItemGrid. CallbackOpenResLibraryEditor routes the status-panel options to import, export or the
 * add/update dialog, and each of these refreshes through ReadData when it changes data. Import
 * turns each Excel row into a JSON layout stored in the item's Content, which the selection
 * handler parses and renders in the SearchResultView held by DetailFrame.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using FenvaVio.Plug.Model.Spirit4;
using FenvaVio.Plug;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using System.IO;

namespace Views
{
    /// <summary>
    /// ResLibraryWindow.xaml 的交互逻辑
    /// </summary>
    public sealed partial class ResLibraryWindow : AppPageBase
    {
        public ResLibraryWindow()
        {
            this.InitializeComponent();
            // These option strings must match the case labels in CallbackOpenResLibraryEditor,
            // which dispatches on them.
            this.StatusPanel.Options.AddRange(new[] { "ImportExcel", "ExportExcel", "AddOrUpdate" });
        }

        /// <summary>
        /// Set once in UserControl_Loaded; every import, export, delete and reload uses its ResId.
        /// </summary>
        MyResLibrary resLibary = null;
        /// <summary>
        /// The same list instance is bound to ItemGrid, so indexes found in it by txt_Find_KeyDown
        /// are valid grid indexes.
        /// </summary>
        List<MyResLibraryItem> resLibararyItems = null;

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            var resId = Request("name") as string;
            resLibary = AppHost.GetCurrent().GetDb().Query<MyResLibrary>().Where(i => i.ResId == resId).FirstOrDefault();

            // For libraries whose ItemType is not "SC", the hint text is hidden and the status
            // panel shows different text.
            if (resLibary.ItemType != "SC")
            {
                this.ItemHintText.Visibility = System.Windows.Visibility.Collapsed;
                this.StatusPanel.DisplayedText = "新增或更新";
            }

            // dg_SelectionChanged and OnBack cast DetailFrame.Content back to SearchResultView, so
            // this view must be installed before any selection.
            this.DetailFrame.Content = new SearchResultView();

            //读取已导入数据
            ReadData();
        }

        private void menu_Delete_Click(object sender, RoutedEventArgs e)
        {
            if (this.ItemGrid.SelectedItem == null)
            {
                return;
            }

            var o = this.ItemGrid.SelectedItem as MyResLibraryItem;
            var db = AppHost.GetCurrent().GetDb();
            db.Delete(o);
            // After the local delete, the deletion is sent to the service keyed by user, library
            // and item; the result callback does nothing, and the grid is reloaded straight away.
            var body = new { UserId = AppHost.GetCurrent().GetLoginUser().userId, ResId = resLibary.ResId, ItemId = o.ItemId };
            CallService("ExecPrivateSql.Delete", body, delegate { }, null);

            ReadData();
        }

        private void CallbackOpenResLibraryEditor(string item)
        {
            switch (item)
            {
                case "ImportExcel":
                    ImportExcel();
                    break;
                case "ExportExcel":
                    ExportExcel();
                    break;
                case "AddOrUpdate":
                    AddOrUpdate();
                    break;
            }
        }

        private void AddOrUpdate()
        {
            AddResLibraryItemDialog frm = new AddResLibraryItemDialog(resLibary);
            if (frm.ShowDialog() == true)
            {
                ReadData();
            }
        }

        private void ImportExcel()
        {
            System.Windows.Forms.OpenFileDialog frm = new System.Windows.Forms.OpenFileDialog();
            frm.Filter = "Excel文件|*.xlsx";
            frm.Title = "选择excel文件";

            if (frm.ShowDialog() != System.Windows.Forms.DialogResult.OK)
            {
                return;
            }

            System.IO.FileStream File = null;
            try
            {
                File = System.IO.File.OpenRead(frm.FileName);

                XSSFWorkbook wk = new XSSFWorkbook(File);

                ISheet sheet = wk.GetSheetAt(0);
                sheet.GetRow(0);

                var db = AppHost.GetCurrent().GetDb();

                //读取已添加的题目
                var existList = db.Query<MyResLibraryItem>().Where(i => i.ResId == resLibary.ResId).ToList();
                // Keyed by ItemName; if several stored items share a name, only the first one is
                // kept and only it gets updated by the import.
                var dic = new Dictionary<string, MyResLibraryItem>();
                foreach (var exist in existList)
                {
                    if (!dic.ContainsKey(exist.ItemName))
                    {
                        dic.Add(exist.ItemName, exist);
                    }
                }

                var addList = new List<MyResLibraryItem>();
                var loginUserId = AppHost.GetCurrent().GetLoginUser().userId;
                // Row 0 holds the headers, and LastRowNum is the zero-based index of the last row,
                // so a header plus three data rows gives 3 and i runs 1 to 3. Rows whose first
                // cell is empty are skipped.
                for (int i = 1; i < sheet.LastRowNum + 1; i++)//第1行：标题
                {
                    var title = CellReader.GetArea(sheet, i, 0);
                    if (string.IsNullOrEmpty(title))
                    {
                        continue;
                    }

                    // Answer and the other text fields start as empty strings so the update branch
                    // below can tell whether the sheet supplied an answer.
                    var model = new MyResLibraryItem()
                    {
                        Answer = string.Empty,
                        CreateTime = DateTime.Now,
                        HoverTip = string.Empty,
                        ItemId = Guid.NewGuid().ToString(),
                        ItemName = title,
                        Mind = string.Empty,
                        ResId = resLibary.ResId,
                        SynchVersion = SyncClock.GetLocalSynchVersion(true),
                        UserId = loginUserId
                    };

                    //转换为json
                    var jc = new RowBuilder();
                    var pageWidth = 10d;
                    var pageHeight = 10d;
                    // Each row's layout starts with a root area of 10 by 10, then gets one area
                    // per column below.
                    jc.AddCYAreaProp(pageWidth, pageHeight);//添加一个csAreaProp到根节点

                    // In NPOI LastCellNum is one past the last cell index, so headers in columns 0
                    // to 2 give 3 and j runs 1 and 2; column 0 is the title read above.
                    for (int j = 1; j < sheet.GetRow(0).LastCellNum; j++)//第1列：标题
                    {
                        var header = CellReader.GetArea(sheet, 0, j);
                        // The area is added for every column, including columns with an empty
                        // header that are skipped next.
                        jc.AddCYAreaProp(pageWidth);

                        if (string.IsNullOrEmpty(header))
                        {
                            continue;
                        }

                        var area = CellReader.GetArea(sheet, i, j);
                        // The Answer and Ext1 to Ext4 headers only fill model fields and add
                        // nothing to the layout; any other header adds its cell text as content.
                        switch (header)
                        {
                            case "Answer":
                                model.Answer = area;
                                break;
                            case "Ext1":
                                model.Ext1 = area;
                                break;
                            case "Ext2":
                                model.Ext2 = area;
                                break;
                            case "Ext3":
                                model.Ext3 = area;
                                break;
                            case "Ext4":
                                model.Ext4 = area;
                                break;
                            default:
                                // Headers that start with "http" add the cell text without a title
                                // block and its spacing.
                                if (!header.StartsWith("http"))
                                {
                                    jc.AddCYTitleProp(header, 13, "宋体", 0, 330, true).AddCYAreaProp(10);
                                    jc.AddCYSpaceProp(7);
                                }
                                jc.AddCYTextProp(area, 12, "宋体", 0, 330, true).AddCYSpaceProp(10);
                                break;
                        }
                    }

                    model.Content = jc.ToJObject().ToString(Newtonsoft.Json.Formatting.None);

                    // Rows are matched to stored items by title; a match updates the stored item
                    // in place instead of inserting a new one.
                    if (dic.ContainsKey(title))
                    {
                        if (dic[title] != null)
                        {
                            var entity = dic[title];
                            // The entity is tracked before its fields change and is then saved
                            // with Update.
                            db.TrackEntity(entity);
                            entity.Content = model.Content;
                            // The stored answer is kept only when the sheet left Answer as the
                            // empty string set above; Ext fields are kept when the sheet value is
                            // null or empty.
                            entity.Answer = model.Answer != string.Empty ? model.Answer : entity.Answer;
                            entity.Ext1 = !string.IsNullOrEmpty(model.Ext1) ? model.Ext1 : entity.Ext1;
                            entity.Ext2 = !string.IsNullOrEmpty(model.Ext2) ? model.Ext2 : entity.Ext2;
                            entity.Ext3 = !string.IsNullOrEmpty(model.Ext3) ? model.Ext3 : entity.Ext3;
                            entity.Ext4 = !string.IsNullOrEmpty(model.Ext4) ? model.Ext4 : entity.Ext4;
                            entity.SynchVersion = SyncClock.GetLocalSynchVersion(true);
                            entity.UserId = loginUserId;
                            db.Update(entity);
                        }
                    }
                    else
                    {
                        addList.Add(model);
                        // The null entry marks the title as already queued, so a repeat of the
                        // same title later in the sheet is neither added again nor used for an
                        // update.
                        dic.Add(title, null);
                    }
                }

                File.Close();

                // New items are inserted together after the loop, so the completion message counts
                // only added items, not updated ones.
                db.InsertRange(addList);

                MessageHelper.Info("导入完成,新增" + addList.Count + "条");

                ReadData();
            }
            catch (Exception ex)
            {
                // Any failure is shown as a message; updates already saved row by row remain,
                // while rows queued in addList are not inserted if the failure comes before
                // InsertRange.
                MessageHelper.Info("导入出错:" + ex.Message);
            }
            finally
            {
                if (File != null)
                {
                    File.Close();
                }
            }
        }

        private void dg_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (ItemGrid.SelectedItem == null)
            {
                return;
            }

            var rowItem = ItemGrid.SelectedItem as MyResLibraryItem;

            this.DetailFrame.Visibility = Visibility.Visible;
            // Relies on the SearchResultView installed in UserControl_Loaded; items with empty
            // Content leave the view cleared.
            var senior = this.DetailFrame.Content as SearchResultView;
            senior.ClearResults();
            if (!string.IsNullOrEmpty(rowItem.Content)) senior.RenderEntries(Newtonsoft.Json.Linq.JObject.Parse(rowItem.Content));
        }

        private void OnBack(object sender, EventArgs e)
        {
            // Results are cleared before leaving the page through BackBase.
            if (this.DetailFrame.Content != null)
            {
                var senior = this.DetailFrame.Content as SearchResultView;
                senior.ClearResults();
            }
            this.BackBase();
        }

        private void ReadData()
        {
            this.resLibararyItems = AppHost.GetCurrent().GetDb().Query<MyResLibraryItem>().Where(i => i.ResId == this.resLibary.ResId).OrderBy(i => i.CreateTime).ToList();
            this.ItemGrid.ItemsSource = this.resLibararyItems;
        }

        private void txt_Find_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                var find = this.SearchBox.Text.Trim();

                // The search starts at the row after the current selection; with no selection
                // SelectedIndex is -1 and the search starts at 0. With 5 rows and row 4 selected,
                // index becomes 5 and is reset to 0. FindIndex only searches from index to the
                // end, so a match above the start point is not found, it returns -1, and the
                // selection stays.
                var index = this.ItemGrid.SelectedIndex + 1;
                if (index >= this.ItemGrid.Items.Count) index = 0;
                var index2 = this.resLibararyItems.FindIndex(index, delegate(MyResLibraryItem item)
                {
                    // string.Contains is case-sensitive; ItemName is always checked, and the Ext
                    // fields only when they are not null.
                    return item.ItemName.Contains(find) ||
                    (item.Ext1 != null && item.Ext1.Contains(find)) ||
                    (item.Ext2 != null && item.Ext2.Contains(find)) ||
                    (item.Ext3 != null && item.Ext3.Contains(find)) ||
                    (item.Ext4 != null && item.Ext4.Contains(find))
                    ;
                });

                if (index2 > -1)
                {
                    this.ItemGrid.SelectedIndex = index2;
                    // index2 comes from resLibararyItems but is valid for Items because that list
                    // is the grid's ItemsSource.
                    this.ItemGrid.ScrollIntoView(this.ItemGrid.Items[index2]);
                }
            }
        }

        private void TextBlock_MouseUp_1(object sender, MouseButtonEventArgs e)
        {
            System.Windows.Forms.SaveFileDialog frm = new System.Windows.Forms.SaveFileDialog();
            frm.FileName = "练习模板.xlsx";
            if (frm.ShowDialog() != System.Windows.Forms.DialogResult.OK)
            {
                return;
            }

            // File.Create overwrites any existing file at the chosen path with the full template
            // bytes.
            FileStream file = File.Create(frm.FileName);
            file.Write(TemplateData.GetResLibraryTemplate(), 0, TemplateData.GetResLibraryTemplate().Length);
            file.Close();
            file.Dispose();
        }

        private void ExportExcel()
        {
            System.Windows.Forms.SaveFileDialog saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            // The suggested file name is the library name plus a fixed suffix.
            saveFileDialog.FileName = resLibary.ResName + "模版.xlsx";
            if (saveFileDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
            {
                return;
            }

            //创建Excel文件的对象
            FileStream fs = File.Create(saveFileDialog.FileName);
            XSSFWorkbook wk = new XSSFWorkbook();

            #region 创建工作表1
            //添加一个Sheet
            ISheet Sheet = wk.CreateSheet();
            //给Sheet添加第一行
            IRow row = Sheet.CreateRow(0);
            //给第一行添加第一列
            row.CreateCell(0).SetCellValue("题干");

            //读取数据
            var dataList = AppHost.GetCurrent().GetDb().Query<MyResLibraryItem>().Where(i => i.ResId == resLibary.ResId).ToList();

            // Data starts at row 1 under the header in row 0; only ItemName goes into column 0, in
            // the order the query returns, which is not sorted by CreateTime as in ReadData.
            var index = 1;
            foreach (var data in dataList)
            {
                IRow r1 = Sheet.CreateRow(index);//第二行开始加入数据
                r1.CreateCell(0).SetCellValue(data.ItemName);
                index += 1;
            }

            #endregion

            // The workbook is written to the open stream before the workbook and stream are
            // closed.
            wk.Write(fs);//向打开的这个Excel文件中写入表单并保存。  
            wk.Close();//关闭excel
            fs.Close();
            fs.Dispose();

            MessageHelper.Info("导出完成");
        }
    }
}

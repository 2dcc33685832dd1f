/*
 * Creates or edits a resource library folder. The record passed to the constructor, or null for a
 * new one, decides what OnLoaded shows and whether OnOkClick inserts or updates. The type segment
 * picked in OnTypeSelected sets itemType, which is written only when a new record is created. OK
 * with a non-empty name saves through the DbSession from AppHost.hhv().hio() and closes with true;
 * Cancel closes with false.
 */
using FenvaVio.Plug.Model.Spirit4;
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace Dashboard
{
    public sealed partial class ResLibraryEditor : BaseWindow
    {
        public ResLibraryEditor()
        {
            this.InitializeComponent();
        }

        public ResLibraryEditor(MyResLibrary resLibrary)
        {
            this.resLibrary = resLibrary;
            this.InitializeComponent();
        }

        private void OnCancelClick(object sender, EventArgs e)
        {
            base.DialogResult = new bool?(false);
        }

        private void OnOkClick(object sender, EventArgs e)
        {
            // An empty trimmed name shows a message and keeps the dialog open.
            string text = this.NameBox.GetText().Trim();
            bool isEmpty = string.IsNullOrEmpty(text);
            if (isEmpty)
            {
                MessageBoxHelper.ShowMessage("资料夹名称不能为空");
                return;
            }
            DbSession defaultImp = AppHost.hhv().hio();
            bool flag = this.resLibrary == null;
            if (flag)
            {
                // A new record gets a GUID string as ResId, the name as both ResName and Title, an
                // empty Remark, "folder" as ResType and the current itemType, which is "noteBook"
                // unless a segment was chosen.
                this.resLibrary = new MyResLibrary();
                this.resLibrary.CreateTime = new DateTime?(DateTime.Now);
                this.resLibrary.IsEnable = new bool?(this.EnabledBox.IsChecked.GetValueOrDefault());
                this.resLibrary.Remark = string.Empty;
                this.resLibrary.ResId = Guid.NewGuid().ToString();
                this.resLibrary.ResName = text;
                this.resLibrary.Title = text;
                this.resLibrary.ResType = "folder";
                this.resLibrary.Sort = new int?(this.SortBox.Value);
                this.resLibrary.SynchVersion = new int?(TimeHelper.ady(true));
                this.resLibrary.ItemType = this.itemType;
                defaultImp.Insert<MyResLibrary>(this.resLibrary);
            }
            else
            {
                // The record is tracked before its fields change so that Update saves the changes;
                // only name, title, sort, enabled flag and SynchVersion are written, so type and
                // id stay as stored.
                defaultImp.TrackEntity(this.resLibrary);
                this.resLibrary.ResName = text;
                this.resLibrary.Title = text;
                this.resLibrary.Sort = new int?(this.SortBox.Value);
                this.resLibrary.IsEnable = new bool?(this.EnabledBox.IsChecked.GetValueOrDefault());
                this.resLibrary.SynchVersion = new int?(TimeHelper.ady(true));
                defaultImp.Update<MyResLibrary>(this.resLibrary);
            }
            base.DialogResult = new bool?(true);
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            bool flag = this.resLibrary != null;
            if (flag)
            {
                this.EnabledBox.IsChecked = this.resLibrary.IsEnable;
                // For an existing record the chooser shows its stored type and is set busy; the
                // update path does not write ItemType either.
                this.TypeChoice.SelectSegment(this.resLibrary.GetItemTypeName());
                this.TypeChoice.SetBusy(true);
                this.NameBox.SetText(this.resLibrary.ResName);
                // A Sort that is 0, negative or null leaves the box at its own value.
                bool flag2 = this.resLibrary.Sort.GetValueOrDefault() > 0;
                if (flag2)
                {
                    this.SortBox.Value = this.resLibrary.Sort.GetValueOrDefault();
                }
            }
        }

        private void OnTypeSelected(object sender, string name)
        {
            // Maps each segment label to its stored item type string; any other label leaves
            // itemType as it was.
            switch (name)
            {
                case "书切换":
                    this.itemType = "resflodbook";
                    break;
                case "笔记本":
                    this.itemType = "noteBook";
                    break;
                case "巩固计划":
                    this.itemType = "consolidatePlan";
                    break;
                case "场景复习":
                    this.itemType = "scenarReview";
                    break;
            }
        }

        private void OnEnabledClick(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Null means the dialog is creating a new record.
        /// </summary>
        private MyResLibrary resLibrary = null;

        private string itemType = "noteBook";
    }
}

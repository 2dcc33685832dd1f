/*
 * Collects a name for a new item in a resource library and, on save, inserts a MyResLibraryItem
 * row through the Chloe DbContext taken from AppHost. The library is passed to the constructor,
 * and only its ResId is used. Closing reports false and a successful save reports true through
 * DialogResult.
 */
using FenvaVio.Plug.Model.Spirit4;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.TextFormatting;

namespace Dashboard
{
    /// <summary>
    /// AddResLibraryItemDialog.xaml 的交互逻辑
    /// </summary>
    public sealed partial class AddResLibraryItemDialog : BaseWindow
    {
        FenvaVio.Plug.Model.Spirit4.MyResLibrary mrl = null;

        public AddResLibraryItemDialog()
        {
            InitializeComponent();
        }

        public AddResLibraryItemDialog(FenvaVio.Plug.Model.Spirit4.MyResLibrary m)
        {
            mrl = m;
            InitializeComponent();
        }

        private void AddResLibraryItemDialog_CloseBack(object sender, System.EventArgs e)
        {
            this.DialogResult = false;
        }

        private void AddResLibraryItemDialog_SaveBack(object sender, EventArgs e)
        {
            // Surrounding spaces are trimmed, so a blank entry counts as empty and only shows a
            // message, leaving the dialog open.
            string name = this.ItemNameBox.GetText().Trim();
            if (string.IsNullOrEmpty(name))
            {
                MessageBoxHelper.ShowMessage(Localizer.ut(-712815190));
                return;
            }

            Chloe.DbContext db = AppHost.hhv().hio();
            // Text fields other than the name start empty rather than null, and ItemId is a new
            // GUID string, so each save creates a distinct row.
            FenvaVio.Plug.Model.Spirit4.MyResLibraryItem mrli = new FenvaVio.Plug.Model.Spirit4.MyResLibraryItem();
            mrli.Answer = string.Empty;
            mrli.Content = string.Empty;
            mrli.CreateTime = DateTime.Now;
            mrli.HoverTip = string.Empty;
            mrli.ItemId = Guid.NewGuid().ToString();
            mrli.ItemName = name;
            mrli.Mind = string.Empty;
            mrli.ResId = mrl.ResId;
            mrli.SynchVersion = TimeHelper.ady(true);
            db.Insert(mrli);

            // Set only after the insert; for a dialog opened with ShowDialog this closes it and
            // hands true to the caller.
            this.DialogResult = true;
        }
    }
}

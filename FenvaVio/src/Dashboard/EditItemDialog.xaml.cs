/*
 * Dialog for editing a name and a value. The caller fills it through the Set methods, shows it
 * modally and, on a true result, reads the trimmed value back with GetDraftText. A draft set
 * before showing is copied into the value editor on load and opened for editing.
 */
using Chloe.SQLite;
using FenvaVio.Plug.Model.Spirit4;
using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;

namespace Dashboard
{
    /// <summary>
    /// EditItemDialog.xaml 的交互逻辑
    /// </summary>
    public sealed partial class EditItemDialog : BaseWindow
    {
        #region --方法--
        public void SetNameText(string sel)
        {
            NameEditor.Message = sel;
        }
        public string GetNameText()
        {
            return NameEditor.Message;
        }
        public void SetValueText(string sel)
        {
            ValueEditor.Placeholder = sel;
        }
        public string GetValueText()
        {
            return ValueEditor.Placeholder;
        }
        public void SetDraftText(string s)
        {
            _resname = s;
        }
        public string GetDraftText()
        {
            return _resname;
        }
        #endregion
        #region --UI动作--
       
        private void Cancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = false;
        }

        /// <summary>
        /// The trimmed text is stored as the draft before DialogResult is set, because setting
        /// DialogResult closes the modal dialog and the caller reads the draft once ShowDialog
        /// returns true.
        /// </summary>
        private void ensure_Click(object sender, EventArgs e)
        {
            var s = ValueEditor.GetText().Trim();
            SetDraftText(s);
            this.DialogResult = true;
        }
        #endregion

        /// <summary>
        /// Runs on Loaded: a draft set before showing goes into the value editor, opened for editing.
        /// </summary>
        private void evtChose(object sender, RoutedEventArgs e)
        {
            if (!string.IsNullOrEmpty(GetDraftText()))
            {
                ValueEditor.SetText(GetDraftText());
                ValueEditor.BeginEdit();
            }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _resname;


        public EditItemDialog()
        {
            InitializeComponent();
        }
    }
}

using FenvaVio.Plug.Enum;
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
    public sealed class ResLibraryEditor : BaseWindow, IComponentConnector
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
                this.resLibrary = new MyResLibrary();
                this.resLibrary.CreateTime = new DateTime?(DateTime.Now);
                this.resLibrary.IsEnable = new bool?(this.EnabledBox.IsChecked.GetValueOrDefault());
                this.resLibrary.Remark = string.Empty;
                this.resLibrary.ResId = Guid.NewGuid().ToString();
                this.resLibrary.ResName = text;
                this.resLibrary.Title = text;
                this.resLibrary.ResType = "folder";
                this.resLibrary.Sort = new int?(this.SortBox.SelectedPage);
                this.resLibrary.SynchVersion = new int?(TimeHelper.ady(true));
                this.resLibrary.ItemType = this.itemType;
                defaultImp.Insert<MyResLibrary>(this.resLibrary);
            }
            else
            {
                defaultImp.TrackEntity(this.resLibrary);
                this.resLibrary.ResName = text;
                this.resLibrary.Title = text;
                this.resLibrary.Sort = new int?(this.SortBox.SelectedPage);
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
                this.TypeChoice.SelectSegment(this.resLibrary.GetItemTypeName());
                this.TypeChoice.SetBusy(true);
                this.NameBox.SetText(this.resLibrary.ResName);
                bool flag2 = this.resLibrary.Sort.GetValueOrDefault() > 0;
                if (flag2)
                {
                    this.SortBox.SelectedPage = this.resLibrary.Sort.GetValueOrDefault();
                }
            }
        }

        private void OnTypeSelected(object sender, string name)
        {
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

        [DebuggerNonUserCode]
        [GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        public void InitializeComponent()
        {
            bool flag = this._contentLoaded;
            if (!flag)
            {
                this._contentLoaded = true;
                Uri resourceLocator = new Uri("/FenvaVio;component/贵妃霸/l1i11I1llII.g/l1i11I1llII.xaml", UriKind.Relative);
                Application.LoadComponent(this, resourceLocator);
            }
        }

        [DebuggerNonUserCode]
        [GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        internal Delegate CreateHandler(Type delegateType, string handler)
        {
            return Delegate.CreateDelegate(delegateType, this, handler);
        }

        [DebuggerNonUserCode]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        void IComponentConnector.Connect(int connectionId, object target)
        {
            switch (connectionId)
            {
                case 1:
                    this.EnabledBox = (CheckBox)target;
                    this.EnabledBox.Click += new RoutedEventHandler(this.OnEnabledClick);
                    break;
                case 2:
                    this.NameBox = (WordSearchBox)target;
                    break;
                case 3:
                    this.TypePanel = (StackPanel)target;
                    break;
                case 4:
                    this.TypeChoice = (InfoPanelControl)target;
                    this.TypeChoice.SegmentClick += this.OnTypeSelected;
                    break;
                case 5:
                    this.SortBox = (PageSelector)target;
                    break;
                case 6:
                    this.FirstButton = (ActionButton)target;
                    this.FirstButton.Clicked += new EventHandler(this.OnOkClick);
                    break;
                case 7:
                    this.SecondButton = (ActionButton)target;
                    this.SecondButton.Clicked += new EventHandler(this.OnCancelClick);
                    break;
                default:
                    this._contentLoaded = true;
                    break;
            }
        }

        internal CheckBox EnabledBox;

        internal WordSearchBox NameBox;

        internal StackPanel TypePanel;

        internal InfoPanelControl TypeChoice;

        internal PageSelector SortBox;

        internal ActionButton FirstButton;

        internal ActionButton SecondButton;

        private bool _contentLoaded;

        private MyResLibrary resLibrary = null;

        private string itemType = "noteBook";
    }
}

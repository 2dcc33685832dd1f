/*
 * Shows one resource library as a tile and reports the tile's actions to whoever has subscribed.
 * Bind copies the library's fields into the texts and badges and keeps the object, which
 * RefreshCount later reads again. The open, edit and remove labels each raise the same private
 * event, passing this tile and a different action string, so one handler can serve all three.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using FenvaVio.Plug;
using FenvaVio.Plug.Model.Spirit4;

namespace Dashboard
{
    /// <summary>
    /// 资源库列表项
    /// </summary>
    public partial class ResourceItemView : UserControl
    {
        /// <summary>
        /// Set by Bind or by the Resource setter; RefreshCount needs it set first.
        /// </summary>
        private FenvaVio.Plug.Model.Spirit4.MyResLibrary resource = null;
        private event FenvaVio.Plug.OnButtonClick buttonClick = null;// 点击事件

        public ResourceItemView()
        {
            InitializeComponent();
        }

        public MyResLibrary Resource
        {
            get
            {
                return this.resource;
            }
            set
            {
                // Replaces the object only; the texts change on the next Bind or RefreshCount.
                this.resource = value;
            }
        }

        /// <summary>
        /// 添加事件
        /// </summary>
        /// <param name="handler"></param>
        public void SubscribeClick(FenvaVio.Plug.OnButtonClick handler)
        {
            this.buttonClick += handler;
        }

        /// <summary>
        /// 移除事件
        /// </summary>
        /// <param name="handler"></param>
        public void UnsubscribeClick(FenvaVio.Plug.OnButtonClick handler)
        {
            this.buttonClick -= handler;
        }

        public void Bind(FenvaVio.Plug.Model.Spirit4.MyResLibrary library)
        {
            this.resource = library;
            this.NameText.Text = library.ResName;
            // A null or empty remark shows fallback text from Localizer.ut.
            this.RemarkText.Text = string.IsNullOrEmpty(library.Remark) ? Localizer.ut(-712813931) : library.Remark;
            // A null count shows as 0.
            this.CountText.Text = library.ItemCount.GetValueOrDefault().ToString();
            // A null IsEnable counts as disabled, so the disabled badge shows. Each of the four
            // type badges is set on every call, so rebinding hides the old type, and an ItemType
            // that matches none of them shows no badge.
            this.DisabledBadge.Visibility = library.IsEnable.GetValueOrDefault() ? Visibility.Collapsed : Visibility.Visible;
            // 类型判断
            this.FolderBadge.Visibility = (library.ItemType == Localizer.ut(-712776344) ? Visibility.Visible : Visibility.Collapsed);
            this.BookBadge.Visibility = (library.ItemType == Localizer.ut(-712786006) ? Visibility.Visible : Visibility.Collapsed);
            this.ImageBadge.Visibility = (library.ItemType == Localizer.ut(-712816003) ? Visibility.Visible : Visibility.Collapsed);
            this.TextBadge.Visibility = (library.ItemType == Localizer.ut(-712816009) ? Visibility.Visible : Visibility.Collapsed);
            // Bind only ever turns EditLabel on, and the markup starts it collapsed, so it appears
            // only for the matching user type.
            if (AppHost.hhv().hid().userType == Localizer.ut(-712814077))
            {
                this.EditLabel.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// 刷新词条数量
        /// </summary>
        public void RefreshCount()
        {
            // Reads the same object again, so the caller must update its ItemCount first; a null
            // count still shows 0.
            this.CountText.Text = this.Resource.ItemCount.GetValueOrDefault().ToString();
        }
        /// <summary>
        /// 格子详情
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnOpenClick(object sender, MouseButtonEventArgs e)
        {
            // Handlers get this tile plus an action string, and the three labels differ only in
            // that string. Marking the MouseDown handled stops it from reaching the tile's parent.
            if (this.buttonClick != null)
            {
                this.buttonClick(this, Localizer.ut(-712817065));
            }
            e.Handled = true;
        }
        /// <summary>
        /// 编辑视图
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnEditClick(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
            if (this.buttonClick != null)
            {
                this.buttonClick(this, Localizer.ut(-712815596));
            }
        }
        /// <summary>
        /// 删除视图
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnRemoveClick(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
            if (this.buttonClick != null)
            {
                this.buttonClick(this, Localizer.ut(-712817060));
            }
        }
    }
}

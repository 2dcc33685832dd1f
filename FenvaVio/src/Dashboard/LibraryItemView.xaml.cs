/*
 * A card for one word library. SetLibrary stores the library and shows its name and entry count,
 * RefreshLabels redraws those labels from the stored library, and ShowDisabled greys the status
 * button and marks it as downloaded. A click on the status button calls every handler added with
 * AddActivated and passes the card as sender, so a handler can read its Library. The handlers are
 * kept in one delegate field, which AddActivated and RemoveActivated change with a
 * compare-and-swap loop.
 */
namespace Dashboard
{
    using System;
    using System.CodeDom.Compiler;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Linq;
    using System.Threading;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Markup;
    using System.Windows.Media;

    /// <summary>
    /// 远程词典卡片
    /// </summary>
    public sealed partial class LibraryItemView : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// 词典数据
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private FenvaVio.Plug.Model.Res.WordLibraryInfo library;

        /// <summary>
        /// 词库数据库
        /// </summary>
        public FenvaVio.Plug.Model.Res.WordLibraryInfo Library
        {
            get
            {
                return library;
            }
            set
            {
                library = value;
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private EventHandler activated=null;

        public LibraryItemView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 事件
        /// </summary>
        /// <param name="value"></param>
        public void AddActivated(EventHandler value)
        {
            CombineActivated(value);
        }

        /// <summary>
        /// 事件
        /// </summary>
        /// <param name="value"></param>
        public void RemoveActivated(EventHandler value)
        {
            RemoveActivatedHandler(value);
        }

        /// <summary>
        /// 设置下载事件
        /// </summary>
        /// <param name="value"></param>
        private void CombineActivated(EventHandler value)
        {
            // Builds the combined delegate from the value it read and stores it only if the field
            // still holds that value. CompareExchange returns what the field held, so if another
            // thread changed it in between, the loop tries again with the newer delegate.
            // Combining with a null field yields just value.
            EventHandler eventHandler = this.activated;
            EventHandler previous;
            do
            {
                previous = eventHandler;
                EventHandler value2 = (EventHandler)Delegate.Combine(previous, value);
                eventHandler = Interlocked.CompareExchange<EventHandler>(ref this.activated, value2, previous);
            }
            while (eventHandler != previous);
        }

        /// <summary>
        /// 移除下载事件
        /// </summary>
        /// <param name="value"></param>
        private void RemoveActivatedHandler(EventHandler value)
        {
            EventHandler eventHandler = this.activated;
            EventHandler previous;
            do
            {
                previous = eventHandler;
                // Removing a handler that is not in the list leaves the delegate unchanged;
                // removing the last one leaves null, which OnStatusButtonClick treats as having no
                // handlers.
                EventHandler value2 = (EventHandler)Delegate.Remove(previous, value);
                eventHandler = Interlocked.CompareExchange<EventHandler>(ref this.activated, value2, previous);
            }
            while (eventHandler != previous);
        }

        /// <summary>
        /// 设置
        /// </summary>
        /// <param name="model"></param>
        public void SetLibrary(FenvaVio.Plug.Model.Res.WordLibraryInfo model)
        {
            this.Library = model;
            this.nameText.Text = model.LibraryName;
            this.countText.Text = "词条量\t" + model.WordNum;

            // Compares the exact runtime type, so a subclass of OnlineLibraryInfo does not match;
            // for any other type the button keeps the text it already had.
            if (model.GetType().Equals(typeof(FenvaVio.Plug.Model.Res.OnlineLibraryInfo)))
            {
                this.statusButton.Text = "删除";
            }
        }

        /// <summary>
        /// 开启淡色按钮
        /// </summary>
        public void ShowDisabled()
        {
            // FindResource throws if the key is missing; the as cast gives null if the resource is
            // not a SolidColorBrush.
            this.statusButton.BackgroundColor = FindResource("detail_card_InstalledButtonBackground") as SolidColorBrush;
            this.statusButton.IsEnabled = false;
            this.statusButton.Text = "已下载";
        }

        /// <summary>
        /// 设置
        /// </summary>
        public void RefreshLabels()
        {
            // Reads the stored Library, so SetLibrary must have run first.
            this.nameText.Text = this.Library.LibraryName;
            this.countText.Text = "词条量\t" + this.Library.WordNum;
        }

        private void OnStatusButtonClick(object sender, EventArgs e)
        {
            if (activated != null)
            {
                activated(this, e);
            }
        }
    }
}

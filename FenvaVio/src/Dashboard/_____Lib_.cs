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
    /// 词典卡片
    /// </summary>
    public sealed partial class DictRootView : System.Windows.Controls.UserControl
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private FenvaVio.Plug.Model.Local.MdDictRoot dictRoot;

        /// <summary>
        /// 绑定数据
        /// </summary>
        /// <param name="root"></param>
        public void SetRoot(FenvaVio.Plug.Model.Local.MdDictRoot root)
        {
            dictRoot = root;
        }

        /// <summary>
        /// 获取绑定数据
        /// </summary>
        public FenvaVio.Plug.Model.Local.MdDictRoot GetRoot()
        {
            return dictRoot;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private FenvaVio.Plug.OnButtonClick buttonClick = null;

        /// <summary>
        /// 定义事件
        /// </summary>
        /// <param name="click"></param>
        public void AddClickHandler(FenvaVio.Plug.OnButtonClick click)
        {
            CombineClick(click);
        }


        /// <summary>
        /// 定义事件
        /// </summary>
        /// <param name="click"></param>
        public void RemoveClickHandler(FenvaVio.Plug.OnButtonClick click)
        {
            RemoveClick(click);
        }

        /// <summary>
        /// 定义事件
        /// </summary>
        /// <param name="click"></param>
        private void CombineClick(FenvaVio.Plug.OnButtonClick click)
        {
            FenvaVio.Plug.OnButtonClick onButtonClick = buttonClick;
            FenvaVio.Plug.OnButtonClick previous;
            do
            {
                previous = onButtonClick;
                FenvaVio.Plug.OnButtonClick value = (FenvaVio.Plug.OnButtonClick)Delegate.Combine(previous, click);
                onButtonClick = Interlocked.CompareExchange<FenvaVio.Plug.OnButtonClick>(ref this.buttonClick, value, previous);
            }
            while (onButtonClick != previous);
        }

        /// <summary>
        /// 定义事件
        /// </summary>
        /// <param name="click"></param>
        private void RemoveClick(FenvaVio.Plug.OnButtonClick click)
        {
            FenvaVio.Plug.OnButtonClick onButtonClick = buttonClick;
            FenvaVio.Plug.OnButtonClick previous;
            do
            {
                previous = onButtonClick;
                FenvaVio.Plug.OnButtonClick value = (FenvaVio.Plug.OnButtonClick)Delegate.Remove(previous, click);
                onButtonClick = Interlocked.CompareExchange<FenvaVio.Plug.OnButtonClick>(ref this.buttonClick, value, previous);
            }
            while (onButtonClick != previous);
        }

        public DictRootView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 显示内容
        /// </summary>
        /// <param name="root"></param>
        public void ShowRoot(FenvaVio.Plug.Model.Local.MdDictRoot root)
        {
            SetRoot(root);
            rootTypeText.Text = root.RootTypeStr;
            rootNameText.Text = root.RootName;

            string[] describe = root.Describe.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);

            //清除后重绘制
            describePanel.Children.Clear();
            foreach (var txt in describe)
            {
                TextBlock block = new TextBlock();
                block.Text = txt;
                block.Margin = new Thickness(0.0, 2.0, 0.0, 0.0);
                describePanel.Children.Add(block);
            }

            //时间显示
            if (string.IsNullOrEmpty(root.ReviewTime) || DateTime.Parse(root.ReviewTime) < DateTime.Now)
            {
                reviewText.Text = "请复习";
            }
            else
            {
                //显示时间
                if (DateTime.Parse(root.ReviewTime).Date > DateTime.Now.Date)
                {
                    //明天的
                    reviewText.Text = "下次复习安排在" + DateTime.Parse(root.ReviewTime).ToString("yyyy-MM-dd") + "日";
                }
                else
                {
                    //今天看的
                    TimeSpan timeSpan = DateTime.Parse(root.ReviewTime).Subtract(DateTime.Now);
                    reviewText.Text = string.Format("下次复习还有{0}小时{1}分钟", timeSpan.Hours, timeSpan.Minutes);
                }
            }

        }

        /// <summary>
        ///  渲染 绘制进度条
        /// </summary>
        /// <param name="dc"></param>
        protected override void OnRender(DrawingContext dc)
        {
            base.OnRender(dc);

            float count = (float)GetRoot().ReviewCount / 25f;

            double wherWidth = this.progressTrack.ActualWidth; ;
            this.progressBar.Width = wherWidth * count;

        }

        /// <summary>
        /// 鼠标按下事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ActionText_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (buttonClick != null)
            {
                buttonClick(this, "鼠标左键入下");
            }
        }
    }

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
            this.statusButton.BackgroundColor = FindResource("detail_card_InstalledButtonBackground") as SolidColorBrush;
            this.statusButton.IsEnabled = false;
            this.statusButton.Text = "已下载";
        }

        /// <summary>
        /// 设置
        /// </summary>
        public void RefreshLabels()
        {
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

    public sealed partial class LibraryListPage : PageBase
    {
        private int pageIndex = 1;

        /// <summary>
        /// 每页显示的数量
        /// </summary>
        private int pageSize = 15;

        /// <summary>
        /// 数据库数据
        /// </summary>
        private List<FenvaVio.Plug.Model.Res.WordLibraryInfo> allLibraries = new List<FenvaVio.Plug.Model.Res.WordLibraryInfo>();

        /// <summary>
        /// 显示数据库数据
        /// </summary>
        private List<FenvaVio.Plug.Model.Res.WordLibraryInfo> shownLibraries = new List<FenvaVio.Plug.Model.Res.WordLibraryInfo>();

        /// <summary>
        /// 记录已经安装的
        /// </summary>
        private Dictionary<string, FenvaVio.Plug.Model.Spirit4.WordLibrary> installed = new Dictionary<string, FenvaVio.Plug.Model.Spirit4.WordLibrary>();

        public LibraryListPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 创建下载列表
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            //创建数据文件管理上下文
            using (DbSession o = AppHost.GetCurrent().OpenResourceDb())
            {
                using (DbSession o2 = AppHost.GetCurrent().OpenUserDb())
                {
                    //整个列表
                    this.allLibraries = o.Query<FenvaVio.Plug.Model.Res.WordLibraryInfo>().OrderBy(x => x.CreateTime).ToList();

                    this.installed = o2.Query<FenvaVio.Plug.Model.Spirit4.WordLibrary>().ToList().ToDictionary(x => x.LibraryId);


                    //共选择赋值
                    this.shownLibraries = allLibraries;

                    //分页回调
                    this.pager.SetPageChanged(ShowPage);

                    //渲染第一页
                    ResetPages();
                }
            }
        }
        /// <summary>
        /// 渲染一页
        /// </summary>
        /// <param name="page"></param>
        private void ShowPage(int page)
        {
            List<FenvaVio.Plug.Model.Res.WordLibraryInfo> list = this.shownLibraries.Skip((page - 1) * this.pageSize).Take(this.pageSize).ToList();

            // The cards are filled after the panel holds them; the callback runs only for new cards.
            PanelLoader.EnsureChildren<WordLibraryCard2>(this.cardPanel, list.Count, (_) => { });
            {
                for (int i = 0; i < list.Count; i++)
                {
                    WordLibraryCard2 card = (this.cardPanel.Children[i] as WordLibraryCard2);

                    //生成数据
                    card.SetLibrary(list[i]);

                    //是否已经安装了
                    card.SetMode(this.installed.ContainsKey(list[i].LibraryId) ? 1 : 0);
                }
            }
        }

        private void ResetPages()
        {
            this.pager.Reset(this.pageSize, this.shownLibraries.Count);

            this.ShowPage(1);
        }

        private void OnFilterSegmentClick(object sender, string text)
        {
            switch (text)
            {
                case "全部":
                    this.shownLibraries = this.allLibraries;
                    break;
                case "新添加":
                    this.shownLibraries = this.allLibraries.Where(x => x.IsNew == 1).OrderBy(x => x.CreateTime).ToList();
                    break;
                case "词库":
                    this.shownLibraries = this.allLibraries.Where(x => x.SpecialType == ((int)FenvaVio.Plug.SpecialType.词库)).OrderBy(x => x.CreateTime).ToList();
                    break;
                case "引用":
                    this.shownLibraries = this.allLibraries.Where(x => x.SpecialType == ((int)FenvaVio.Plug.SpecialType.引用)).OrderBy(x => x.CreateTime).ToList();
                    break;
                case "组合":
                    this.shownLibraries = this.allLibraries.Where(x => x.SpecialType == ((int)FenvaVio.Plug.SpecialType.组合)).OrderBy(x => x.CreateTime).ToList();
                    break;
                case "在线":
                    this.shownLibraries = this.allLibraries.Where(x => x.SpecialType == ((int)FenvaVio.Plug.SpecialType.在线)).OrderBy(x => x.CreateTime).ToList();
                    break;
                case "本地":
                    this.shownLibraries = this.allLibraries.Where(x => x.SpecialType == ((int)FenvaVio.Plug.SpecialType.本地)).OrderBy(x => x.CreateTime).ToList();
                    break;
            }

            ResetPages();
        }
    }
  
    public sealed partial class TimeSlotCard : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// 资源地址
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string resourcePath;

        /// <summary>
        /// 分钟原始数据
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string hourText;

        public TimeSlotCard()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 设置名字
        /// </summary>
        /// <param name="value"></param>
        public void SetText(string value)
        {
            this.valueText.Text = value;
        }

        /// <summary>
        /// 获取名字
        /// </summary>
        public string GetText()
        {
            var value = this.valueText.Text;
            return value;
        }

        /// <summary>
        /// 设置资源地址
        /// </summary>
        /// <param name="value"></param>
        public void SetTitle(string value)
        {
            this.resourcePath = value;
        }

        /// <summary>
        /// 获取资源地址
        /// </summary>
        public string GetTitle()
        {
            return this.resourcePath;
        }

        /// <summary>
        /// 原始数据
        /// </summary>
        public string Hour
        {
            get
            {
                return this.hourText;
            }
            set
            {
                this.hourText = value;
            }
        }

        /// <summary>
        /// 设置为红色
        /// </summary>
        public void MarkAlert()
        {
            this.frame.Background = Brushes.Red;
        }
    }
}

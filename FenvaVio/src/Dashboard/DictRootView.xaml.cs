/*
 * Shows one dictionary root as a card. ShowRoot stores the root and fills the type, name,
 * description lines and review-time text. OnRender reads the stored root to size the progress bar,
 * so a root must be set before the control renders. A mouse-down on the action text calls the
 * handlers added through AddClickHandler.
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

        /// <summary>
        /// The handler chain ActionText_MouseDown calls; it is null while no handler is added.
        /// </summary>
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
                // CompareExchange stores the combined chain only if the field still holds
                // previous; otherwise it returns the newer value and the loop combines again from
                // that, so no handler added at the same time is lost.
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
                // Delegate.Remove drops the last matching entry; with no match the chain is
                // unchanged, and removing the only handler leaves null.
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
            // Storing the root first lets OnRender and GetRoot see it.
            SetRoot(root);
            rootTypeText.Text = root.RootTypeStr;
            rootNameText.Text = root.RootName;

            // Only CRLF splits lines, so a lone newline stays inside one line, and blank lines are
            // dropped before the panel is rebuilt.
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
                // An empty review time or one that has already passed shows the prompt to review;
                // DateTime.Parse throws on text that is not a date.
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
                    // This branch is only reached when the review time is later today, so hours
                    // and minutes cover the whole wait: now 10:15 and review at 13:45 give 3 and
                    // 30.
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

            // The fraction of 25 reviews done: 10 reviews give 0.4, and on a 200-wide track the
            // bar is 80 wide.
            float count = (float)GetRoot().ReviewCount / 25f;

            double wherWidth = this.progressTrack.ActualWidth; ;
            // ActualWidth is 0 before the first layout pass, so the bar only gets its width on a
            // later render.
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
                // Every handler in the chain gets this control and the fixed text.
                buttonClick(this, "鼠标左键入下");
            }
        }
    }
}

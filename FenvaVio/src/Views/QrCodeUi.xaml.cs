/*
 * Shows one card: its name, its remark, a message about when it can next be reviewed, and a fill
 * bar sized by its review count. ShowCard stores the card through SetCard, and OnRender reads it
 * back, so a card must be set before the control renders. A double-click and the context-menu
 * items raise one private event, each with its own string code: "0" for double-click, "30" for
 * edit, "31" for delete and "1" for reset. Outside code attaches through SubscribeButtonClick.
 */
namespace Views
{
    using System;
    using System.Diagnostics;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;

    /// <summary>
    /// QrCodeUi.xaml 的交互逻辑
    /// </summary>
    public sealed partial class CardView : UserControl
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private FenvaVio.Plug.Model.Local.MdCardInfo card = null;
        
        /// <summary>
        /// 构造器
        /// </summary>
        public CardView()
        {
          InitializeComponent();
        }
        
        /// <summary>
        /// Private event shared by every click handler below. Subscribers tell actions apart by the
        /// string code.
        /// </summary>
        private event FenvaVio.Plug.OnButtonClick CLeftClick;
        
        /// <summary>
        /// 设置卡片
        /// </summary>
        /// <param name="card"></param>
        public void SetCard(FenvaVio.Plug.Model.Local.MdCardInfo card)
        {
            this.card = card;
        }
        
        /// <summary>
        /// 获取卡片
        /// </summary>
        public FenvaVio.Plug.Model.Local.MdCardInfo GetCard()
        {
            return card;
        }
        
        /// <summary>
        /// 添加外部事件
        /// </summary>
        /// <param name="function"></param>
        public void SubscribeButtonClick(FenvaVio.Plug.OnButtonClick function)
        {
            CLeftClick += function;
        }

        /// <summary>
        /// 卸载外部事件
        /// </summary>
        /// <param name="function"></param>
        public void UnsubscribeButtonClick(FenvaVio.Plug.OnButtonClick function)
        {
            CLeftClick -= function;
        }
        
        /// <summary>
        /// 加载卡片
        /// </summary>
        /// <param name="data"></param>
        public void ShowCard(FenvaVio.Plug.Model.Local.MdCardInfo data)
        {
            SetCard(data);
            cardNameText.Text = data.CardName;
            remarkText.Text = data.Remark;
            // Three cases apply. A review time already past shows a review-later message. A time
            // on a later date shows the long date. A time later today shows the hours and minutes
            // left. For example, at 10:00 a review at 13:25 gives 3 hours 25 minutes.
            if (data.ReviewTime < DateTime.Now)
            {
                reviewTimeText.Text = "稍后复习";
            }
            else if (data.ReviewTime.Date > DateTime.Now.Date)
            {
                reviewTimeText.Text = "下次复习:" + data.ReviewTime.ToString("D") + "";
            }
            else
            {
                TimeSpan TimeGap = data.ReviewTime.Subtract(DateTime.Now);
                reviewTimeText.Text = string.Format("{0}小时{1}分钟后可复习", TimeGap.Hours.ToString(), TimeGap.Minutes.ToString());
            }
        }

        /// <summary>
        /// 当元素将要被呈现时 发生
        /// </summary>
        /// <param name="drawingContext"></param>
        protected override void OnRender(DrawingContext drawingContext)
        {
            base.OnRender(drawingContext);
            // The float divisor avoids integer truncation. For example, 10 reviews on a 200-wide
            // track give 0.4, so the fill is 80 wide.
            var value = GetCard().ReviewCount / 25.0f;
            var width = progressTrackBorder.ActualWidth;
            progressFillBorder.Width = width * value;
        }
        
        /// <summary>
        /// 左键双击
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CardDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // With no subscribers the action is ignored.
            if (CLeftClick != null)
            {
                this.CLeftClick(this, "0");
            }
        }
        
        /// <summary>
        /// 右键菜单修改
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void EditMenuClick(object sender, MouseButtonEventArgs e)
        {
            if (CLeftClick != null)
            {
                this.CLeftClick(this, "30");
            }
        }
        
        /// <summary>
        /// 右键删除
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DeleteMenuClick(object sender, MouseButtonEventArgs e)
        {
            if (CLeftClick != null)
            {
                this.CLeftClick(this, "31");
            }
        }
        
        /// <summary>
        /// 右键重置
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ResetMenuClick(object sender, MouseButtonEventArgs e)
        {
            if (CLeftClick != null)
            {
                this.CLeftClick(this, "1");
            }
        }
    }
}

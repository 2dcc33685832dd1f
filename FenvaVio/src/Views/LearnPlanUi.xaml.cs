/*
 * Shows one learning plan. ShowPlan stores the plan, makes it the data context and fills the text
 * fields, joining the plan's time intervals into one line. The start and reset links raise a
 * shared click event with "1" and "0". Because that event is private, outside code attaches and
 * detaches through the subscribe methods. The two progress setters write straight into their
 * controls.
 */
namespace Views
{
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Text;
    using System.Windows.Controls;
    using System.Windows.Input;
    
    /// <summary>
    /// LearnPlanUi.xaml 的交互逻辑
    /// </summary>
    public sealed partial class LearnPlanView : UserControl
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private FenvaVio.Plug.Model.Spirit4.LearnPlan plan = null;
        
        /// <summary>
        /// Private event, reached only through SubscribeButtonClick and UnsubscribeButtonClick.
        /// </summary>
        private event FenvaVio.Plug.OnButtonClick ButtonClick;
        
        /// <summary>
        /// 构造器
        /// </summary>
        public LearnPlanView()
        {
            InitializeComponent();
        }
        
        public FenvaVio.Plug.Model.Spirit4.LearnPlan Plan
        {
            get { return plan; } set { plan = value; }
        }
        
        public void SubscribeButtonClick(FenvaVio.Plug.OnButtonClick function)
        {
            ButtonClick += function;
        }
        
        public void UnsubscribeButtonClick(FenvaVio.Plug.OnButtonClick function)
        {
            ButtonClick -= function;
        }
        
        /// <summary>
        /// 加载数据源
        /// </summary>
        /// <param name="plan"></param>
        public void ShowPlan(FenvaVio.Plug.Model.Spirit4.LearnPlan plan)
        {
            Plan = plan;
            this.DataContext = plan;
            // CreateTime and IsEnable are read through .Value, so both must be set. Otherwise
            // ShowPlan throws InvalidOperationException.
            createTimeText.Text = plan.CreateTime.Value.ToString("yyyy-MM-dd HH:mm");
            dayGoalText.Text = plan.DayGoalNum.ToString();
            enabledText.Text = plan.IsEnable.Value ? "已启用" : "已暂停";
            planNameText.Text = plan.PlanName;
            libraryNameText.Text = plan.LibraryName;

            // ShowTimes holds a JSON array of intervals. Each interval becomes "start-end", and
            // the parts are joined by commas with no spaces. For example, two intervals give
            // "08:00-09:00,20:00-21:00".
            var planTimes = Newtonsoft.Json.JsonConvert.DeserializeObject<List<FenvaVio.Plug.Model.Other.TimeInterval>>(plan.ShowTimes);
            var timeStrs = new StringBuilder();
            foreach (var item in planTimes)
            {
                if (timeStrs.Length > 0)
                {
                    timeStrs.Append(",");
                }
                timeStrs.Append(item.StartTime + "-" + item.EndTime);
            }
            showTimesText.Text = timeStrs.ToString();
        }

        private void StartLinkMouseDown(object sender, MouseButtonEventArgs e)
        {
            // With no subscribers the click is ignored.
            if (ButtonClick != null)
            {
                this.ButtonClick(this, "1");
            }
        }
        
        private void ResetLinkMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (ButtonClick != null)
            {
                this.ButtonClick(this, "0");
            }
        }
        
        /// <summary>
        /// 进度值
        /// </summary>
        /// <param name="score"></param>
        public void SetProgressValue(int score)
        {
            // The integer score is widened to the double the progress bar takes.
            progressBar.Value = (double)score;
        }
        
        public void SetDailyProgress(double score)
        {
            dailyProgressControl.Value = score;
        }
    }
}

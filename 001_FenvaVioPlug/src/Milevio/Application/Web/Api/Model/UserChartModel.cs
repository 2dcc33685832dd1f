using System.Collections.Generic;

namespace Milevio.Application.Web.Api.Model
{
    public class UserChartModel
    {
        /// <summary>
        /// Only these three start non-null; ReviewPoint and ListStatistic stay null until assigned.
        /// </summary>
        public UserChartModel()
        {
            ReviewInfo = new ReviewChart();
            ListLevel = new List<LevelChart>();
            ListAvgForget = new List<double>();
        }

        public ReviewChart ReviewInfo { get; set; }
        public List<LevelChart> ListLevel { get; set; }
        public List<double> ListAvgForget { get; set; }

        /// <summary>
        /// 按回顾阶段统计回顾情况
        /// </summary>
        public Dictionary<string, int> ReviewPoint { get; set; }

        public List<FenvaVio.Plug.Model.Net.UserStatistic> ListStatistic { get; set; }
    }
    /// <summary>
    /// 回顾情况
    /// </summary>
    public class ReviewChart
    {
        /// <summary>
        /// 当前需要回顾的总数
        /// </summary>
        public int TotalReviewNum { get; set; }
        /// <summary>
        /// 当前已回顾的数量
        /// </summary>
        public int TodayReviewNum { get; set; }
        /// <summary>
        /// 回顾进展
        /// </summary>
        public double Rate
        {
            get
            {
                // Guard keeps an empty schedule at 0 instead of dividing by zero.
                if(TotalReviewNum > 0)
                {
                    // Percent, not capped: 12 done of 40 due gives 30, and more done than due
                    // gives over 100.
                    return (double)TodayReviewNum / TotalReviewNum * 100;
                }                
                return 0;
            }
        }
    }
    /// <summary>
    /// 等级分布情况
    /// </summary>
    public class LevelChart
    {
        /// <summary>
        /// 难度描述
        /// </summary>
        public string LevelName { get; set; }
        /// <summary>
        /// 数量
        /// </summary>
        public int LevelNum { get; set; }
    }
}

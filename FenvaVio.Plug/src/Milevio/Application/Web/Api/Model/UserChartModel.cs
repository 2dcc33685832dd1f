/*
 * Groups the chart data for one user: a review summary, per-level entries, average forget values,
 * per-stage review counts and statistic entries.
 */
using System.Collections.Generic;

namespace Milevio.Application.Web.Api.Model
{
    public class UserChartModel
    {
        /// <summary>
        /// ReviewInfo, ListLevel and ListAvgForget are created here so they start empty, not null.
        /// ReviewPoint and ListStatistic are not set and stay null until a caller assigns them.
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

        public List<StatisticChart> ListStatistic { get; set; }
    }
}

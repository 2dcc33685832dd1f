using System.Collections.Generic;


namespace Milevio.Application.Web.Api.Model
{
    public class UserChartModel
    {
        /// <summary>
        /// Only ReviewInfo, ListLevel and ListAvgForget are created here. ReviewPoint and
        /// ListStatistic stay null until a caller assigns them.
        /// </summary>
        public UserChartModel()
        {
            this.ReviewInfo = new ReviewChart();
            this.ListLevel = new List<LevelChart>();
            this.ListAvgForget=new List<double>();
        }


        /// <summary>
        /// 复习情况
        /// </summary>
        public ReviewChart ReviewInfo { get; set; }

        /// <summary>
        /// 各等级词数
        /// </summary>
        public List<LevelChart> ListLevel { get; set; }

        /// <summary>
        /// 词本平均忘记数(0->最高等级)
        /// </summary>
        public List<double> ListAvgForget { get; set; }

        /// <summary>
        /// 各词本复习节点分布
        /// </summary>
        public Dictionary<string, int> ReviewPoint { get; set; }

        /// <summary>
        /// 历史统计数据
        /// </summary>
        public List<FenvaVio.Plug.Model.Net.UserStatistic> ListStatistic { get; set; }

    }
}

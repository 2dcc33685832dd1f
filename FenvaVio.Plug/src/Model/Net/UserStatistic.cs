/*
 * A row keyed by RowId holding a user's nullable new, remembered and forgotten counts for a
 * StatisticDate.
 */
using System;

namespace FenvaVio.Plug.Model.Net
{
    /// <summary>
    /// 用户学习之后插入统计结果，用于提交到服务器进行统计结果合并
    /// </summary>
    public class UserStatistic
    {
        public string RowId { get; set; }
        public string UserId { get; set; }
        public DateTime? StatisticDate { get; set; }

        public int? NewCount { get; set; }
        public int? RememberCount { get; set; }
        public int? ForgetCount { get; set; }


    }
}

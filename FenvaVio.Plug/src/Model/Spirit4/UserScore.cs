using Chloe.Annotations;
using System;

namespace FenvaVio.Plug.Model.Spirit4
{
    /// <summary>
    /// 用户学习分析（每天一条统计信息）
    /// </summary>
    [Table("UserScore")]
    public class UserScore
    {
        /// <summary>
        /// 行ID，主键
        /// </summary>
		[Column(IsPrimaryKey = true)]
		public string RowId { get; set; }
        /// <summary>
        /// 统计日期
        /// </summary>
        public DateTime? StatisticDate { get; set; }
        /// <summary>
        /// 学习成绩
        /// </summary>
        public int? Score { get; set; }

        /// <summary>
        /// 同步版本号
        /// </summary>
        public int? SynchVersion { get; set; }

        /// <summary>
        /// Not stored in the table; kept in memory alongside the row only.
        /// </summary>
        [NotMapped]
        public string UserId { get; set; }
    }
}

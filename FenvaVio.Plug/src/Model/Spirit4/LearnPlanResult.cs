using Chloe.Annotations;
using System;

namespace FenvaVio.Plug.Model.Spirit4
{
    /// <summary>
    /// 背词计划记录表
    /// </summary>
    [Table("LearnPlanResult")]
    public class LearnPlanResult
    {
        /// <summary>
        /// 主键
        /// </summary>
	    [Column(IsPrimaryKey = true)]
		public string ResultId { get; set; }

        /// <summary>
        /// 背词计划ID
        /// </summary>
        public string PlanId { get; set; }

        /// <summary>
        /// 选中的词库条目ID
        /// </summary>
        public string WordId { get; set; }

        /// <summary>
        /// 词条
        /// </summary>
        public string Word { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime? CreateTime { get; set; }

        /// <summary>
        /// 同步版本号
        /// </summary>
        public int? SynchVersion { get; set; }

        /// <summary>
        /// 用户ID
        /// </summary>
        [NotMapped]
        public string UserId { get; set; }
    }
}

using Chloe.Annotations;
using System;

namespace FenvaVio.Plug.Model.Spirit4
{
    /// <summary>
    /// 背词计划
    /// </summary>
    [Table("LearnPlan")]
    public class LearnPlan
    {
        /// <summary>
        /// 背词计划ID
        /// </summary>
	    [Column(IsPrimaryKey=true)]
		public string PlanId { get; set; }

        /// <summary>
        /// 计划名称
        /// </summary>
        public string PlanName { get; set; }

        /// <summary>
        /// 关联的词库ID
        /// </summary>
        public string LibraryId { get; set; }

        /// <summary>
        /// 词库名称
        /// </summary>
        public string LibraryName { get; set; }

        /// <summary>
        /// 每天学习目标
        /// </summary>
        public int? DayGoalNum { get; set; }

        /// <summary>
        /// 是否启用
        /// </summary>
        public bool? IsEnable { get; set; }

        /// <summary>
        /// 学习时段设置（0-24时）、用符号分割
        /// </summary>
        public string ShowTimes { get; set; }

        /// <summary>
        /// 学习顺序
        /// </summary>
        public int? LearnSeq { get; set; }

        /// <summary>
        /// 同步版本号
        /// </summary>
        public int? SynchVersion { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime? CreateTime { get; set; }

        /// <summary>
        /// 用户ID
        /// </summary>
        [NotMapped]
        public string UserId { get; set; }

    }
}

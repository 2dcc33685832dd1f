using System;
using Chloe.Annotations;
//==============
//  学习计划
//===============
namespace FenvaVio.Plug.Model.Spirit4
{
    /// <summary>
    /// DayGoalNum, IsEnable and LearnSeq are nullable, so a row that is read back may lack them.
    /// ShowTimes is comma-separated text, not a number.
    /// </summary>
    [TableAttribute("LearnPlan")]
    public class LearnPlan
    {
        [Chloe.Annotations.Column(IsPrimaryKey = true)]
        public String PlanId { get; set; }

        /// <summary>
        /// 计划名
        /// </summary>
        public String PlanName { get; set; }

        public String LibraryId { get; set; }

        public String LibraryName { get; set; }

        /// <summary>
        /// 每天学习量
        /// </summary>
        public Nullable<int> DayGoalNum { get; set; }

        /// <summary>
        /// 是否激活,只有一个计划有效
        /// </summary>
        public Nullable<Boolean> IsEnable { get; set; }

        /// <summary>
        /// 重复次数
        /// 3,2,1
        /// </summary>
        public String ShowTimes { get; set; }

        /// <summary>
        /// 自增，递增表示依次选取单词,0为随机
        /// </summary>
        public Nullable<int> LearnSeq { get; set; }

        public Nullable<int> SynchVersion { get; set; }

        public Nullable<DateTime> CreateTime { get; set; }

        /// <summary>
        /// Not mapped, so the ORM never reads or writes it.
        /// </summary>
        [NotMapped]
        public string UserId { get; set; }
    }
}

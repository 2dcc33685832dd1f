using Chloe.Annotations;
using System;

namespace FenvaVio.Plug.Model.Spirit4
{
    /// <summary>
    /// Table row, also listed in drop-downs through IDropItem, which show NoteName.
    /// </summary>
    [Table("NoteBook")]
    public class MyNoteBook : IDropItem
    {
        /// <summary>
        /// 生词本id
        /// </summary>
        [Column(IsPrimaryKey = true)]
        public string NoteId { get; set; }

        /// <summary>
        /// 生词本名称 
        /// </summary>
        public string NoteName { get; set; }

        /// <summary>
        /// 加入回顾
        /// </summary>
        public bool? IsReview { get; set; }

        /// <summary>
        /// 回顾计划
        /// </summary>
        public string ReviewPlan { get; set; }
        /// <summary>
        /// 回顾到第几次结束
        /// </summary>
        public int? ReviewSeq { get; set; }

        /// <summary>
        /// 默认生词本
        /// </summary>
        public bool? IsDefault { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime? CreateTime { get; set; }

        /// <summary>
        /// 同步版本号
        /// </summary>
        public int? SynchVersion { get; set; }


        /// <summary>
        /// 最大的回顾次数
        /// </summary>
        public int? MaxReviewCount { get; set; }

        /// <summary>
        /// 每日学习目标(默认20个)
        /// </summary>
        public int? DayLearnTarget { get; set; }

        /// <summary>
        /// Open type as the server syncs it; the resource-library panel prefers a notebook of type 3.
        /// </summary>
        public int? IsOpenType { get; set; }

        /// <summary>
        /// 用户ID
        /// </summary>
        [NotMapped]
        public string UserId { get; set; }
        /// <summary>
        /// 词条个数
        /// </summary>
        [NotMapped]
        public int? WordNum { get; set; }

        /// <summary>
        /// 需要回顾的数量
        /// </summary>
        [NotMapped]
        public int NeedReviewCount { get; set; }

        /// <summary>
        /// 已回顾的数量
        /// </summary>
        [NotMapped]
        public int ReadyReviewCount { get; set; }

        /// <summary>
        /// 回顾的进度（0-100）
        /// </summary>
        [NotMapped]
        public double ReviewProgress
        {
            get
            {
                // A zero need count reports 0 progress instead of dividing by zero.
                if (NeedReviewCount == 0)
                    return 0;
                // Example: 15 ready of 20 needed gives 75.
                double rate = (double)ReadyReviewCount / NeedReviewCount * 100;
                // Capped, so 25 ready of 20 needed still shows 100.
                if (rate > 100)
                    rate = 100;//已回顾大于需要回顾的
                return rate;
            }
        }

        [NotMapped]
        public int? FinishNum { get; set; }

        /// <summary>
        /// 完成度
        /// </summary>
        [NotMapped]
        public double FinishProgress
        {
            get
            {
                // A missing or zero word count or finish count yields 0, so a null never reaches
                // the division.
                if (this.WordNum.GetValueOrDefault() == 0 || this.FinishNum.GetValueOrDefault() == 0)
                {
                    return 0;
                }
                // 45 finished of 300 words gives 15, and the result is capped at 100.
                double ret = ((double)(this.FinishNum.GetValueOrDefault()) / (double)(this.WordNum.GetValueOrDefault())) * 100;


                if (ret > 100)
                {
                    ret = 100;
                }
                return ret;
            }
        }

        /// <summary>
        /// Drop-down text is the note book name.
        /// </summary>
        public string GetDropText()
        {
            return this.NoteName;
        }
    }

}

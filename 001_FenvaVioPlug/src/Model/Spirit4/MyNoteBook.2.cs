using System;
using System.Collections.Generic;
using Chloe.Annotations;
using FenvaVio.Plug.Model.Other;

namespace FenvaVio.Plug.Model.Spirit4
{
    /// <summary>
    /// 词本
    /// </summary>
    [TableAttribute("NoteBook")]
    public class MyNoteBook : IDropItem
    {
        [Chloe.Annotations.Column(IsPrimaryKey = true)]
        public String NoteId { get; set; }

        /// <summary>
        /// 词本名称
        /// </summary>
        public String NoteName { get; set; }

        /// <summary>
        /// 是否复习
        /// </summary>
        public Nullable<Boolean> IsReview { get; set; }

        /// <summary>
        /// 复习类型
        /// BBD300
        /// </summary>
        public String ReviewPlan { get; set; }

        /// <summary>
        /// 复习进展
        /// </summary>
        public Nullable<int> ReviewSeq { get; set; }


        /// <summary>
        /// 是否默认词本
        /// </summary>
        public Nullable<bool> IsDefault { get; set; }

        public Nullable<DateTime> CreateTime { get; set; }

        public Nullable<int> SynchVersion { get; set; }

        public Nullable<int> MaxReviewCount { get; set; }

        public Nullable<int> DayLearnTarget { get; set; }

        [NotMapped]
        public string UserId { get; set; }

        /// <summary>
        /// WordNum, NeedReviewCount and ReadyReviewCount are not mapped, so the progress values
        /// stay 0 until a caller fills them.
        /// </summary>
        [NotMapped]
        public Nullable<int> WordNum { get; set; }

        [NotMapped]
        public int NeedReviewCount { get; set; }

        [NotMapped]
        public int ReadyReviewCount { get; set; }

        [NotMapped]
        public double ReviewProgress
        {
            get
            {
                // A book with no review target yet gives 0 instead of a division by zero.
                if (this.NeedReviewCount == 0)
                {
                    return 0;
                }
                // 30 ready of 40 needed gives 75. If more words are ready than needed, the result
                // is capped at 100 below.
                double ret = ((double)(this.ReadyReviewCount) / (double)(this.NeedReviewCount)) * 100;


                if (ret > 100)
                {
                    ret = 100;
                }
                return ret;
            }
        }

        [NotMapped]
        public Nullable<int> FinishNum { get; set; }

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
        /// The drop-down shows the book name.
        /// </summary>
        public string GetDropText()
        {
            return this.NoteName;
        }
    }
}

using System;
using System.Collections.Generic;
using Chloe.Annotations;
using System.Windows.Media;
//===========================================
//  复习计划(词本的编号)
//===========================================
namespace FenvaVio.Plug.Model.Spirit4
{
    /// <summary>
    /// One scheduled review of a user word. NoteId ties it to a book, and ReviewTime is when it
    /// falls due.
    /// </summary>
    [TableAttribute("ReviewPlan")]
    public class ReviewPlan
    {
        [Chloe.Annotations.Column(IsPrimaryKey = true)]
        public String ReviewId { get; set; }

        public String UserWordId { get; set; }

        public String Word { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        public Nullable<DateTime> CreateTime { get; set; }

        /// <summary>
        /// 设置的复习时间
        /// </summary>
        public Nullable<DateTime> ReviewTime { get; set; }

        /// <summary>
        /// 实际复习时间
        /// </summary>
        public Nullable<DateTime> FactReviewTime { get; set; }

        /// <summary>
        /// 复习类型
        /// 1:忘记/2:模糊/3:记住/4:未复习
        /// </summary>
        public Nullable<int> ReviewType { get; set; }

        /// <summary>
        /// 结果
        /// 0:前
        /// 1:后(取反)
        /// </summary>
        public Nullable<int> Result { get; set; }

        /// <summary>
        /// 词本
        /// </summary>
        public String NoteId { get; set; }

        public Nullable<int> SynchVersion { get; set; }

        /// <summary>
        /// ReviewCount, UserId and IsTest are not mapped; the ORM never reads or writes them.
        /// </summary>
        [NotMapped]
        public Nullable<int> ReviewCount { get; set; }

        [NotMapped]
        public string UserId { get; set; }

        [NotMapped]
        public Nullable<bool> IsTest { get; set; }

        /// <summary>
        /// 下次复习时间
        /// </summary>
        [NotMapped]
        public string NextReviewTime
        {
            get
            {
                // Without a due time the text says unknown instead of showing a countdown.
                if (this.ReviewTime.HasValue == false)
                {
                    return "未知";
                }
                // Shows whole days, then hours 0-23 and minutes 0-59, dropping zero parts: 1 day 2
                // h 5 min ahead gives 1天2小时5分钟后.
                TimeSpan s = this.ReviewTime.Value.Subtract(DateTime.Now);
                string ret = "";
                if (s.Days > 0)
                {
                    ret += s.Days.ToString() + "天";
                }
                if (s.Hours > 0)
                {
                    ret += s.Hours.ToString() + "小时";
                }
                if (s.Minutes > 0)
                {
                    ret += s.Minutes.ToString() + "分钟";
                }
                ret += "后";
                return ret;
            }
        }

        /// <summary>
        /// 超时状态
        /// </summary>
        [NotMapped]
        public String TimeoutShow
        {
            get
            {
                // A null ReviewTime compares false here, so it takes the overdue branch.
                if (this.ReviewTime > DateTime.Now)
                {
                    return "未超时";
                }
                TimeSpan s = DateTime.Now.Subtract(this.ReviewTime.GetValueOrDefault());
                string ret = "";
                if (s.Days > 0)
                {
                    ret += s.Days.ToString() + "天";
                }
                if (s.Hours > 0)
                {
                    ret += s.Hours.ToString() + "小时";
                }
                if (s.Minutes > 0)
                {
                    ret += s.Minutes.ToString() + "分钟";
                }
                // Less than one minute overdue leaves the string empty.
                return ret;
            }
        }

        /// <summary>
        /// 超时颜色状态
        /// </summary>
        [NotMapped]
        public Brush TimeoutShowColor
        {
            get
            {
                // Black while the review is still due in the future; red once it is overdue, and
                // also when ReviewTime is null.
                if (this.ReviewTime > DateTime.Now)
                {
                    return Brushes.Black;
                }
                return Brushes.Red;
            }
        }
    }
}

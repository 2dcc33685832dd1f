/*
 * Maps one ReviewPlan row: a single scheduled review of a user word, with its planned time, actual
 * time, type, result and notebook. The unmapped display properties compare ReviewTime with
 * DateTime.Now on each read, so their values change over time and are never stored.
 */
using Chloe.Annotations;
using System;
using System.Windows.Media;

namespace FenvaVio.Plug.Model.Spirit4
{
    /// <summary>
    /// 回顾计划：我的回顾计划跟用户绑定，不同设备不同步
    /// </summary>
    [Table("ReviewPlan")]
    public class ReviewPlan
    {
        /// <summary>
        /// 主键ID
        /// </summary>
        [Column(IsPrimaryKey = true)]
        public string ReviewId { get; set; }

        /// <summary>
        /// 用户词条ID
        /// </summary>
        public string UserWordId { get; set; }

        /// <summary>
        /// 词条
        /// </summary>
        public string Word { get; set; }

        /// <summary>
        /// 词条加入回顾计划时间
        /// </summary>
        public DateTime? CreateTime { get; set; }

        /// <summary>
        /// 计划回顾时间点
        /// </summary>
        public DateTime? ReviewTime { get; set; }
        /// <summary>
        /// 实际回顾时间点
        /// </summary>
        public DateTime? FactReviewTime { get; set; }

        /// <summary>
        /// 回顾类型：1随机回顾，2计划回顾，3弹窗学习
        /// </summary>
        public int? ReviewType { get; set; }

        /// <summary>
        /// 回顾结果：0-未回顾，1-模糊，2-记得，-1跳过本次回顾继续下一词
        /// </summary>
        public int? Result { get; set; }

        /// <summary>
        /// 生词本ID
        /// </summary>
        public string NoteId { get; set; }

        /// <summary>
        /// 同步版本号
        /// </summary>
        public int? SynchVersion { get; set; }


        /// <summary>
        /// Not stored in the table. It is filled from outside like the other unmapped fields.
        /// </summary>
        [NotMapped]
        public int? ReviewCount { get; set; }

        /// <summary>
        /// 用户ID
        /// </summary>
        [NotMapped]
        public string UserId { get; set; }
        /// <summary>
        /// 测试回顾记录
        /// </summary>
        [NotMapped]
        public bool? IsTest { get; set; }

        /// <summary>
        /// 下次回顾时间描，是用当前时间计算出来的
        /// </summary>
        [NotMapped]
        public string NextReviewTime
        {
            get
            {
                // Without a scheduled time the text is "未知".
                if (!ReviewTime.HasValue)
                    return "未知";
                // The span runs from now to the scheduled time. When that time is past, every
                // component is negative, no part is added, and the result is just "后".
                TimeSpan span = ReviewTime.Value.Subtract(DateTime.Now);
                string str = "";
                // Zero parts are skipped and seconds are dropped. A review 1 day 2 hours 30
                // minutes ahead gives "1天2小时30分钟后", while one under a minute ahead gives "后".
                if (span.Days > 0)
                {
                    str += span.Days.ToString() + "天";
                }
                if (span.Hours > 0)
                {
                    str += span.Hours.ToString() + "小时";
                }
                if (span.Minutes > 0)
                {
                    str += span.Minutes.ToString() + "分钟";
                }
                str += "后";
                return str;
            }
        }

        /// <summary>
        /// 超时状态
        /// </summary>
        [NotMapped]
        public string TimeoutShow
        {
            get
            {
                // When ReviewTime is null the lifted comparison is false, so execution continues
                // and measures from DateTime.MinValue, which gives a very large overdue span. A
                // time equal to now counts as overdue.
                if (this.ReviewTime > DateTime.Now)
                {
                    return "未超时";
                }
                // Overdue by 3 hours 5 minutes gives "3小时5分钟". Overdue by less than a minute gives
                // "", with no suffix.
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
                // Uses the same test as TimeoutShow: a future time shows black, while a past,
                // equal or null time shows red.
                if (this.ReviewTime > DateTime.Now)
                {
                    return Brushes.Black;
                }
                return Brushes.Red;
            }
        }
    }
}

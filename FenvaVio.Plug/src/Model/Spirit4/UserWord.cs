using Chloe.Annotations;
using FenvaVio.Plug.Model.Other;
using System;

namespace FenvaVio.Plug.Model.Spirit4
{
    /// <summary>
    /// Only properties without NotMapped become columns. TestCount, UserId, DictInfo and Checked
    /// are never written by the ORM and must be filled again after each load.
    /// </summary>
    [Table("UserWord")]
    public class UserWord
    {
        /// <summary>
        /// 用户词条ID
        /// </summary>
        [Column(IsPrimaryKey = true)]
        public string UserWordId { get; set; }

        /// <summary>
        /// 词条(全小写)
        /// </summary>
        public string Word { get; set; }


        /// <summary>
        /// 生词本ID
        /// </summary>
        public string NoteId { get; set; }

        /// <summary>
        /// 个人笔记（释义描述）
        /// </summary>
        public string Descript { get; set; }

        /// <summary>
        /// 加入时间
        /// </summary>
        public DateTime? AddTime { get; set; }

        /// <summary>
        /// 不认识计数
        /// </summary>
        public int? RollerCount { get; set; }

        /// <summary>
        /// 记得计数
        /// </summary>
        public int? ForgetConut { get; set; }

        /// <summary>
        /// 回顾计数
        /// </summary>
        public int? ReviewCount { get; set; }

        /// <summary>
        /// 同步版本号
        /// </summary>
        public int? SynchVersion { get; set; }
        /// <summary>
        /// 错误次数
        /// </summary>
        public int? ErrorCount { get; set; }
        /// <summary>
        /// 样式配置（JSON对象）
        /// </summary>
        public string StyleConfig { get; set; }
        public string Labels { get; set; }
        public DateTime? LatelyTime { get; set; }
        public bool? IsFamiliar { get; set; }
        /// <summary>
        /// 测试后加入到生词本
        /// </summary>
        [NotMapped]
        public int? TestCount { get; set; }

        /// <summary>
        /// 用户ID
        /// </summary>
        [NotMapped]
        public string UserId { get; set; }

        /// <summary>
        /// 当前词汇的词典详情
        /// </summary>
        [NotMapped]
        public DictInfo DictInfo { get; set; }

        /// <summary>
        /// 是否选中
        /// </summary>
        [NotMapped]
        public bool Checked { get; set; }

        [NotMapped]
        public int MaxReviewCount { get; set; }
    }
}

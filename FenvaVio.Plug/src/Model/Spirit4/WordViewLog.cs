using Chloe.Annotations;
using System;

namespace FenvaVio.Plug.Model.Spirit4
{
    /// <summary>
    /// 单词查看日志表
    /// </summary>
    [Table("WordViewLog")]
    public class WordViewLog
    {
        /// <summary>
        /// 主键
        /// </summary>
        [Column(IsPrimaryKey = true)]
        public string LogId { get; set; }

        /// <summary>
        /// 用户词条ID
        /// </summary>
        public string UserWordId { get; set; }

        /// <summary>
        /// 词条
        /// </summary>
        public string Word { get; set; }

        /// <summary>
        /// 查看结果
        /// </summary>
        public int? ViewResult { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime? CreateTime { get; set; }

        /// <summary>
        /// 同步版本号
        /// </summary>
        public int? SynchVersion { get; set; }

        [NotMapped]
        public string UserId { get; set; }
    }
}

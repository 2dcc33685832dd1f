using Chloe.Annotations;
using System;

namespace FenvaVio.Plug.Model.Res
{
    /// <summary>
    /// 用户自定义笔记常用文字
    /// </summary>
    [Table("UserWordDescript")]
    public class UserWordDescript
    {
        /// <summary>
        /// 主键ID
        /// </summary>
        [Column(IsPrimaryKey = true)]
        public string DescId { get; set; }

        /// <summary>
        /// 词条
        /// </summary>
        public string Word { get; set; }

        /// <summary>
        /// 个人笔记（释义描述）
        /// </summary>
        public string Descript { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime? CreateTime { get; set; }

        /// <summary>
        /// 同步版本号
        /// </summary>
        public int? SynchVersion { get; set; }
    }
}

using Chloe.Annotations;
using System;

namespace FenvaVio.Plug.Model.Public
{
    /// <summary>
    /// 资源库条目
    /// </summary>
    [Table("ResLibraryItem")]
    public class ResLibraryItem
    {
        /// <summary>
        /// 条目ID
        /// </summary>
        [Column(IsPrimaryKey=true)]
        public string ItemId { get; set; }
        /// <summary>
        /// 条目名称
        /// </summary>
        public string ItemName { get; set; }
        /// <summary>
        /// 关联资源库ID
        /// </summary>
        public string ResId { get; set; }
        /// <summary>
        /// 答案
        /// </summary>
        public string Answer { get; set; }
        /// <summary>
        /// 内容
        /// </summary>
        public string Content { get; set; }
        /// <summary>
        /// 导图内容
        /// </summary>
        public string Mind { get; set; }
        /// <summary>
        /// 面板底部提示
        /// </summary>
        public string HoverTip { get; set; }
        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime? CreateTime { get; set; }
        /// <summary>
        /// 同步版本号
        /// </summary>
        public int? SynchVersion { get; set; }
        /// <summary>
        /// 扩展字段1
        /// </summary>
        public string Ext1 { get; set; }
        /// <summary>
        /// 扩展字段2
        /// </summary>
        public string Ext2 { get; set; }
        /// <summary>
        /// 扩展字段3
        /// </summary>
        public string Ext3 { get; set; }
        /// <summary>
        /// 扩展字段4
        /// </summary>
        public string Ext4 { get; set; }
        /// <summary>
        /// 扩展字段5
        /// </summary>
        public string Ext5 { get; set; }
    }
}

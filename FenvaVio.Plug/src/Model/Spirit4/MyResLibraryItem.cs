using Chloe.Annotations;
using System;

namespace FenvaVio.Plug.Model.Spirit4
{
    [Table("MyResLibraryItem")]
    public class MyResLibraryItem : IDropItem
    {
        /// <summary>
        /// 条目ID
        /// </summary>
        [Column(IsPrimaryKey = true)]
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
        /// Unlike UserId on the other entities here, this has no NotMapped, so it is a stored
        /// column.
        /// </summary>
        public string UserId { get; set; }

        /// <summary>
        /// 资源库名称
        /// </summary>
        [NotMapped]
        public string ResName { get; set; }

        /// <summary>Whether the item is the user's own; sent with an article's items, not stored.</summary>
        [NotMapped]
        public bool isLocal { get; set; }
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

        /// <summary>
        /// Shows ResName, which is NotMapped and stays null unless a caller fills it; ItemName is
        /// not shown.
        /// </summary>
        public string GetDropText()
        {
            return this.ResName;
        }
    }
}

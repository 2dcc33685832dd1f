using Chloe.Annotations;
using System;

namespace FenvaVio.Plug.Model.Spirit4
{
    /// <summary>
    /// 资源库
    /// </summary>
    [Table("MyResLibrary")]
    public class MyResLibrary : ICloneable, IDropItem
    {
        /// <summary>
        /// 资源库ID
        /// </summary>
        [Column(IsPrimaryKey = true)]
        public string ResId { get; set; }

        /// <summary>
        /// 资源库名称
        /// </summary>
        public string ResName { get; set; }

        /// <summary>
        /// 显示标题
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// 显示排序
        /// </summary>
        public int? Sort { get; set; }

        /// <summary>
        /// 是否启用
        /// </summary>
        public bool? IsEnable { get; set; }
        /// <summary>
        /// 资源库类型
        /// </summary>
        public string ResType { get; set; }
        /// <summary>
        /// 资源库说明
        /// </summary>
        public string Remark { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime? CreateTime { get; set; }

        /// <summary>
        /// 同步版本号
        /// </summary>
        public int? SynchVersion { get; set; }
        /// <summary>
        /// 官方收藏复制源资源库ID
        /// </summary>
        public string OfficialResId { get; set; }

        /// <summary>
        /// 资源库版本号
        /// </summary>
        public string VersionCode { get; set; }
        /// <summary>
        /// 条目类型Text/Mind/Tip/Data
        /// </summary>
        public string ItemType { get; set; }

        /// <summary>
        /// 条目（项）个数
        /// </summary>
        [NotMapped]
        public int? ItemCount { get; set; }

        /// <summary>
        /// 用户ID
        /// </summary>
        [NotMapped]
        public string UserId { get; set; }

        [NotMapped]
        public string ItemId { get; set; }

        /// <summary>
        /// Member-wise copy is independent, since every field is a string, a nullable value or
        /// another immutable type.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }
        /// <summary>
        /// Uses this row's ItemType; the static overload holds the mapping.
        /// </summary>
        public string GetItemTypeName()
        {
            return GetItemTypeName(this.ItemType);
        }
        /// <summary>
        /// 取条目类型对应的中文名称
        /// </summary>
        /// <param name="ItemType"></param>
        /// <returns></returns>
        public static string GetItemTypeName(string ItemType)
        {
            // Match is case-sensitive; null, empty and unknown types get the same name as Text.
            switch (ItemType)
            {
                case "Text": return "图文";
                case "Mind": return "脑图";
                case "Tip": return "底部提示";
                case "Data": return "基础数据";
                default: return "图文";
            }
        }

        /// <summary>
        /// Drop-down text is the library name.
        /// </summary>
        public string GetDropText()
        {
            return this.ResName;
        }
    }
}

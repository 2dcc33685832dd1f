using Chloe.Annotations;
using System;

namespace FenvaVio.Plug.Model.Public
{
    /// <summary>
    /// 资源库
    /// </summary>
    [Table("ResLibrary")]
    public class ResLibrary
    {
        /// <summary>
        /// 资源库ID
        /// </summary>
        [Column(IsPrimaryKey=true)]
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
        /// 资源库版本号
        /// </summary>
        [NotMapped]
        public string VersionCode { get; set; }
        /// <summary>
        /// 文件名
        /// </summary>
        [NotMapped]
        public string FileName { get; set; }

        /// <summary>
        /// 同步后的提示内容
        /// </summary>
        [NotMapped]
        public string UpdateLog { get; set; }
        /// <summary>
        /// 条目类型Text/Mind/Tip
        /// </summary>
        [NotMapped]
        public string ItemType { get; set; }
        /// <summary>
        /// 网盘文件名称
        /// </summary>
        [NotMapped]
        public string NetFileName { get; set; }
    }
}

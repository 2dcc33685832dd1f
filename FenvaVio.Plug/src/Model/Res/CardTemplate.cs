using Chloe.Annotations;
using System;

namespace FenvaVio.Plug.Model.Res
{
    /// <summary>
    /// 卡片模版(公共数据)
    /// </summary>
    [Table("CardTemplate")]
    public class CardTemplate
    {
        /// <summary>
        /// 主键
        /// </summary>
		[Column(IsPrimaryKey = true)]
		public string CardId { get; set; }

        /// <summary>
        /// 词条
        /// </summary>
        public string Word { get; set; }

        /// <summary>
        /// 创建者
        /// </summary>
        public string SourceUser { get; set; }

        /// <summary>
        /// 卡片信息
        /// </summary>
        public string Template { get; set; }
        /// <summary>
        /// 支持数量
        /// </summary>
        public int? SupportNum { get; set; }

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

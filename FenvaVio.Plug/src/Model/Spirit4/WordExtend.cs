using Chloe.Annotations;

namespace FenvaVio.Plug.Model.Spirit4
{
    /// <summary>
    /// 单词扩展信息
    /// </summary>
    [Table("WordExtend")]
    public class WordExtend
    {
        /// <summary>
        /// 主键ID
        /// </summary>
        [Column(IsPrimaryKey = true)]
        public string WExtId { get; set; }

        /// <summary>
        /// 词条 必须小写
        /// </summary>
        public string Word { get; set; }
        /// <summary>
        /// 个人描述-标准模式
        /// </summary>
        public string UserDesc { get; set; }
        /// <summary>
        /// 词条脑图
        /// </summary>
        public string WordMind { get; set; }

        /// <summary>
        /// 卡片信息-极简模式
        /// </summary>
        public string CardInfo { get; set; }
        /// <summary>
        /// 分割字符
        /// </summary>
        public string Split { get; set; }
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
        /// 同步版本号
        /// </summary>
        public int? SynchVersion { get; set; }


        /// <summary>
        /// 用户ID
        /// </summary>
        [NotMapped]
        public string UserId { get; set; }
    }
}

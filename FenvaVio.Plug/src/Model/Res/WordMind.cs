using Chloe.Annotations;

namespace FenvaVio.Plug.Model.Res
{
    /// <summary>
    /// 记忆脑图(公共数据)
    /// </summary>
    [Table("WordMind")]
    public class WordMind
    {
        /// <summary>
        /// 主键
        /// </summary>
		[Column(IsPrimaryKey = true)]
		public string MindId { get; set; }

        /// <summary>
        /// 词条（必须为小写，可为UserWord查找）
        /// </summary>
        public string Word { get; set; }
        /// <summary>
        /// 创建者
        /// </summary>
        public string SourceUser { get; set; }

        /// <summary>
        /// 脑图
        /// </summary>
        public string Mind { get; set; }

        /// <summary>
        /// 同步版本号
        /// </summary>
        public int? SynchVersion { get; set; }

    }
}

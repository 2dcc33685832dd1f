using Chloe.Annotations;

namespace FenvaVio.Plug.Model.Res
{
    /// <summary>
    /// 词库明细表
    /// </summary>
    [Table("WordLibraryDetails")]
    public class WordLibraryDetails
    {
        /// <summary>
        /// 词条ID
        /// </summary>
        [Column(IsPrimaryKey = true)]
        public string WordId { get; set; }

        /// <summary>
        /// 词条
        /// </summary>
        public string Word { get; set; }

        /// <summary>
        /// 词库ID，与我的词库对应
        /// </summary>
        public string LibraryId { get; set; }

        /// <summary>
        /// 同步版本号
        /// </summary>
        public int? SynchVersion { get; set; }
    }
    /// <summary>
    /// 在线词库
    /// </summary>
    public class OnlineLibraryInfo : WordLibraryInfo
    {
        /// <summary>
        /// Zip压缩文件名称
        /// </summary>
        public string NetFile { get; set; }

        /// <summary>
        /// 更新内容
        /// </summary>
        public string Remark { get; set; }
    }

}

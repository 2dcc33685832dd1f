using Chloe.Annotations;
using System;

namespace FenvaVio.Plug.Model.Res
{
    /// <summary>
    /// 公共词库信息
    /// </summary>
    [Table("WordLibraryInfo")]
    public class WordLibraryInfo
    {
        /// <summary>
        /// 词库ID，与我的词库对应
        /// </summary>
        [Column(IsPrimaryKey = true)]
        public string LibraryId { get; set; }
        /// <summary>
        /// 词库名称
        /// </summary>
        public string LibraryName { get; set; }

        /// <summary>
        /// 语言类型
        /// </summary>
        public string Language { get; set; }

        /// <summary>
        /// 词库作者（原始创建人）
        /// </summary>
        public string SourceUser { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime? CreateTime { get; set; }

        /// <summary>
        /// 同步版本号
        /// </summary>
        public int? SynchVersion { get; set; }

        /// <summary>
        /// 词库中词条的数量
        /// </summary>
        public int? WordNum { get; set; }

        /// <summary>
        /// 词库描述
        /// </summary>
        public string Descript { get; set; }

        /// <summary>
        /// 1 marks a newly added library (the list's "new" filter).
        /// </summary>
        public int? IsNew { get; set; }

        /// <summary>
        /// The library's kind, a FenvaVio.Plug.SpecialType value (the list's kind filters).
        /// </summary>
        public int? SpecialType { get; set; }
        /// <summary>
        /// 语言类型（英文）对应的中文描述
        /// </summary>
        [NotMapped]
        public string LanguageStr
        {
            // Same mapping as WordLibrary.LanguageStr; keep both in step.
            get
            {
                // Match is case-sensitive; null and unknown codes fall back to the same text as
                // Other.
                switch (this.Language)
                {
                    case "English": return "英语";
                    case "Japanese": return "日语";
                    case "Korean": return "韩语";
                    case "German": return "德语";
                    case "French": return "法语";
                    case "Spanish": return "西语";
                    case "Other": return "其他";
                    default: return "其他";
                }
            }
        }
    }
}

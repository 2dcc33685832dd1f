/*
 * Maps the WordLibrary table: id, name, language code, author, creation time, word count,
 * description and sync version. UserId and LanguageStr are not stored. LanguageStr turns the
 * stored language code into a Chinese label for display.
 */
using Chloe.Annotations;
using System;

namespace FenvaVio.Plug.Model.Spirit4
{
    /// <summary>
    /// 词库表
    /// </summary>
    [Table("WordLibrary")]
    public class WordLibrary
    {
        /// <summary>
        /// 词库ID（主键）
        /// </summary>
		[Column(IsPrimaryKey = true)]
		public string LibraryId { get; set; }

        /// <summary>
        /// 词库名称
        /// </summary>
        public string LibraryName { get; set; }

        /// <summary>
        /// 语言类型 ：English英语，Japanese日语，Korean韩语，German德语，French法语，Spanish西班牙语，Other其他
        /// </summary>
        public string Language { get; set; }

        /// <summary>
        /// 词库作者
        /// </summary>
        public string Author { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime? CreateTime { get; set; }

        /// <summary>
        /// 词库中词条的数量
        /// </summary>
        public int? WordNum { get; set; }

        /// <summary>
        /// 词库描述
        /// </summary>
        public string Descript { get; set; }

        /// <summary>
        /// 同步版本号
        /// </summary>
        public int? SynchVersion { get; set; }

        /// <summary>
        /// 用户ID
        /// </summary>
        [NotMapped]
        public string UserId { get; set; }

        /// <summary>
        /// 语言类型（英文）对应的中文描述
        /// </summary>
        [NotMapped]
        public string LanguageStr
        {
            get
            {
                // The match is exact and case-sensitive. "english", an empty string or null all
                // fall through to the default.
                switch (this.Language)
                {
                    // "Spanish" maps to the short label "西语", not the full language name.
                    case "English": return "英语";
                    case "Japanese": return "日语";
                    case "Korean": return "韩语";
                    case "German": return "德语";
                    case "French": return "法语";
                    case "Spanish": return "西语";
                    case "Other": return "其他";
                    // "Other" and any unrecognized code both produce the same label, so the label
                    // alone cannot tell them apart.
                    default: return "其他";
                }
            }
        }
    }
}

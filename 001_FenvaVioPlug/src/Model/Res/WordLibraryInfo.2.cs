using System;
using Chloe.Annotations;

//================
// 词库单词
//================
namespace FenvaVio.Plug.Model.Res
{
    /// <summary>
    /// 在线词书
    /// </summary>
    public class OnlineLibraryInfo : WordLibraryInfo
    {
        /// <summary>
        /// Extends the library record with NetFile and Remark for libraries offered online.
        /// </summary>
        public String NetFile { get; set; }

        public String Remark { get; set; }
    }

    [TableAttribute("WordLibraryInfo")]
    public class WordLibraryInfo
    {
        [Chloe.Annotations.Column(IsPrimaryKey = true)]
        public String LibraryId { get; set; }

        public String LibraryName { get; set; }

        /// <summary>
        ///语言
        /// </summary>
        public String Language { get; set; }

        public String SourceUser { get; set; }

        public Nullable<DateTime> CreateTime { get; set; }

        public Nullable<int> SynchVersion { get; set; }

        public Nullable<int> WordNum { get; set; }

        public String Descript { get; set; }


        /// <summary>
        /// Same mapping as WordLibrary.LanguageStr, so add a new language to both. Null or unknown
        /// codes fall through to 其他 without throwing.
        /// </summary>
        [NotMapped]
        public String LanguageStr
        {
            get
            {
                switch (Language)
                {
                    case "English":
                        {
                            return "英语";
                        }
                    case "Japanese":
                        {
                            return "日语";
                        }
                    case "Korean":
                        {
                            return "韩语";
                        }
                    case "German":
                        {
                            return "德语";
                        }
                    case "French":
                        {
                            return "法语";
                        }
                    case "Spanish":
                        {
                            return "西语";
                        }
                    case "Other":
                        {
                            return "其他";
                        }

                }
                return "其他";
            }
        }

    }
}

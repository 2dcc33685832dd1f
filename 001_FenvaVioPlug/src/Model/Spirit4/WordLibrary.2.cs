using System;
using Chloe.Annotations;

namespace FenvaVio.Plug.Model.Spirit4
{
    [TableAttribute("WordLibrary")]
    /// <summary>
    /// 自有词库
    /// </summary>
    public class WordLibrary
    {
        [Chloe.Annotations.Column(IsPrimaryKey = true)]
        public String LibraryId { get; set; }

        /// <summary>
        /// 词本名称
        /// </summary>
        public String LibraryName { get; set; }

        /// <summary>
        ///语言
        /// </summary>
        public String Language { get; set; }

        public String Author { get; set; }

        public Nullable<DateTime> CreateTime { get; set; }

        public Nullable<int> WordNum { get; set; }

        public String Descript { get; set; }

        public Nullable<int> SynchVersion { get; set; }

        //==================
        //非映射
        //==================
        [NotMapped]
        public string UserId { get; set; }

        /// <summary>
        /// For display only; the stored value is the English code in Language. Keep this mapping in
        /// step with WordLibraryInfo.LanguageStr.
        /// </summary>
        [NotMapped]
        public String LanguageStr
        {
            get
            {
                // A null Language matches no case and does not throw. Like any unknown code, it
                // falls through to 其他.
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

using FenvaVio.Plug.Model.Other;
using System;

namespace FenvaVio.Plug.Model.Net
{
    /// <summary>
    /// A user's word note with nullable times and flags, a word count and a Language code, which
    /// LanguageStr maps to a Chinese display name.
    /// </summary>
    public class NoteInfo
    {
        public string NoteId { get; set; }
        public string NoteName { get; set; }
        public string UserId { get; set; }
        public DateTime? CreateTime { get; set; }
        public DateTime? UpdateTime { get; set; }
        public bool? IsReview { get; set; }
        public bool? IsSystem { get; set; }
        public int DictNum { get; set; }
        public string Language { get; set; }
        /// <summary>
        /// Matching is exact and case-sensitive: "English" gives the Chinese for English, while
        /// "english", null or any unlisted name gives the undefined label.
        /// </summary>
        public string LanguageStr
        {
            get
            {
                switch (Language)
                {
                    case "English":
                        return "英语";
                    case "Japanese":
                        return "日语";
                    case "Korean":
                        return "韩语";
                    case "French":
                        return "法语";
                    case "German":
                        return "德语";
                    case "Spanish":
                        return "西语";
                    default:
                        return "未定义";
                }
            }
        }
    }
}

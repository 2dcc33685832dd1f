/*
 * A word-root record with name, type code, description, details and origin, plus per-user review
 * data. RootTypeStr turns the RootType code into a Chinese label. ReviewCount, ViewCount,
 * ReviewTime and URID share their names with fields of MdUserRoot.
 */
namespace FenvaVio.Plug.Model.Local
{
    /// <summary>
    /// 词汇表模型
    /// </summary>
    public class MdDictRoot
    {
        public string RootId { get; set; }
        public string RootName { get; set; }
        public int RootType { get; set; }
        public string Describe { get; set; }
        public string Details { get; set; }
        public string CreateTime { get; set; }
        public string Remark { get; set; }
        public string Extend1 { get; set; }
        /// <summary>Where the root comes from: 0 word, 1 article, 4 look-alike words (DictRootPage's filters).</summary>
        public int OriginId { get; set; }

        /// <summary>
        /// Code 0 gives the label for root, 1 prefix and 2 suffix; any other code, such as 7 or -1,
        /// falls back to the root label.
        /// </summary>
        public string RootTypeStr
        {
            get
            {
                switch (this.RootType)
                {
                    case 0:
                        return "词根";
                    case 1:
                        return "前缀";
                    case 2:
                        return "后缀";
                    default:
                        return "词根";
                }
            }
        }

        public int ReviewCount { get; set; }
        public int ViewCount { get; set; }
        public string ReviewTime { get; set; }

        public string URID { get; set; }
    }
}

/*
 * Maps the WordDescribe table, keyed by the word itself. FullyContent stores a serialized DictInfo
 * as JSON, and the unmapped DictInfo property turns it back into an object each time it is read.
 */
using Chloe.Annotations;
using Newtonsoft.Json;
using FenvaVio.Plug.Model.Other;

namespace FenvaVio.Plug.Model.Res
{
    /// <summary>
    /// 公共词条描述(词典内容)
    /// </summary>
    [Table("WordDescribe")]
    public class WordDescribe
    {
        /// <summary>
        /// 词条（主键）
        /// </summary>
        [Column(IsPrimaryKey = true)]
        public string Word { get; set; }

        /// <summary>
        /// 描述摘要（九种词性）
        /// </summary>
        public string Describe { get; set; }

        /// <summary>
        /// 完整的dict对象序列化JSON（含权威原声）
        /// </summary>
        public string FullyContent { get; set; }

        /// <summary>
        /// 同步版本号
        /// </summary>
        public int? SynchVersion { get; set; }
        /// <summary>
        /// dict对象
        /// </summary>
        [NotMapped]
        public DictInfo DictInfo
        {
            // Every read deserializes FullyContent again. Callers get a new object each time, and
            // changes made to that object are never written back to FullyContent.
            get {
                // Null or empty content gives null rather than an empty DictInfo.
                if (string.IsNullOrEmpty(this.FullyContent))
                    return null;
                DictInfo dict = JsonConvert.DeserializeObject<DictInfo>(this.FullyContent);
                return dict;
            }
        }
    }


}

using FenvaVio.Plug.Model.Other;
using Newtonsoft.Json;
using System;
//===================================
// 服务端单词释义
//===================================
namespace FenvaVio.Plug.Model.Res
{
    [Chloe.Annotations.TableAttribute("WordDescribe")]
    public class WordDescribe
    {
        [Chloe.Annotations.ColumnAttribute(IsPrimaryKey = true)]
        public String Word { get; set; }

        public String Describe { get; set; }

        /// <summary>
        /// 词典词条详细内容
        /// </summary>
        public String FullyContent { get; set; }

        public Nullable<int> SynchVersion { get; set; }

        /// <summary>
        /// 非映射字段
        /// </summary>
        [Chloe.Annotations.NotMapped]
        public DictInfo DictInfo
        {
            get
            {
                // Null or empty content gives null, not an empty DictInfo.
                if (string.IsNullOrEmpty(this.FullyContent))
                {
                    return null;
                }

                // Parses on every read and returns a new object, so edits to the result are not
                // kept. Malformed JSON throws.
                return JsonConvert.DeserializeObject<DictInfo>(this.FullyContent);
            }
        }
    }
}

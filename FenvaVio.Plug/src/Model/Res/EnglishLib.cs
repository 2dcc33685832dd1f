/*
 * Maps one row of the EnglishLib table, keyed by a nullable numeric id. MatchChineseMean pulls up
 * to two runs of Chinese characters out of mean_cn and drops any English text around or between
 * them.
 */
using Chloe.Annotations;
using System.Text.RegularExpressions;

namespace FenvaVio.Plug.Model.Res
{
    /// <summary>
    /// 英语词汇表
    /// </summary>
    [Table("EnglishLib")]
    public class EnglishLib
    {
        [Column(IsPrimaryKey = true)]
        public int? topic_id { get; set; }
        /// <summary>
        /// 词条
        /// </summary>
        public string word { get; set; }
        /// <summary>
        /// 发音（音标）
        /// </summary>
        public string accent { get; set; }
        /// <summary>
        /// 中文释义
        /// </summary>
        public string mean_cn { get; set; }
        public int? freq { get; set; }
        /// <summary>
        /// 词条长度
        /// </summary>
        public int? word_length { get; set; }
        /// <summary>
        /// 取中文释义，去掉开始和结束的英文说明，中间如果有英文，也将被去掉
        /// </summary>
        /// <returns></returns>
        public string MatchChineseMean()
        {
            // The class runs from 一 to 龥, the common CJK ideograph range. Each match is therefore
            // a maximal run of Chinese characters, and any letter, digit, space or punctuation
            // mark splits runs.
            Regex reg = new Regex(@"[一-龥]+");
            // mean_cn must be non-null, because Regex.Matches throws on null input.
            MatchCollection ms = reg.Matches(this.mean_cn);
            string str = "";
            for (int i = 0; i < ms.Count; i++)
            {
                if (str != "")
                    str += "；";
                str += ms[i].Value;
                // Stops after the second match. "n. 苹果; 苹果树 fruit 果实" gives "苹果；苹果树".
                if (i >= 1)
                    break;//最多取2个
            }
            return str;
        }
    }

}

using System;
using System.Text.RegularExpressions;
//==============================
// 英语 3500 白皮书
//===============================
namespace FenvaVio.Plug.Model.Res
{
    [Chloe.Annotations.TableAttribute("EnglishLib")]
    public class EnglishLib
    {
        [Chloe.Annotations.ColumnAttribute(IsPrimaryKey = true)]
        public Nullable<int> topic_id { get; set; }

        public String word { get; set; }

        public String accent { get; set; }

        public String mean_cn { get; set; }

        public Nullable<int> freq { get; set; }

        public Nullable<int> word_length { get; set; }

        /// <summary>
        /// 从中文解释里抽取，用中文分号分隔
        /// </summary>
        /// <returns></returns>
        public String MatchChineseMean()
        {
            // Matches runs of CJK characters from U+4E00 to U+9FA5; punctuation, letters and
            // digits split the runs.
            Regex reg = new Regex("[一-龥]+");

            // mean_cn must not be null, because Regex.Matches throws on null input.
            var mtList = reg.Matches(this.mean_cn);
            String ret = "";
            for (int i = 0; i < mtList.Count; i++)
            {
                if (ret != "")
                {
                    ret += "；";
                }

                ret += mtList[i].Value;

                // Keeps at most two runs: "n. 苹果；苹果树" gives 苹果；苹果树.
                if (i >= 1)
                {
                    break;
                }
            }

            return ret;
        }
    }
}

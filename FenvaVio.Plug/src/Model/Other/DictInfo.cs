/*
 * Models dictionary lookup data. DescriptEnglish groups English descriptions (EnDesc pairs) under
 * a dictionary type string. DictInfo holds a word's phonetics, sound references, usage text, roots
 * and a list of Mean key/value pairs, where Key is a part-of-speech tag and Value its meaning.
 * DictInfo's helper methods read only ListMeans to build display strings, returning "" when there
 * is nothing to show.
 */
using System.Collections.Generic;
using System.Text;

namespace FenvaVio.Plug.Model.Other
{
    public class DescriptEnglish
    {
        public string DictType { get; set; }
        public List<EnDesc> ListDesc { get; set; }
        /// <summary>
        /// ListDesc starts as an empty list so callers can add to it without a null check.
        /// </summary>
        public DescriptEnglish()
        {
            ListDesc = new List<EnDesc>();
        }
    }
    public class EnDesc
    {
        /// <summary>
        /// 主键词
        /// </summary>
        public string Master { get; set; }
        /// <summary>
        /// 主键词说明
        /// </summary>
        public string Desc { get; set; }
    }
    /// <summary>
    /// 词意
    /// </summary>
    public class DictInfo
    {
        public string Dict1 { get; set; }
        public string Dict2 { get; set; }
        public string Phonetic { get; set; }
        public string PhoneticUK { get; set; }
        public string PhoneticUS { get; set; }
        public string SoundUK { get; set; }
        public string SoundUS { get; set; }
        public List<Mean> ListMeans { get; set; }
        public string Shape { get; set; }
        public string UseCase { get; set; }
        public string Distribution { get; set; }
        public string DictRoot { get; set; }
        /// <summary>
        /// 词典来源
        /// </summary>
        public string DictSource { get; set; }
        /// <summary>
        /// 搭配例句
        /// </summary>
        public string SortSentence { get; set; }
        /// <summary>
        /// 英文释义
        /// </summary>
        public string EnglishDescript { get; set; }
        /// <summary>
        /// 词源
        /// </summary>
        public string FullRoot { get; set; }
        /// <summary>
        /// 同音词
        /// </summary>
        public SameDict SameDict { get; set; }

        /// <summary>
        /// Dict1 and Dict2 start as "" and ListMeans as an empty list. The helpers below therefore
        /// see an empty list unless a caller replaces it with null.
        /// </summary>
        public DictInfo()
        {
            Dict1 = Dict2 = "";
            ListMeans = new List<Mean>();
        }
        /// <summary>
        /// 返回词性释义的拼合字符串
        /// </summary>
        /// <returns></returns>
        public string MeanString()
        {
            // A null or empty list yields "" rather than throwing.
            if (ListMeans == null || ListMeans.Count == 0)
                return "";
            var sb = new System.Text.StringBuilder();
            foreach (var m in ListMeans)
            {
                // The separator goes only between entries. Means with values "apple" and "fruit"
                // give "apple;fruit", with no trailing ";".
                if (sb.Length > 0)
                    sb.Append(";");
                // A null Value appends nothing, but the ";" before it is still added whenever
                // earlier text exists.
                sb.Append(m.Value);
            }
            return sb.ToString();
        }
        /// <summary>
        /// 取释义第一项的类型，如n、vt等
        /// </summary>
        /// <returns></returns>
        public string GetFirstDescType()
        {
            string strKey = "";
            // Both a null list and an empty list return "". Otherwise the first entry's Key is
            // returned as is, which may itself be null.
            if (ListMeans != null && ListMeans.Count > 0)
            {
                strKey = ListMeans[0].Key;
                return strKey;
            }
            else
            {
                return "";
            }
        }
        /// <summary>
        /// 取第一个释义内容
        /// </summary>
        /// <returns></returns>
        public string GetFirstDesc()
        {
            // Reads Count directly, so ListMeans must not be null here. An empty list returns "".
            if (this.ListMeans.Count > 0)
                return this.ListMeans[0].Value;
            else
                return "";
        }
    }

    public class Mean
    {
        public string Key { get; set; }
        public string Value { get; set; }
    }

}

using System.Collections.Generic;
//==============
// 词汇填空
//==============
namespace FenvaVio.Plug.Model.Test
{
    /// <summary>
    /// Fill-in item. RightOptions is a list, so a single blank may accept more than one correct
    /// entry.
    /// </summary>
    public class SentenceCompletionTestEntity : TestEntity
    {
        /// <summary>
        /// 单词
        /// </summary>
        public string Word { get; set; }

        /// <summary>
        /// 中文句子
        /// </summary>
        public string SentenceChinese { get; set; }

        /// <summary>
        /// //英文句子
        /// </summary>
        public string SentenceEnglish { get; set; }


        /// <summary>
        /// 选项内容
        /// </summary>
        public List<string> Options { get; set; }

        /// <summary>
        /// //正确选项列表
        /// </summary>
        public List<string> RightOptions { get; set; }
    }
}

/*
 * A spelling test item holding options, the answer and a processed text, plus three string parts
 * that are set at construction and read only through getters.
 */
using System.Collections.Generic;

//====================
// 单词拼写
//===================
namespace FenvaVio.Plug.Model.Test
{
    public class WordCompletionTestEntity : TestEntity
    {
        /// <summary>
        /// 选项
        /// </summary>
        public List<string> Options { get; set; }

        /// <summary>
        /// 正确答案
        /// </summary>
        public string Answer { get; set; }

        /// <summary>
        /// 处理后的文本
        /// </summary>
        public string RightHide { get; set; }

        /// <summary>
        /// This starts empty, but the constructor always overwrites it, possibly with null.
        /// </summary>
        private string leftStr = "";

        private string centerStr = "";

        private string rightStr = "";

        /// <summary>
        /// This is the only constructor, so every instance must supply all three parts, and nothing
        /// can change them afterwards.
        /// </summary>
        public WordCompletionTestEntity(string _left, string _center, string _right)
        {
            this.leftStr = _left;

            this.centerStr = _center;

            this.rightStr = _right;
        }

        public string GetLeft()
        {
            return this.leftStr;
        }

        public string GetCenter()
        {
            return this.centerStr;
        }

        public string GetRight()
        {
            return this.rightStr;
        }
    }
}

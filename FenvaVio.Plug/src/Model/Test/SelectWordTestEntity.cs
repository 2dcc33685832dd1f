using System.Collections.Generic;


namespace FenvaVio.Plug.Model.Test
{
    /// <summary>
    /// Same shape as SelectAnswerTestEntity, and RightIndex must be a valid index into Options.
    /// </summary>
    public class SelectWordTestEntity : TestEntity
    {
        /// <summary>
        /// 问题单词
        /// </summary>
        public string Word { get; set; }

        /// <summary>
        /// 根据单词获取正确答案
        /// </summary>
        public string Answer { get; set; }

        /// <summary>
        /// 选项内容
        /// </summary>
        public List<string> Options { get; set; }

        /// <summary>
        /// 正确选项位置(0..3)
        /// </summary>
        public int RightIndex { get; set; }

    }
}

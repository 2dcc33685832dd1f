namespace FenvaVio.Plug.Model.Other
{
    /// <summary>
    /// 回顾时间
    /// </summary>
    public class ReviewTime
    {
        /// <summary>
        /// 第几次回顾
        /// </summary>
        public int ReviewSeq { get; set; }
        /// <summary>
        /// 几天后回顾
        /// </summary>
        public int Day { get; set; }
        /// <summary>
        /// 几时后回顾
        /// </summary>
        public int Hour { get; set; }
        /// <summary>
        /// 几分后回顾
        /// </summary>
        public int Minute { get; set; }
        /// <summary>
        /// 默认测试设置
        /// </summary>
        public bool? IsTest { get; set; }
        /// <summary>
        /// 显示名称
        /// </summary>
        public string ReviewSeqName
        {
            get
            {
                // Built from ReviewSeq, so 3 gives 第3次.
                return "第" + this.ReviewSeq.ToString() + "次";
            }
            // Setter discards any value; the text always follows ReviewSeq.
            set
            {

            }
        }
    }
}

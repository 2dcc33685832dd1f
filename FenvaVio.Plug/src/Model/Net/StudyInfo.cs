namespace FenvaVio.Plug.Model.Net
{
    /// <summary>
    /// 学习数据统计
    /// </summary>
    public class StudyInfo
    {
        /// <summary>
        /// 统计日期
        /// </summary>
        public string UpdateDate { get; set; }
        /// <summary>
        /// 新词数量
        /// </summary>
        public int NewWords { get; set; }
        /// <summary>
        /// 复习词汇
        /// </summary>
        public int ReviewWords { get; set; }
        /// <summary>
        /// 忘记的词汇
        /// </summary>
        public int ForgetWords { get; set; }
        /// <summary>
        /// 得分
        /// </summary>
        public int Score { get; set; }
    }
}

namespace FenvaVio.Plug.Model.Other
{
    /// <summary>
    /// 快速回顾方法
    /// </summary>
    public class FastReviewModel
    {
        /// <summary>
        /// 名称
        /// </summary>
        public string ItemName { get; set; }
        /// <summary>
        /// 是否回顾
        /// </summary>
        public bool IsReview { get; set; }
        /// <summary>
        /// 是否熟悉（认识？）
        /// </summary>
        public bool IsFamiliar { get; set; }
        /// <summary>
        /// 用户词条ID
        /// </summary>
        public string UserWordId { get; set; }
        /// <summary>
        /// 再途保存一个基础变量
        /// </summary>
        public object Obj { get; set; }
    }
}

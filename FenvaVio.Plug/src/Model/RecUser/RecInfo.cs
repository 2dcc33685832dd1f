namespace FenvaVio.Plug.Model.RecUser
{
    /// <summary>
    /// 推广用户信息
    /// </summary>
    public class RecInfo
    {
        /// <summary>
        /// 推广用户ID
        /// </summary>
        public string UserId { get; set; }
        /// <summary>
        /// 推荐链接
        /// </summary>
        public string RecLink { get; set; }
        /// <summary>
        /// 推荐码
        /// </summary>
        public string RecNo { get; set; }
        /// <summary>
        /// 付款人收款码
        /// </summary>
        public string PayImageFile { get; set; }
        /// <summary>
        /// 推荐注册用户的总数量
        /// </summary>
        public int? TotalRegisterCount { get; set; }
        /// <summary>
        /// 推广用户本身赠送的VIP天数
        /// </summary>
        public int? PresentVipDays { get; set; }
        /// <summary>
        /// 推广总收益（包括注册收益和分成收益）
        /// </summary>
        public decimal? TotalProfit { get; set; }
        /// <summary>
        /// 可提取的收益（扣除已提取或已申请的部分）
        /// </summary>
        public decimal? AvailableProfit { get; set; }
        /// <summary>
        /// 推广用户状态，1-正常，2-冻结
        /// </summary>
        public int? RecStatus { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        public string Remark { get; set; }
    }
}

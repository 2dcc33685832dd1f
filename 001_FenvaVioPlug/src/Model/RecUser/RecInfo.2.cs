using System;

namespace FenvaVio.Plug.Model.RecUser
{
    /// <summary>
    /// 用户推荐码
    /// </summary>
    public class RecInfo
    {
        /// <summary>
        /// Has no table attributes, unlike the local models. The profit amounts are nullable
        /// decimals, and a null on either side of an arithmetic operation makes the result null, so
        /// default them first.
        /// </summary>
        public String UserId { get; set; }

        /// <summary>
        /// 推荐链接
        /// </summary>
        public String RecLink { get; set; }

        /// <summary>
        /// 推荐码
        /// </summary>
        public String RecNo { get; set; }

        /// <summary>
        /// 支付二维码
        /// </summary>
        public String PayImageFile { get; set; }

        /// <summary>
        /// 推荐注册人数
        /// </summary>
        public Nullable<int> TotalRegisterCount { get; set; }

        /// <summary>
        /// 赠送会员时长(天)
        /// </summary>
        public Nullable<int> PresentVipDays { get; set; }

        /// <summary>
        /// 推荐总收益
        /// </summary>
        public Nullable<decimal> TotalProfit { get; set; }

        /// <summary>
        /// 可用收益
        /// </summary>
        public Nullable<decimal> AvailableProfit { get; set; }

        /// <summary>
        /// 状态
        /// </summary>
        public Nullable<int> RecStatus { get; set; }

        public String Remark { get; set; }
    }
}

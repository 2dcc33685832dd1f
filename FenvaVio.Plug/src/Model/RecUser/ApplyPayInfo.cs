using System;

namespace FenvaVio.Plug.Model.RecUser
{
    /// <summary>
    /// 申请提现
    /// </summary>
    public class ApplyPayInfo
    {
        /// <summary>
        /// 提现申请ID（主键）
        /// </summary>
        public string PayId { get; set; }
        /// <summary>
        /// 推广用户ID
        /// </summary>
        public string UserId { get; set; }
        /// <summary>
        /// 推广用户账号
        /// </summary>
        public string Account { get; set; }
        /// <summary>
        /// 申请提现金额
        /// </summary>
        public decimal? ApplyAmt { get; set; }
        /// <summary>
        /// 申请时间
        /// </summary>
        public DateTime? CreateTime { get; set; }
        /// <summary>
        /// 申请状态:1-待审，2-正在办理，3-已转账，4-拒绝
        /// </summary>
        public int? ApplyStatus { get; set; }
        /// <summary>
        /// 办理时间
        /// </summary>
        public DateTime? SuccessTime { get; set; }
        /// <summary>
        /// 办理情况说明
        /// </summary>
        public string Remark { get; set; }
    }
}

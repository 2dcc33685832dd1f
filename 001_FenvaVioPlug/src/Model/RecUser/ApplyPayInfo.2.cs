using System;

namespace FenvaVio.Plug.Model.RecUser
{
    /// <summary>
    /// 用户提现
    /// </summary>
    public class ApplyPayInfo
    {
        public String PayId { get; set; }

        public String UserId { get; set; }

        public String Account { get; set; }

        /// <summary>
        /// A nullable decimal; use GetValueOrDefault before summing, so that a single null does not
        /// make the total null.
        /// </summary>
        public Nullable<decimal> ApplyAmt { get; set; }

        public Nullable<DateTime> CreateTime { get; set; }

        public Nullable<int> ApplyStatus { get; set; }

        public Nullable<DateTime> SuccessTime { get; set; }

        public String Remark { get; set; }
    }
}

using System;

namespace FenvaVio.Plug.Model.Net
{
    /// <summary>
    /// Nddc_User
    /// 用户表
    /// </summary>
    public class UserInfo
    {
        /// <summary>
        /// 用户ID
        /// </summary>
        public int UserID { get; set; }
        /// <summary>
        /// 邮箱
        /// </summary>
        public string Email { get; set; }
        /// <summary>
        /// 昵称
        /// </summary>
        public string NickName { get; set; }
        /// <summary>
        /// 密码
        /// </summary>
        public string Password { get; set; }
        /// <summary>
        /// token
        /// </summary>
        public string Token { get; set; }
        /// <summary>
        /// 注册日期
        /// </summary>
        public string RegDate { get; set; }
        /// <summary>
        /// 最后登录时间
        /// </summary>
        public string LastLoginDate { get; set; }
        /// <summary>
        /// 1表示正常 
        /// </summary>
        public int Status { get; set; }

        public string UserPic { get; set; }
        /// <summary>
        /// Left unset, VipExpiryDate is DateTime.MinValue, so IsVip reads false.
        /// </summary>
        public DateTime VipExpiryDate { get; set; }
        /// <summary>
        /// Compares dates only, on local time. The expiry day itself already counts as expired: if
        /// VipExpiryDate falls on today, IsVip is false, and it was true only up to yesterday.
        /// </summary>
        public bool IsVip
        {
            get
            {
                return this.VipExpiryDate.Date > DateTime.Now.Date;
            }
        }


    }
}

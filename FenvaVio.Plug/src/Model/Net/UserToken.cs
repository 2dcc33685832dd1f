using System;

namespace FenvaVio.Plug.Model.Net
{
   /// <summary>
   /// Login result for a user: nickname, token, ids, picture, VIP flag and expiry, two nullable
   /// grammar point counts, old-word flag and user type; isVip is stored, not computed from
   /// vipExpireDate.
   /// </summary>
   public class UserToken
    {

        public string nickName { get; set; }
        public string token { get; set; }
        public string userId { get; set; }
        /// <summary>
        /// 老用户列表需要
        /// </summary>
        public string account { get; set; }
        public bool isVip { get; set; }

        public string userPic { get; set; }

        public DateTime vipExpireDate { get; set; }

        public int? grammerPoint { get; set; }
        public int? grammerPoint2 { get; set; }

        public bool? hasOldWord { get; set; }

        public string userType { get; set; }


    }
}

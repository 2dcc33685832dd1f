using System;

namespace FenvaVio.Plug.Model.Local
{
    /// <summary>
    /// 本地数据库中，唯一一个用户数据，用于存储用户的成长树的总经验值和等级以及树的状态
    /// </summary>
    public class MdLocalUser
    {
        /// <summary>
        /// 成长树等级
        /// </summary>
        public int TreeLevel { get; set; }
        /// <summary>
        /// 成长树总经验
        /// </summary>
        public int TreeExperience { get; set; }
        /// <summary>
        /// 最后的登陆时间
        /// </summary>
        public DateTime UpdateTime { get; set; }
    }
}

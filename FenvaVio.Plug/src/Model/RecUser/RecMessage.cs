using System;

namespace FenvaVio.Plug.Model.RecUser
{
    /// <summary>
    /// 推广用户信息
    /// </summary>
    public class RecMessage
    {
        /// <summary>
        /// 消息ID（主键）
        /// </summary>
        public string MessageId { get; set; }
        /// <summary>
        /// 接收消息的用户ID
        /// </summary>
        public string UserId { get; set; }
        /// <summary>
        /// 消息内容
        /// </summary>
        public string Content { get; set; }
        /// <summary>
        /// 发送时间
        /// </summary>
        public DateTime? CreateTime { get; set; }
    }
}

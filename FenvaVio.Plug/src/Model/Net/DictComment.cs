/*
 * One user's comment on the word named by DictName, with author id, name and picture, a nullable
 * creation time and a nullable SupportNum count.
 */
using System;

namespace FenvaVio.Plug.Model.Net
{
    /// <summary>
    /// 解析释义的评论
    /// </summary>
   public class DictComment
    {
        public string CmtId { get; set; }
        public string DictName { get; set; }
        public string UserId { get; set; }
        public string NickName { get; set; }
        public string HeadPic { get; set; }
        public string Content { get; set; }
        public DateTime? CreateTime { get; set; }
        public int? SupportNum { get; set; } 
    }
}

/*
 * A message for UserId pointing at SubjectId, with nullable time and read flag; MessageSource and
 * MessageSourceName say where it came from.
 */
using System;

namespace FenvaVio.Plug.Model.Community
{
    public class MyMessageEntity
    {
        public string MessageId { get; set; }
        public string UserId { get; set; }
        public string Content { get; set; }
        public string SubjectId { get; set; }
        public DateTime? CreateTime { get; set; }
        public bool? IsReaded { get; set; }
        /// <summary>
        /// subject  要加载主题的内容
        ///  comment 要加载这个评论 和主题
        /// </summary>
        public string MessageSource { get; set; }
        public string MessageSourceName { get; set; }
    }
}

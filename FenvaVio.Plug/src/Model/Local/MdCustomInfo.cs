/*
 * A custom study entry in the group given by GroupId, with detail and simple text, a sound URL,
 * creation time and review tracking through ReviewCount, MaxReviewCount and ReviewTime.
 */
using System;

namespace FenvaVio.Plug.Model.Local
{
    public class MdCustomInfo
    {
        public int GroupId { get; set; }
        public int CustomId { get; set; }
        public string CustomName { get; set; }
        /// <summary>
        /// 详细内容(英语音标)
        /// </summary>
        public string Details { get; set; }
        /// <summary>
        /// 简单内容(英语释义)
        /// </summary>
        public string Simple { get; set; }
        public int MaxReviewCount { get; set; }
        public int ReviewCount { get; set; }
        public DateTime ReviewTime { get; set; }
        public string SoundUrl { get; set; }
        public DateTime CreateTime { get; set; }
    }
}

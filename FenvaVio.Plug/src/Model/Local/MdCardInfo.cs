/*
 * A local study card with content, group, review, view and show counters and a Vertimestamp
 * version value, copyable through Clone.
 */
using System;

namespace FenvaVio.Plug.Model.Local
{
    public class MdCardInfo : ICloneable
    {
        public string CardId { get; set; }
        public string UserId { get; set; }
        public string GroupId { get; set; }
        public string CardName { get; set; }
        public string Content { get; set; }
        public DateTime CreateTime { get; set; }
        public DateTime ReviewTime { get; set; }
        public int ReviewCount { get; set; }
        public int ViewCount { get; set; }
        public int ShowCount { get; set; }
        public string ExtendInfo { get; set; }
        public string Label { get; set; }
        public string Remark { get; set; }
        public int Vertimestamp { get; set; }
        /// <summary>
        /// MemberwiseClone copies every property; all are strings or value types, so setting a
        /// property on the copy leaves the original unchanged.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }
    }
}

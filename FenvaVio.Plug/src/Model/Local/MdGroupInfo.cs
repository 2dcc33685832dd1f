/*
 * A local word group owned by UserId, with review and system flags, language, type, a nullable
 * creation time, remark and a Vertimestamp version value.
 */
using System;

namespace FenvaVio.Plug.Model.Local
{
    public class MdGroupInfo
    {
        public string GroupId { get; set; }
        public string GroupName { get; set; }
        public string UserId { get; set; }
        public bool IsReview { get; set; }
        public bool IsSystem { get; set; }
        public string Language { get; set; }
        public DateTime? CreateTime { get; set; }
        public string GroupType { get; set; }
        public int Vertimestamp { get; set; }
        public string Remark { get; set; }
    }
}

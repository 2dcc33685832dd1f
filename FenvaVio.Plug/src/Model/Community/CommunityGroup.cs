/*
 * A community group's display settings: name, nullable sort order, background and foreground
 * colors as strings, type, remark and a nullable enable flag.
 */
using System;

namespace FenvaVio.Plug.Model.Community
{
    public class CommunityGroup
    {
        public string GroupId { get; set; }
        public string GroupName { get; set; }
        public int? Sort { get; set; }
        public string BackColor { get; set; }
        public string ForeColor { get; set; }
        public DateTime? CreateTime { get; set; }
        public string Remark { get; set; }
        public string GroupType { get; set; }
        public bool? IsEnable { get; set; }
    }
}

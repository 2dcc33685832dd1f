/*
 * A user-defined group of custom entries, keyed by an integer id, with a disable flag.
 */
using System;

namespace FenvaVio.Plug.Model.Local
{
   public class MdCustomGroupInfo
    {
        public int GroupId { get; set; }
        public string GroupName { get; set; }
        public bool IsDisabled { get; set; }
        public DateTime CreateTime { get; set; }
    }
}

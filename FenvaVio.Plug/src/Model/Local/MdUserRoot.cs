/*
 * Links a user to a word root by RootId under URID, with review and view counts and times.
 */
using System;

namespace FenvaVio.Plug.Model.Local
{
   public class MdUserRoot
    {
        public string URID { get; set; }
        public string UserId { get; set; }
        public string RootId { get; set; }

        public int ReviewCount { get; set; }
        public int ViewCount { get; set; }
        public DateTime UpdateTime { get; set; }
        public DateTime ReviewTime { get; set; }
    }
}

using System;

namespace FenvaVio.Plug.Model.RecUser
{
    /// <summary>
    /// Plain message record with no table mapping; CreateTime may be null.
    /// </summary>
    public class RecMessage
    {
        public String MessageId { get; set; }

        public String UserId { get; set; }

        public String Content { get; set; }

        public Nullable<DateTime> CreateTime { get; set; }
    }
}

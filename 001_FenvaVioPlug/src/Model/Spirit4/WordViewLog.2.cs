using System;
using Chloe.Annotations;

namespace FenvaVio.Plug.Model.Spirit4
{
    /// <summary>
    /// Links a view record to a UserWord through UserWordId. ViewResult is nullable, and UserId is
    /// not mapped.
    /// </summary>
    [TableAttribute("WordViewLog")]
    public class WordViewLog
    {
        [Chloe.Annotations.Column(IsPrimaryKey = true)]
        public String LogId { get; set; }

        public String UserWordId { get; set; }

        public String Word { get; set; }

        public Nullable<int> ViewResult { get; set; }

        public Nullable<DateTime> CreateTime { get; set; }

        public Nullable<int> SynchVersion { get; set; }

        [NotMapped]
        public string UserId { get; set; }
    }
}

using Chloe.Annotations;
using System;

//===========================================
//  用户单词表
//===========================================
namespace FenvaVio.Plug.Model.Spirit4
{
    /// <summary>
    /// The counters are nullable, so use GetValueOrDefault before arithmetic; lifted operators give
    /// null when either side is null.
    /// </summary>
    [TableAttribute("UserWord")]
    public class UserWord
    {
        [Chloe.Annotations.Column(IsPrimaryKey=true)]
        public String UserWordId { get; set; }

        public String Word { get; set; }

        public String NoteId { get; set; }

        public String Descript { get; set; }

        public Nullable<DateTime> AddTime { get; set; }

        public Nullable<int> RollerCount { get; set; }

        public Nullable<int> ForgetConut { get; set; }

        public Nullable<int> ReviewCount { get; set; }

        public Nullable<int> SynchVersion { get; set; }

        public Nullable<int> ErrorCount { get; set; }

        public String StyleConfig { get; set; }

        public String Labels { get; set; }

        public Nullable<DateTime> LatelyTime { get; set; }

        public Nullable<Boolean> IsFamiliar { get; set; }

        /// <summary>
        /// The fields below are not mapped; TestCount, UserId, DictInfo, Checked and MaxReviewCount
        /// exist only in memory.
        /// </summary>
        [NotMapped]
        public Nullable<int> TestCount { get; set; }

        [NotMapped]
        public string UserId { get; set; }

        [NotMapped]
        public FenvaVio.Plug.Model.Other.DictInfo DictInfo { get; set; }

        [NotMapped]
        public bool Checked { get; set; }

        [NotMapped]
        public int MaxReviewCount { get; set; }
    }
}

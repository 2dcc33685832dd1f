using System;

namespace FenvaVio.Plug.Model.Net
{
    /// <summary>
    /// A user's word record from the network side. It holds the note it belongs to, user notes,
    /// split text and language, plus nullable counters and times for remembering, forgetting,
    /// showing, reviewing and practice, and the attached dictInfo.
    /// </summary>
    public class UserDict
    {
        public string DictId { get; set; }
        public string DictName { get; set; }

        public string UserId { get; set; }
        public string NoteId { get; set; }
        public string UserMind { get; set; }
        public DateTime? CreateTime { get; set; }
        public int? RememberCount { get; set; }
        public int? ForgetCount { get; set; }
        public int? ShowCount { get; set; }
        public DateTime? UpdateTime { get; set; }
        public DateTime? ReviewTime { get; set; }
        public string Split { get; set; }
        public string Language { get; set; }
        public int? PracticeCount { get; set; }

        public int? ErrorCount { get; set; }

        public DateTime? PracticeTime { get; set; }
        public Other.DictInfo dictInfo { get; set; }


    }
}

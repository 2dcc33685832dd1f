/*
 * A user's word book with nullable word and learned counts, creation time and learning flag.
 */
using System;

namespace FenvaVio.Plug.Model.Net
{
    /// <summary>
    /// 词书表
    /// </summary>
    public class UserBook
    {
        public string BookId { get; set; }
        public string UserId { get; set; }
        public string BookName { get; set; }
        public int? DictNum { get; set; }
        public int? LearnNum { get; set; }
        public DateTime? CreateTime { get; set; }
        public bool? IsLearning { get; set; }
        public string Remark { get; set; }
    }
}

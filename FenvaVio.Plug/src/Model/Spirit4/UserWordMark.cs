/*
 * Chloe maps this entity to the UserWordMark table with MarkId as its primary key, and each row
 * ties a mark type and two free extension strings to a user word, a note and a user.
 */
using System;
using Chloe.Annotations;
//======================
// 单词书记号
//======================
namespace FenvaVio.Plug.Model.Spirit4
{
    [TableAttribute("UserWordMark")]
    public class UserWordMark
    {
        [Chloe.Annotations.Column(IsPrimaryKey = true)]
        public String MarkId { get; set; }

        public String UserWordId { get; set; }

        public String MarkType { get; set; }

        public String Ext1 { get; set; }

        public String Ext2 { get; set; }

        public Nullable<int> SynchVersion { get; set; }

        public Nullable<DateTime> CreateTime { get; set; }

        public String UserId { get; set; }

        public String NoteId { get; set; }
    }
}

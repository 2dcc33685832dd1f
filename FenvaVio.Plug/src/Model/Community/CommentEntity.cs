/*
 * A comment on a subject, linked by SubjectId and, for replies, ReplyCommentId, with nullable
 * time, check status and like count; the two fields after the marker hold the commenter's picture
 * and name.
 */
using System;

namespace FenvaVio.Plug.Model.Community
{
    public class CommentEntity
    {
        public string CommentId { get; set; }
        public string SubjectId { get; set; }
        public string ReplyCommentId { get; set; }
        public string Content { get; set; }
        public string UserId { get; set; }
        public DateTime? CreateTime { get; set; }
        public string ImageFile { get; set; }
        public string SoundFile { get; set; }
        public int? CheckStatus { get; set; }
        public int? LikeCount { get; set; }
        //额外信息：
        public string UserHeadPic { get; set; }
        public string NickName { get; set; }


    }
}

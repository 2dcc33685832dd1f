/*
 * A community post with content, image, author, group, check status and like count, plus display
 * fields after the marker such as author picture, nickname and the post's comments.
 */
using System;
using System.Collections.Generic;

namespace FenvaVio.Plug.Model.Community
{
    public class SubjectEntity
    {
        public string SubjectId { get; set; }
        public string Content { get; set; }
        public string ImageFile { get; set; }
        public string UserId { get; set; }
        public string SubjectType { get; set; }
        public DateTime? CreateTime { get; set; }
        public string GroupId { get; set; }
        public int? CheckStatus { get; set; }
        public int? LikeNum { get; set; }
        public string Remark { get; set; }
        //以下是额外的信息
        public string ResContent { get; set; }
        public string Topic { get; set; }
        public string ItemName { get; set; }
        public string UserHeadPic { get; set; }
        /// <summary>
        /// Null by default, since nothing here creates the list; callers must check before
        /// iterating.
        /// </summary>
        public List<CommentEntity> ListComment { get; set; }

        public string NickName { get; set; } 
    }
}

/*
 * Chloe maps this class to the DeleteObject table, and each row records one deleted object by its
 * type and key, with a creation time and a sync version.
 */
using System;
using Chloe.Annotations;

namespace FenvaVio.Plug.Model.Spirit4
{
    /// <summary>
    /// 记录删除信息
    /// </summary>
    [TableAttribute("DeleteObject")]
    public class DeleteObject
    {
        [Chloe.Annotations.Column(IsPrimaryKey = true)]
        public string DeleteId { get; set; }

        /// <summary>
        /// 被删除对象类型
        /// 如单词DelWord,词本:DelNoteBook，复习记录：DelReviewPlan，词本释义:DelNoteDesc
        /// </summary>
        public String DeleteType { get; set; }

        /// <summary>
        /// 具体的GUID
        /// </summary>
        public String DeleteKey { get; set; }

        /// <summary>
        /// 扩展字段
        /// </summary>
        public String Extend { get; set; }

        public Nullable<DateTime> CreateTime { get; set; }

        public Nullable<int> SynchVersion { get; set; }

        /// <summary>
        /// UserId has no column in the table and lives only in memory.
        /// </summary>
        [NotMapped]
        public string UserId { get; set; }
    }
}

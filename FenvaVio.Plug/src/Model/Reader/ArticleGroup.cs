/*
 * Plain settable data holder for an article group record, where every property may be left null.
 */
using System;

namespace FenvaVio.Plug.Model.Reader
{
    /// <summary>
    /// 文章分组
    /// </summary>
    public class ArticleGroup
    {
        public String GroupId { get; set; }

        public String GroupName { get; set; }

        /// <summary>
        /// Null means no sort order was set.
        /// </summary>
        public Nullable<int> Sort { get; set; }

        public Nullable<DateTime> CreateTime { get; set; }

        public Nullable<Boolean> IsEnable { get; set; }

        public String ParentGroupId { get; set; }

        public String Remark { get; set; }
    }
}

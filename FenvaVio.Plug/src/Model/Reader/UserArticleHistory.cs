/*
 * Plain data holder linking a user and an article by string identifiers, with nullable creation
 * and update times.
 */
using System;

namespace FenvaVio.Plug.Model.Reader
{
    public class UserArticleHistory
    {
        public String RowId { get; set; }

        public String ArticleId { get; set; }

        public String UserId { get; set; }

        public String ReadArticleId { get; set; }

        public Nullable<DateTime> CreateTime { get; set; }

        public Nullable<DateTime> UpdateTime { get; set; }
    }
}

using System;
//==================
// 模拟卡片
//====================
namespace FenvaVio.Plug.Model.Res
{
    /// <summary>
    /// Unlike the user tables, this has no UserId. SourceUser holds the contributor, and SupportNum
    /// may be null.
    /// </summary>
    [Chloe.Annotations.TableAttribute("CardTemplate")]
    public class CardTemplate
    {
        [Chloe.Annotations.Column(IsPrimaryKey = true)]
        public String CardId { get; set; }

        public String Word { get; set; }

        /// <summary>
        /// 来源于那个用户
        /// </summary>
        public String SourceUser { get; set; }

        public String Template { get; set; }

        public Nullable<int> SupportNum { get; set; }

        public Nullable<DateTime> CreateTime { get; set; }

        public Nullable<int> SynchVersion { get; set; }
    }
}

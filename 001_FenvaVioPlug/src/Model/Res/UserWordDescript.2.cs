using System;
//========================
// 用户单词释义
//========================
namespace FenvaVio.Plug.Model.Res
{
    [Chloe.Annotations.TableAttribute("UserWordDescript")]
    public class UserWordDescript
    {
        /// <summary>
        /// The key is DescId, so Word alone does not identify a row.
        /// </summary>
        [Chloe.Annotations.ColumnAttribute(IsPrimaryKey=true)]
        public String DescId { get; set; }

        public String Word { get; set; }

        public String Descript { get; set; }

        public Nullable<DateTime> CreateTime { get; set; }

        public Nullable<int> SynchVersion { get; set; }
    }
}

using System;
//======================
// 词库脑图
//====================
namespace FenvaVio.Plug.Model.Res
{
    [Chloe.Annotations.TableAttribute("WordMind")]
    public class WordMind
    {
        /// <summary>
        /// Keyed by MindId, so Word and SourceUser alone do not identify a row.
        /// </summary>
        [Chloe.Annotations.ColumnAttribute(IsPrimaryKey=true)]
        public String MindId { get; set; }

        public String Word { get; set; }

        public String SourceUser { get; set; }

        public String Mind { get; set; }

        public Nullable<int> SynchVersion { get; set; }
    }
}

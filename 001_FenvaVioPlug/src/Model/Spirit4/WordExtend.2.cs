using Chloe.Annotations;
using System;
//==================================
// 单词扩展 
//==================================
namespace FenvaVio.Plug.Model.Spirit4
{
    /// <summary>
    /// Keyed by WExtId, not by Word. Ext1 to Ext5 are free text columns whose meaning is set by the
    /// code that writes them.
    /// </summary>
    [TableAttribute("WordExtend")]
    public class WordExtend
    {
        [Chloe.Annotations.Column(IsPrimaryKey = true)]
        public String WExtId { get; set; }

        public String Word { get; set; }

        /// <summary>
        /// 用户识记词条
        /// </summary>
        public String UserDesc { get; set; }

        /// <summary>
        /// 脑图
        /// </summary>
        public String WordMind { get; set; }

        public String CardInfo { get; set; }

        /// <summary>
        ///(是否模拟考试过)0:<Space><Space>1：已参加考试且没采用模拟释义标记
        /// </summary>
        public String Split { get; set; }

        public String Ext1 { get; set; }

        public String Ext2 { get; set; }

        public String Ext3 { get; set; }

        public String Ext4 { get; set; }

        public String Ext5 { get; set; }

        public Nullable<int> SynchVersion { get; set; }

        /// <summary>
        /// Not mapped, so the ORM never reads or writes it.
        /// </summary>
        [NotMapped]
        public string UserId { get; set; }
    }
}

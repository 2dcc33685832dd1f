using System;
using Chloe.Annotations;

namespace FenvaVio.Plug.Model.Spirit4
{
    /// <summary>
    /// UserId is a mapped column here, unlike most models in this set, which keep it in memory
    /// only.
    /// </summary>
    [TableAttribute("MyResLibraryItem")]
    /// <summary>
    /// 资源项
    /// </summary>
    public class MyResLibraryItem : IDropItem
    {
        [Chloe.Annotations.Column(IsPrimaryKey = true)]
        public String ItemId { get; set; }

        public String ItemName { get; set; }

        /// <summary>
        /// 所属资源包
        /// </summary>
        public String ResId { get; set; }

        public String UserId { get; set; }

        /// <summary>
        /// 参考答案
        /// </summary>
        public String Answer { get; set; }

        /// <summary>
        /// 内容部分
        /// </summary>
        public String Content { get; set; }

        /// <summary>
        /// 脑图
        /// </summary>
        public String Mind { get; set; }

        /// <summary>
        /// 鼠标悬停提示
        /// </summary>
        public String HoverTip { get; set; }

        public Nullable<DateTime> CreateTime { get; set; }

        public Nullable<int> SynchVersion { get; set; }

        /// <summary>
        /// 扩展栏位1
        /// </summary>
        public string Ext1 { get; set; }

        /// <summary>
        /// 扩展栏位2
        /// </summary>
        public string Ext2 { get; set; }

        /// <summary>
        /// 扩展栏位3
        /// </summary>
        public string Ext3 { get; set; }

        /// <summary>
        /// 扩展栏位4
        /// </summary>
        public string Ext4 { get; set; }

        /// <summary>
        /// 扩展栏位5
        /// </summary>
        public string Ext5 { get; set; }

        //==========================
        //非映射字段
        [NotMapped]
        public string ResName { get; set; }

        /// <summary>
        /// Returns ResName, which is not mapped, so it is null until a caller sets it.
        /// </summary>
        public string GetDropText()
        {
            return this.ResName;
        }
    }
}

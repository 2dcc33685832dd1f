using Chloe.Annotations;
using System;

namespace FenvaVio.Plug.Model.Public
{
    /// <summary>
    /// 计划库
    /// </summary>
    [TableAttribute("ResLibrary")]
    public class ResLibrary
    {
        [Chloe.Annotations.Column(IsPrimaryKey = true)]
        public String ResId { get; set; }

        public String ResName { get; set; }

        public String Title { get; set; }

        public Nullable<int> Sort { get; set; }

        public Nullable<Boolean> IsEnable { get; set; }

        public String ResType { get; set; }

        public String Remark { get; set; }

        public Nullable<DateTime> CreateTime { get; set; }

        public Nullable<int> SynchVersion { get; set; }

        /// <summary>
        /// Mirrors MyResLibrary, except that VersionCode is not mapped here while MyResLibrary
        /// stores it as a column.
        /// </summary>
        public String ItemType { get; set; }

        //===========
        //非映射字段
        [NotMapped]
        public String VersionCode { get; set; }

        /// <summary>
        /// FileName, UpdateLog and NetFileName are not mapped, and the ORM never fills them.
        /// </summary>
        [NotMapped]
        public String FileName { get; set; }

        [NotMapped]
        public String UpdateLog { get; set; }

        [NotMapped]
        public string NetFileName { get; set; }
    }
}

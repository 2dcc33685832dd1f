using System;
using Chloe.Annotations;

namespace FenvaVio.Plug.Model.Spirit4
{
    /// <summary>
    /// 资源包
    /// </summary>
    [TableAttribute("MyResLibrary")]
    public class MyResLibrary : ICloneable, IDropItem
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

        public String OfficialResId { get; set; }

        public String VersionCode { get; set; }

        public String ItemType { get; set; }

        //==========
        //非映射字段
        [NotMapped]
        public Nullable<int> ItemCount { get; set; }
        /// <summary>
        /// UserId, ItemCount and ItemId are not mapped, and the ORM never fills them.
        /// </summary>
        [NotMapped]
        public string UserId { get; set; }

        [NotMapped]
        public string ItemId { get; set; }
        //===============

        /// <summary>
        /// 克隆自身
        /// </summary>
        /// <returns></returns>
        public Object Clone()
        {
            // Shallow copy. Every member is a string or a nullable value, so the copy shares
            // nothing that can be changed in place.
            return this.MemberwiseClone();
        }

        public string GetItemTypeName()
        {
            return MyResLibrary.GetItemTypeName(this.ItemType);
        }

        /// <summary>
        /// Maps a raw ItemType code without needing an instance. Null and unknown codes fall back
        /// to the same text as Text.
        /// </summary>
        public static string GetItemTypeName(string ItemType)
        {
            if (ItemType != null)
            {
                switch (ItemType)
                {
                    case "Text":
                        {
                            return "图文";
                        }

                    case "Mind":
                        {
                            return "脑图";
                        }

                    case "Tip":
                        {
                            return "底部提示";
                        }

                    case "Data":
                        {
                            return "基础数据";
                        }
                }
            }
            return "图文";
        }

        public string GetDropText()
        {
            return this.ResName;
        }
    }
}

/*
 * Groups settings into one object: an ad list, main-window options such as share and video links,
 * the latest version and its update log, a chat switch, pay-window text, and tree levels. Each
 * TreeLevel names a tree for the range from min to max.
 */
using System.Collections.Generic;

namespace FenvaVio.Plug.Model.Other
{
   public class SystemParam
    {
        public List<AdInfo> adlist { get; set; }

        public MianWindowSet mianWindow { get; set; }

        public ExtendFunction extendFunction { get; set; }
        public PayWindow payWindow { get; set; }

        /// <summary>
        /// Null unless set; nothing here checks the min and max ranges for order or overlap.
        /// </summary>
        public List<TreeLevel> listTreeLevel { get; set; }
    }

    public class MianWindowSet
    {
        public bool isShowShare { get; set; }
        public string learnTip { get; set; }

        public string shareLink { get; set; }

        public string videoLink { get; set; }

        public bool enableRec { get; set; }
        public string recDescript { get; set; }

        public string latestVersion { get; set; }
        public string updateLog { get; set; }
        
    }
    public class ExtendFunction
    {
        
        public bool enableChat { get; set; }
    }

    public class AdInfo
    {
        public string adName { get; set; }
        public string imageUrl { get; set; }
        public string link { get; set; }
    }
    public class PayWindow
    {
        public string descript { get; set; }
    }

    public class TreeLevel
    {
        public int min { get; set; }
        public int max { get; set; }
        public string tree { get; set; }
    }
}

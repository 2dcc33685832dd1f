using System;

namespace FenvaVio.Plug.Model.Other
{
    /// <summary>
    /// LRC字幕文件信息集
    /// </summary>
    public class LrcInfo
    {
        /// <summary>
        /// 播放时间
        /// </summary>
        public TimeSpan Time { get; set; }
        /// <summary>
        /// 音频文本
        /// </summary>
        public string Content { get; set; }
        /// <summary>
        /// 音板文本
        /// </summary>
        public string Desc { get; set; }
    }
}

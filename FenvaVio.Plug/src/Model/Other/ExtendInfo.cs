namespace FenvaVio.Plug.Model.Other
{
    /// <summary>
    /// 词条卡片支持的信息
    /// </summary>
    public class ExtendInfo
    {
        /// <summary>
        /// 标识色，记忆词意、例句、词库源词意、长难句、词根记忆词性等属性
        /// </summary>
        public string Key { get; set; }
        /// <summary>
        /// 要展示的文本内容
        /// </summary>
        public string Text { get; set; }
        /// <summary>
        /// 图标URL
        /// </summary>
        public string IconUrl { get; set; }
    }
}

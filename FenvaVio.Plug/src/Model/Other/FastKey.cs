namespace FenvaVio.Plug.Model.Other
{
    /// <summary>
    /// Hotkey bindings stored as strings, one per action, including the ticker actions for
    /// choosing, playing and viewing the selected roller. enableFastKey turns the whole set on or
    /// off as one switch, so each binding keeps its value while the set is disabled.
    /// </summary>
    public class FastKey
    {
        /// <summary>
        /// 截屏翻译
        /// </summary>
        public string keyScreenAreaDict { get; set; }
        /// <summary>
        /// 语句输入
        /// </summary>
        public string keySentenceInput { get; set; }
        /// <summary>
        /// 变形词查询
        /// </summary>
        public string keyTansformMouse { get; set; }
        /// <summary>
        /// 划词查词
        /// </summary>
        public string keyQueryMouse { get; set; }
        /// <summary>
        /// 全屏翻译
        /// </summary>
        public string keyScreenDict { get; set; }
        /// <summary>
        /// 智能拼读
        /// </summary>
        public string keyReviewOne { get; set; }
        /// <summary>
        /// 显示/隐藏
        /// </summary>
        public string keyVisible { get; set; }
        /// <summary>
        /// 弹出词典查询
        /// </summary>
        public string keyQuery { get; set; }
        /// <summary>
        /// 置顶
        /// </summary>
        public string keySwitchPenetrate { get; set; }
        /// <summary>
        /// 加入到笔记
        /// </summary>
        public string keyAddToNote { get; set; }
        /// <summary>
        /// 快速加词
        /// </summary>
        public string keyFastAddWord { get; set; }
        /// <summary>
        /// 选择上一个滚动条
        /// </summary>
        public string keySelectPreRoller { get; set; }
        /// <summary>
        /// 选择下一个滚动条
        /// </summary>
        public string keySelectNextRoller { get; set; }
        /// <summary>
        /// 播放选中的滚动条
        /// </summary>
        public string keyPlaySelectRoller { get; set; }
        /// <summary>
        /// 查看选中的滚动条
        /// </summary>
        public string keyViewSelectRoller { get; set; }

        /// <summary>
        /// 启用快捷键
        /// </summary>
        public bool enableFastKey { get; set; }
    }
}

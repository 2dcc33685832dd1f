namespace FenvaVio.Plug.Model.Other
{
    /// <summary>
    /// Display and study settings. The ranges in the member comments are not enforced here, and
    /// values are stored as given, so callers must clamp them: rollerOpacity 0.2–0.9, rollerSpeed
    /// 5–30, rollerScaleSize 12–36, reviewAfter 3–15. translateMode and runPathMode are plain ints
    /// and are never checked against their listed codes.
    /// </summary>
    public class Basic
    {
        /// <summary>
        /// 陌生词汇每日限额
        /// </summary>
        public int limitStrangeDict { get; set; }
        /// <summary>
        /// 用户词条每日限额
        /// </summary>
        public int limitUserDict { get; set; }
        /// <summary>
        /// 测试词条每次限额
        /// </summary>
        public int limitTestDict { get; set; }
        /// <summary>
        /// 词典卡片内容项
        /// </summary>
        public int customInfoCount { get; set; }
        /// <summary>
        /// 翻词结果显示N秒
        /// </summary>
        public int waitNextSecond { get; set; }
        /// <summary>
        /// 翻译模式：0-中译英；1-英译中；2-单词
        /// </summary>
        public int translateMode { get; set; }
        /// <summary>
        /// 透明度（0.2-0.9）
        /// </summary>
        public double rollerOpacity { get; set; }
        /// <summary>
        /// 滚动速度（5-30秒）
        /// </summary>
        public double rollerSpeed { get; set; }
        /// <summary>
        /// 词条大小（12-36）
        /// </summary>
        public double rollerScaleSize { get; set; }
        /// <summary>
        /// 回顾前时间间隔（3-15分钟）
        /// </summary>
        public int reviewAfter { get; set; }
        /// <summary>
        /// 闪示用户例句
        /// </summary>
        public bool isVisibleExample { get; set; }
        /// <summary>
        /// 置顶显示
        /// </summary>
        public bool danmakuTopmost { get; set; }
        /// <summary>
        /// 单击复制快速清除标记
        /// </summary>
        public bool quickTrimSpace { get; set; }
        /// <summary>
        /// 过滤冠词和代词不添加到轨道
        /// </summary>
        public bool filterWord { get; set; }
        /// <summary>
        /// 自动复制翻译结果
        /// </summary>
        public bool transAutoCopyResult { get; set; }
        /// <summary>
        /// 轨道交通模式：1表示由上到下,0表示由下到上
        /// </summary>
        public int runPathMode { get; set; }
        /// <summary>
        /// 跳动字符的显示描述内容
        /// </summary>
        public bool isShowRollerDesc { get; set; }
        /// <summary>
        /// 左击回顾
        /// </summary>
        public bool leftClickReview { get; set; }
        /// <summary>
        /// 监听口述
        /// </summary>
        public bool IsSpeechListen { get; set; }
        /// <summary>
        /// 开启桌面小窗
        /// </summary>
        public bool enableDeskMiniWindow { get; set; }
        /// <summary>
        /// 点击播放音效
        /// </summary>
        public string clickPlaySound { get; set; }
        /// <summary>
        /// 自动加入默认本
        /// </summary>
        public bool autoJoinNote { get; set; }
        /// <summary>
        /// 轨道跑动回顾（单词轨道滚动完才算回顾完成）
        /// </summary>
        public bool rollerEndReview { get; set; }
        /// <summary>
        /// 默认启用点击回顾完毕
        /// </summary>
        public bool defaultReviewFinish { get; set; }
        /// <summary>
        /// 默认使用的皮肤
        /// </summary>
        public string defaultSkin { get; set; }
        /// <summary>
        /// 回顾时展现脑图
        /// </summary>
        public bool showMind { get; set; }
        /// <summary>
        /// 回顾时展现底部提示
        /// </summary>
        public bool showBottomTip { get; set; }
        /// <summary>
        /// 开启蓝牙铃声提示
        /// </summary>
        public bool enableBluetoothRing { get; set; }
        /// <summary>
        /// 显示升级提示升级
        /// </summary>
        public bool showToast { get; set; }
    }
}

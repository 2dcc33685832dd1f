using System;
using System.Collections.Generic;

namespace FenvaVio.Plug.Model.Other
{
    /// <summary>
    /// tts配置
    /// </summary>
    public class Tts
    {
        /// <summary>
        /// 选中的tts音调
        /// </summary>
        public int ttsTone { get; set; }
        /// <summary>
        /// 选中的tts语速
        /// </summary>
        public int ttsSpeed { get; set; }
        /// <summary>
        /// 选中的tts发音人
        /// </summary>
        public int ttsPerson { get; set; }
        /// <summary>
        /// 选择的发音库名称
        /// </summary>
        public string libraryName { get; set; }
        /// <summary>
        /// 选择的发音库的中文名
        /// </summary>
        public string libraryChineseName { get; set; }
    }

    /// <summary>
    /// 循环播放配置
    /// </summary>
    public class LoopPlay
    {
        /// <summary>
        /// 是否播放释义
        /// </summary>
        public bool loopPlayDesc { get; set; }
        /// <summary>
        /// 播放完一个单词的等待时间
        /// </summary>
        public int loopPlayWaitSecond { get; set; }
    }

    /// <summary>
    /// 词典播放器参数
    /// </summary>
    public class DictPlayer
    {
        /// <summary>
        /// 播放词汇类型
        /// </summary>
        public int playDictMode { get; set; }
        /// <summary>
        /// 播放数量
        /// </summary>
        public int playDictCount { get; set; }
        /// <summary>
        /// 播放下一个词汇的等待时间(下一个词频率)
        /// </summary>
        public int playDictNextWaitSecond { get; set; }
        /// <summary>
        /// 锁定桌面组件
        /// </summary>
        public bool lockDesktopComponent { get; set; }
        /// <summary>
        /// 播放释义
        /// </summary>
        public bool playDesc { get; set; }
        /// <summary>
        /// 切换组件单词时间
        /// </summary>
        public int timerChangeWord { get; set; }

        /// <summary>
        /// 播放时最前端置顶
        /// </summary>
        public bool enableTopmost { get; set; }

        /// <summary>
        /// 启用定时切换单词
        /// </summary>
        public bool enableTimerChange { get; set; }

    }

    /// <summary>
    /// 测试选择界面参数
    /// </summary>
    public class PracticeSelect
    {
        /// <summary>
        /// 滚动条是否开启
        /// </summary>
        public bool isOpen { get; set; }
        /// <summary>
        /// 展示词汇的最大数量
        /// </summary>
        public int maxShowCount { get; set; }
        /// <summary>
        /// 展示模式
        /// </summary>
        public int selectMode { get; set; }
        /// <summary>
        /// 播放试音
        /// </summary>
        public bool playSound { get; set; }
    }

    /// <summary>
    /// 词根详情显示参数
    /// </summary>
    public class DictRootOption
    {
        /// <summary>
        /// 滚动条是否开启
        /// </summary>
        public bool isOpen { get; set; }
        /// <summary>
        /// 展示词汇的最大数量
        /// </summary>
        public int maxShowCount { get; set; } 
    }

    /// <summary>
    /// 滚动条区域
    /// </summary>
    public class Areas
    {
        /// <summary>
        /// start and end bound one ticker area. They are doubles, so fractional positions keep
        /// their precision when the settings are saved and loaded.
        /// </summary>
        public double start { get; set; }
        public double end { get; set; }
    }

    /// <summary>
    /// 滚动条区域
    /// </summary>
    public class RollerAreas
    {
        /// <summary>
        /// 全新词汇区域
        /// </summary>
        public Areas newdict { get; set; }
        /// <summary>
        /// 今日复习区域
        /// </summary>
        public Areas reviewdict { get; set; }
        /// <summary>
        /// 随机测试区域
        /// </summary>
        public Areas practicedict { get; set; }
        /// <summary>
        /// 随机卡片区域
        /// </summary>
        public Areas carddict { get; set; }
        /// <summary>
        /// 词根词缀区域
        /// </summary>
        public Areas rootdict { get; set; }
    }

    /// <summary>
    /// 首页卡片展示
    /// </summary>
    public class DictCardView : IComparable<DictCardView>
    {
        public string name { get; set; }
        public string key { get; set; }
        public int sort { get; set; }
        public bool enable { get; set; }

        /// <summary>
        /// Orders cards by sort ascending, so List.Sort puts lower numbers first: sorts 3, 1, 2
        /// come out as 1, 2, 3. Equal sort values return 0, and List.Sort is unstable, so tied
        /// cards can come back in any order. Passing null throws a NullReferenceException.
        /// </summary>
        public int CompareTo(DictCardView other)
        {
            if (sort > other.sort)
                return 1;
            else if (sort == other.sort)
                return 0;
            else
                return -1;
        }
    }

    /// <summary>
    /// 自动触发设置
    /// </summary>
    public class TriggerItem
    {
        /// <summary>
        /// screenX is the threshold that operators compares against. The comment below lists
        /// "&gt;=" and "&lt;=" as its values.
        /// </summary>
        public double screenX { get; set; }
        /// <summary>
        /// >= <= 
        /// </summary>
        public string operators { get; set; }
        public bool isTrigger { get; set; }
    }

    /// <summary>
    /// 自动触发设置
    /// </summary>
    public class AutoTrigger
    {

        // 开启关闭
        public bool enable { get; set; }
        // 自动触发设置
        public List<TriggerItem> triggers { get; set; }
    }

    /// <summary>
    /// everyday小目标
    /// </summary>
    public class SmallTarget
    {
        public string startDate { get; set; }
        public string endDate { get; set; }
        public int targetWord { get; set; }
        public int totalDay { get; set; }
        public int dayNeedNum { get; set; }
        /// <summary>
        /// Only startDate decides whether the target is on. endDate, targetWord, totalDay and
        /// dayNeedNum are ignored here, and a whitespace-only startDate still counts as enabled.
        /// </summary>
        public bool IsEnable()
        {
            return !string.IsNullOrEmpty(startDate);
        }
    }

    /// <summary>
    /// 小组件的样式的配置
    /// </summary>
    public class RollerStyle
    {
        /// <summary>
        /// 背景色
        /// </summary>
        public string background { get; set; }
        /// <summary>
        /// 前景色
        /// </summary>
        public string foreground { get; set; }
        /// <summary>
        /// 透明度
        /// </summary>
        public double opacity { get; set; }
        public double zoom { get; set; }
        public int cornerRadius { get; set; }
        public bool border { get; set; }
        public bool showAnswer { get; set; }
        public bool showPhonetic { get; set; }
        public string padding { get; set; }
    }

    /// <summary>
    /// Root of the runtime user settings. Nothing here creates the sections or lists, so each stays
    /// null until it is assigned or read from stored data. Check for null before use.
    /// </summary>
    public class RuntimeUserConfig
    {
        public Basic basic { get; set; }

        public FastKey fastKey { get; set; }

        public Tts tts { get; set; }

        public LoopPlay loopPlay { get; set; }

        public DictPlayer dictPlayer { get; set; }

        public PracticeSelect practiceSelect { get; set; }

        public DictRootOption dictRootOption { get; set; }

        public RollerAreas rollerAreas { get; set; }

        //首页词汇卡片的顺序
        public List<DictCardView> dictCard { get; set; }

        //自动触发设置
        public AutoTrigger autoTrigger { get; set; }

        //小目标设置
        public SmallTarget smallTarget { get; set; }

        //组件样式设置
        public RollerStyle rollerStyle { get; set; }


    }



}

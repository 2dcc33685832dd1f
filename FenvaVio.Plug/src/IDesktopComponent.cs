using FenvaVio.Plug.Model.Spirit4;

namespace FenvaVio.Plug
{
    /// <summary>
    /// Desktop widget contract. Per the comments below, PlayNextDict and PlayPreDict both pick at
    /// random, so calling one does not undo the other.
    /// </summary>
    public interface IDesktopComponent
    {
       /// <summary>
       /// 重新加载数据
       /// </summary>
        void ReloadData();

        /// <summary>
        /// 设置播放的Dict
        /// </summary>
        /// <param name="dict"></param>
        void SetLoopPlay(UserWord dict);

        /// <summary>
        /// 设置组件的播放状态变化的时间
        /// </summary>
        /// <param name="second"></param>
        void SetLoopTimerTick(int second);

        /// <summary>
        /// 随机切换到下一个词汇
        /// </summary>
        void PlayNextDict();

        /// <summary>
        /// 随机切换到上一个词汇
        /// </summary>
        void PlayPreDict();

        void SetVisible(bool isVisible);
    }
}

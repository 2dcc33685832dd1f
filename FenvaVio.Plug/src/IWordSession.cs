/*
 * Declares word operations: a lookup that hands its DictInfo to the callback instead of returning
 * it, sound playback by URL, and two ReviewPlan actions.
 */
using FenvaVio.Plug.Model.Other;
using FenvaVio.Plug.Model.Spirit4;

namespace FenvaVio.Plug
{
    public delegate void ReadDictInfoCallBack(DictInfo dictInfo);
    public interface IWordSession
    {
        void QueryWordInfo(System.Windows.Window window, string word, ReadDictInfoCallBack readDictInfoCallBack);
        void PlaySound(string url);
        void ReviewDict(ReviewPlan userDict);
        void SetDictFamiliar(ReviewPlan userDict);
    }
}

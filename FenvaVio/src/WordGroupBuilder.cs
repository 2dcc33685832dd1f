/*
 * Groups a learner's saved words by one chosen criterion and returns one group per distinct key.
 * Words that have an add time are read oldest first. Each word gets a text key from the selected
 * mode, and words sharing a key land in the same list. The level and dictionary-rating modes each
 * load matching dictionary rows from a second database once, on first use, and then look up every
 * word in that in-memory list. The rating mode also records a tip for each group key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FenvaVio.Plug.Model.Other;
using FenvaVio.Plug;
using Chloe;
using Newtonsoft.Json.Linq;
using FenvaVio.Plug.Model.Res;
using Newtonsoft.Json;
using System.Windows;
using FenvaVio.Plug.Model;
using FenvaVio.Plug.Model.Spirit4;
using System.Windows.Controls;
using System.Xml.Serialization;

/// <summary>
/// 用户相关功能
/// </summary>
public sealed class WordGroupBuilder
{
    /// <summary>
    /// 获取所有单词本
    /// </summary>
    /// <param name="db"></param>
    /// <returns></returns>
    public List<WordGroupEntity> BuildWordGroups(DbSession db, WordGroupMode order)
    {
        // Rows without AddTime are excluded, which keeps the AddTime.Value reads in the day and
        // week cases from throwing. Ordering by add time also fixes the order of words inside each
        // group.
        var all = db.Query<UserWord>().Where(e => (e.AddTime != null)).OrderBy(e => e.AddTime).ToList();


        // Maps each group key to its words. The tip dictionary below is filled only by
        // DictLevelSmall.
        Dictionary<string, List<UserWord>> dicGroup = new Dictionary<string, List<UserWord>>();
        Dictionary<string, string> dicGroupTip = new Dictionary<string, string>();
        // Both caches stay null until their mode first needs them, so only the selected mode's
        // query runs, and only once per call.
        List<EnglishLib> listCache = null;
        List<WordDescribe> listWordDescribeCache = null;

        // Declared outside the loop, so a mode matching no case leaves every word under the
        // initial key in one single group.
        string key = string.Empty;
        foreach (var item in all)
        {
            switch (order)
            {
                case WordGroupMode.SystemReviewCountSmall:
                    key = string.Format("您的复习系数:{0}", item.ReviewCount);
                    break;
                case WordGroupMode.SystemErrorCountSmall:
                    // A null error count is treated as 0, so such words share the zero-error
                    // group.
                    key = string.Format("您的错误次数:{0}", item.ErrorCount.GetValueOrDefault(0));
                    break;
                case WordGroupMode.WordLengthSmall:
                    key = string.Format("单词长度:{0}", item.Word.Length);
                    break;
                case WordGroupMode.FirstLetter:
                    // Word must be non-empty here, since its first character is read. For example,
                    // "apple" and "Apple" both go under A.
                    key = string.Format("首字母:{0}", item.Word[0].ToString().ToUpper());
                    break;
                case WordGroupMode.AddTimeDaySmall:
                    // One group per calendar day, written as four-digit year, month and day.
                    key = item.AddTime.Value.ToString("yyyy-MM-dd");
                    break;
                case WordGroupMode.AddTimeWeekSmall:
                    // Divides the day of the year by 7 as a double, so day 10 gives about 1.43
                    // before ListChunker.DoubleToInt turns it into the week number. The year
                    // prefix keeps equal week numbers from different years apart.
                    var week = ListChunker.DoubleToInt(((double)item.AddTime.Value.DayOfYear / (double)7)).ToString();
                    key = string.Format("{0}第{1}周", item.AddTime.Value.Year, week);
                    break;
                case WordGroupMode.SystemInternalLevelSmall:
                    if (listCache == null)
                    {
                        listCache = new List<EnglishLib>();
                        var db2 = AppHost.getInstance().FenvaVioDb;
                        var searches = all.Select(a => a.Word).ToList();
                        // The word list goes through ListChunker.SplitList with 500, and one query
                        // runs per list it returns, so no single Contains query carries every
                        // word.
                        var listParams = ListChunker.SplitList(searches, 500);
                        foreach (var items in listParams)
                        {
                            List<string> seacrhItems = items;
                            // ToList runs the query inside the same iteration, so the captured
                            // list is always the current chunk.
                            var tempList = db2.Query<EnglishLib>().Where(e => seacrhItems.Contains(e.word)).ToList();
                            listCache.AddRange(tempList);
                        }
                    }
                    // If the library holds the same word more than once, the first row loaded
                    // wins.
                    var w1 = listCache.Where(a => a.word == item.Word).FirstOrDefault();
                    if (w1 == null)
                    {
                        key = "没获取到";
                    }
                    else
                    {
                        // The key is whatever TextChecker.GetLeft extracts from mean_cn with the
                        // given marker. An empty result falls back to the same group as a missing
                        // word.
                        key = TextChecker.GetLeft("描述:", w1.mean_cn);
                        if (key == string.Empty)
                        {
                            key = "没获取到";
                        }
                    }
                    break;
                case WordGroupMode.DictLevelSmall:
                    if (listWordDescribeCache == null)
                    {
                        listWordDescribeCache = new List<WordDescribe>();
                        var db2 = AppHost.getInstance().FenvaVioDb;
                        var searches = all.Select(a => a.Word).ToList();
                        var listParams = ListChunker.SplitList(searches, 500);
                        foreach (var items in listParams)
                        {
                            List<string> seacrhItems = items;
                            var tempList = db2.Query<WordDescribe>().Where(e => seacrhItems.Contains(e.Word)).ToList();
                            listWordDescribeCache.AddRange(tempList);
                        }
                    }
                    var w = listWordDescribeCache.Where(a => a.Word == item.Word).FirstOrDefault();
                    // A missing row, a missing DictInfo or an empty DictRoot all go to the
                    // fallback group.
                    if (w == null || w.DictInfo == null || string.IsNullOrEmpty(w.DictInfo.DictRoot))
                    {
                        key = "没获取到";
                    }
                    else
                    {
                        // DictRoot holds a JSON array, and only its first element decides the
                        // group. The title and key are read from the fields named by
                        // Gloabl.DictInfoName and Gloabl.DictInfoKey.
                        var wordInfo = JArray.Parse(w.DictInfo.DictRoot);
                        if (wordInfo.Count > 0)
                        {
                            JObject wordinfo = wordInfo[0] as JObject;
                            string dictTitle = wordinfo[Gloabl.DictInfoName].ToString();
                            string dictKey = wordinfo[Gloabl.DictInfoKey].ToString();
                            key = string.Format("您词典评分:{0}", dictTitle);
                            // The first word that produces a given title decides the tip. Later
                            // words with the same title but a different dict key leave it
                            // unchanged.
                            if (!dicGroupTip.ContainsKey(key))
                            {
                                dicGroupTip.Add(key, dictKey);
                            }
                        }
                        else
                        {
                            key = "没获取到";
                        }

                    }
                  
                    break;
            }

            // A group is created the first time its key is seen, so no group is ever empty.
            if (!dicGroup.ContainsKey(key))
            {
                dicGroup.Add(key, new List<UserWord>());
            }
            dicGroup[key].Add(item);
        }
        var returnResult = new List<WordGroupEntity>();
        foreach (var item in dicGroup.Keys)
        {
            var entity = new WordGroupEntity();
            entity.GroupName = item;
            entity.ListWord = dicGroup[item];
            // GroupTip is set only for rating groups that have a recorded tip. All other groups
            // keep the entity's default.
            if (dicGroupTip.ContainsKey(item))
            {
                entity.GroupTip = dicGroupTip[item];
            }
            
            returnResult.Add(entity);
        }

        return returnResult;
    }


}

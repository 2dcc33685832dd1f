/*
 * Delivers a word's dictionary entry through a callback, straight from the local database when a
 * usable entry is stored, and otherwise from a background job. A second entry point queues
 * prefetching for a list of words. Each request packs its inputs into a small context object whose
 * method is run through UiDispatcher.Async.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using FenvaVio.Plug.Model.Res;
using Chloe;
using FenvaVio.Plug.Model;
using Newtonsoft.Json;
using System.Windows;
using FenvaVio.Plug;
using Newtonsoft.Json.Linq;
using FenvaVio.Plug.Model.Other;

/// <summary>
/// 提供查词相关
/// </summary>
public sealed partial class DictInfoLoader
{

    /// <summary>
    /// 开始查词典并回调
    /// </summary>
    public static void LoadDictInfo(Window w, string key, ReadDictInfoCallBack callback)
    {
    
        var db = AppHost.getInstance().FenvaVioDb;
        WordDescribe model = db.Query<WordDescribe>().Where(e => e.Word == key).FirstOrDefault();
        DictInfo rootModle = null;
        if (model != null)
        {
            rootModle = model.DictInfo;
            // A stored entry without a UK sound value counts as incomplete, so its row is deleted
            // and the word is fetched again.
            if (rootModle!=null && string.IsNullOrEmpty(rootModle.SoundUK)) {
                db.Delete(model);
                rootModle = null;
            }

            if (rootModle!=null)
            {
                // On a cache hit the callback runs synchronously, before LoadDictInfo returns.
                callback(rootModle);
                return;
            }      
        }
        var context = new DictInfoContext();
        context.Word = key;
        // DictInfo is always null at this point. Describe may be null, or may be a row that was
        // just deleted or has no DictInfo.
        context.DictInfo = rootModle;
        context.Describe = model;
        context.Context = db;
        context.Owner = w;
        context.Callback = callback;
        // From here on the callback is invoked only by StartQueryCb, not by this method.
        UiDispatcher.Async(new ThreadStart(context.StartQueryCb));
    }


    /// <summary>
    /// 后台预取单词
    /// </summary>
    /// <param name="words"></param>
    public static void PrefetchWords(List<string> words)
    {
        // The caller's list is stored as-is, without copying.
        var context = new WordListContext();
        context.Words = words;
        UiDispatcher.Async(new ThreadStart(context.QueryWords));
    }


    private sealed partial class DictInfoContext
    {
        public string Word;
        public DictInfo DictInfo;
        public WordDescribe Describe;
        public DbSession Context;
        public Window Owner;
        public ReadDictInfoCallBack Callback;

        public void StartQueryCb()
        {
            DictInfo = Fetch(Context, Word);
            Owner.Dispatcher.BeginInvoke(new Action(() => Callback(DictInfo)));
        }
    }

    private sealed partial class WordListContext
    {
        public List<string> Words;

        public void QueryWords()
        {
            var db = AppHost.getInstance().FenvaVioDb;
            foreach (var word in Words)
            {
                if (db.Query<WordDescribe>().Where(e => e.Word == word).FirstOrDefault() == null)
                {
                    Fetch(db, word);
                }
            }
        }
    }

    /// <summary>Asks the server for word's entry now, on the calling thread, and stores it; null when none.</summary>
    public static DictInfo FetchOnline(string word)
    {
        return Fetch(AppHost.getInstance().FenvaVioDb, word);
    }

    /// <summary>
    /// Asks the server for word's entry and stores it as the word's WordDescribe row; null when
    /// the server gives none.
    /// </summary>
    private static DictInfo Fetch(DbSession db, string word)
    {
        var result = ApiClient.Post("查询单词", new { Word = word }) as JObject;
        if (result == null)
        {
            return null;
        }
        var info = result.ToObject<DictInfo>();
        db.Delete<WordDescribe>(e => e.Word == word);
        db.Insert(new WordDescribe { Word = word, FullyContent = JsonConvert.SerializeObject(info) });
        return info;
    }
}

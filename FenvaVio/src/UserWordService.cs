/*
 * Manages a learner's vocabulary words and their review schedule through a Chloe database session.
 * It creates word rows, schedules review plans from a notebook's JSON list of day/hour/minute
 * stages, closes reviews, logs views, deletes words, and fills short descriptions from dictionary
 * tables. Most methods act on UserWord, ReviewPlan, WordViewLog and MyNoteBook rows in the
 * caller's DbSession, and most inserts and updates stamp SynchVersion from SyncClock.ady(true). A
 * word's ReviewCount indexes the notebook's stages, so GetNextReviewPlan reads the stage the word
 * is at, and MarkReviewed calls it before raising the count. The root methods at the end open
 * their own user database and keep MdUserRoot progress per signed-in user and root.
 */
using Chloe;
using Newtonsoft.Json;
using FenvaVio.Plug.Model.Other;
using FenvaVio.Plug.Model.Res;
using FenvaVio.Plug.Model.Spirit4;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

public sealed class UserWordService
{
    /// <summary>
    /// Returns words whose Descript equals origin and that have at least one WordViewLog row with
    /// ViewResult 0; origin is bound as a parameter rather than written into the SQL text.
    /// </summary>
    public List<UserWord> FindUserWords(DbSession c, string origin)
    {

        var userWord = c.SqlQuery<UserWord>("select * from UserWord where UserWordId in (select distinct UserWordId from WordViewLog where ViewResult=0) and Descript=@origin", new Chloe.DbParam("origin", origin)).ToList();
        return userWord;

    }

    /// <summary>
    /// Looks the word up by its text and note id. An existing row is returned untouched, so score,
    /// tip and the caller's reviewPlan change only when a new word is inserted. A new word starts
    /// with zero reviews and RollerCount 1, so its first plan comes from stage 0 of the notebook.
    /// When both the caller's reviewPlan and a new plan exist, the caller's object receives the new
    /// ReviewTime.
    /// </summary>
    public UserWord FindOrAddUserWord(DbSession c, string wordName, string referId, ReviewPlan reviewPlan)
    {
        var reviewDate = new { word = wordName, referId = referId };
        var _userWord = (from w in c.Query<UserWord>()
                         where w.Word == reviewDate.word && w.NoteId == reviewDate.referId
                         select w).FirstOrDefault();
        if (_userWord != null)
        {
            return _userWord;
        }
        _userWord = new UserWord();
        _userWord.AddTime = DateTime.Now;
        _userWord.Descript = string.Empty;
        _userWord.ForgetConut = 0;
        _userWord.NoteId = reviewDate.referId;
        _userWord.ReviewCount = 0;
        _userWord.RollerCount = 1;
        _userWord.SynchVersion = SyncClock.ady(true);
        _userWord.UserWordId = Guid.NewGuid().ToString();
        _userWord.Word = reviewDate.word;
        c.Insert(_userWord);
        // GetNextReviewPlan looks the word up by id, so it has to run after the insert above.
        var _reviePlan = GetNextReviewPlan(c, _userWord.UserWordId, 0);
        if (reviewPlan != null && _reviePlan != null)
        {
            reviewPlan.ReviewTime = _reviePlan.ReviewTime;
        }
        UserScoreService.AddScore(c, ScoreAction.AddWord);
        AppHost.hhv().hii().ShowTip("9000" + 10);
        return _userWord;
    }

    public List<UserWord> AddUserWordsForNote(DbSession c, List<string> wordNames, string referId)
    {
        // The lookup holds every UserWord row across all notes, so a word already present in any
        // note is skipped; when several rows share a text, the first one read wins.
        var dbWords = c.Query<UserWord>().ToList();
        var dbWordDict = new Dictionary<string, UserWord>();
        foreach (var cc in dbWords)
        {
            if (!dbWordDict.ContainsKey(cc.Word))
            {
                dbWordDict.Add(cc.Word, cc);
            }
        }
        var allUserWords = new List<UserWord>();
        foreach (var w in wordNames)
        {
            if (dbWordDict.ContainsKey(w))
            {
                continue;
            }
            UserWord ct = new UserWord();
            ct.AddTime = DateTime.Now;
            ct.Descript = string.Empty;
            ct.ForgetConut = 0;
            ct.NoteId = referId;
            ct.ReviewCount = 0;
            ct.RollerCount = 1;
            ct.SynchVersion = SyncClock.ady(true);
            ct.UserWordId = Guid.NewGuid().ToString();
            ct.Word = w;
            allUserWords.Add(ct);
            // Adding the new text with a null value makes later repeats in wordNames skip too,
            // e.g. ["run","run"] inserts one row.
            dbWordDict.Add(w, null);
        }
        c.InsertRange(allUserWords);
        var mb = (from m in c.Query<MyNoteBook>()
                  where m.NoteId == referId
                  select m).FirstOrDefault();
        // Without a notebook for referId, or with an empty stage list, the new words are kept but
        // get no ReviewPlan.
        if (mb == null)
        {
            return allUserWords;
        }
        // Only the first stage is used, because every word inserted here has a review count of 0.
        List<ReviewTime> reviewTimes = JsonConvert.DeserializeObject<List<ReviewTime>>(mb.ReviewPlan);
        if (reviewTimes.Count == 0)
        {
            return allUserWords;
        }
        ReviewTime reviewTime = reviewTimes[0];
        var addReviPlas = new List<ReviewPlan>();
        foreach (var uw in allUserWords)
        {
            ReviewPlan r = new ReviewPlan();
            r.CreateTime = DateTime.Now;
            r.Result = 0;
            r.ReviewId = Guid.NewGuid().ToString();
            DateTime dt = DateTime.Now;
            // Example: a stage of Day 1, Hour 2, Minute 30 reached at 09:00 gives a review at
            // 11:30 on the next day.
            dt = dt.AddDays((double)reviewTime.Day);
            dt = dt.AddHours((double)reviewTime.Hour);
            r.ReviewTime = dt.AddMinutes((double)reviewTime.Minute);
            r.ReviewType = 0;
            r.UserWordId = uw.UserWordId;
            r.Word = uw.Word;
            r.NoteId = uw.NoteId;
            r.SynchVersion = SyncClock.ady(true);
            addReviPlas.Add(r);
        }
        c.InsertRange(addReviPlas);
        return allUserWords;
    }

    /// <summary>
    /// Unlike AddUserWordsForNote, only words already in this note are skipped. New rows have no
    /// AddTime and RollerCount 0, and they get no review plan; MarkReviewed fills AddTime at the
    /// word's first review.
    /// </summary>
    public List<UserWord> InsertMissingUserWords(DbSession c, List<string> wordNames, string noteId)
    {
        var reviewDate = new { word = wordNames, noteId = noteId };
        var dbWords = c.Query<UserWord>().Where((UserWord w) => w.NoteId == reviewDate.noteId).ToList();
        var dbWordDict = new Dictionary<string, UserWord>();
        foreach (var cc in dbWords)
        {
            if (!dbWordDict.ContainsKey(cc.Word))
            {
                dbWordDict.Add(cc.Word, cc);
            }
        }
        var allUserWords = new List<UserWord>();
        foreach (var w in wordNames)
        {
            if (dbWordDict.ContainsKey(w))
            {
                continue;
            }
            UserWord ct = new UserWord();
            ct.AddTime = null;
            ct.Descript = string.Empty;
            ct.ForgetConut = 0;
            ct.NoteId = noteId;
            ct.ReviewCount = 0;
            ct.RollerCount = 0;
            ct.SynchVersion = SyncClock.ady(true);
            ct.UserWordId = Guid.NewGuid().ToString();
            ct.Word = w;
            allUserWords.Add(ct);
            dbWordDict.Add(w, null);
        }
        c.InsertRange(allUserWords);
        return allUserWords;
    }

    /// <summary>
    /// Uses the word's stored ReviewCount as an index into the notebook's stages. Returns null and
    /// inserts nothing when the notebook is missing or every stage is used up, e.g. 3 stages and
    /// ReviewCount 3. A positive reviewCount sets the time that many minutes from now; zero or less
    /// uses the stage's day/hour/minute offset. IsTest is copied from the chosen stage in both
    /// cases.
    /// </summary>
    public ReviewPlan GetNextReviewPlan(DbSession c, string userWordId, int reviewCount)
    {
        var reviewData = new { word = userWordId, timeN = reviewCount };
        var _userWord = (from w in c.Query<UserWord>()
                         where w.UserWordId == reviewData.word
                         select w).FirstOrDefault();
        var _notebook = (from n in c.Query<MyNoteBook>()
                         where n.NoteId == _userWord.NoteId
                         select n).FirstOrDefault();
        if (_notebook == null)
        {
            return null;
        }
        List<ReviewTime> planTime = JsonConvert.DeserializeObject<List<ReviewTime>>(_notebook.ReviewPlan);
        if (planTime.Count <= _userWord.ReviewCount)
        {
            return null;
        }
        ReviewTime planChoose = planTime[_userWord.ReviewCount.Value];
        ReviewPlan _reviewPlan = new ReviewPlan();
        _reviewPlan.CreateTime = DateTime.Now;
        _reviewPlan.Result = 0;
        _reviewPlan.ReviewId = Guid.NewGuid().ToString();
        if (reviewData.timeN > 0)
        {
            _reviewPlan.ReviewTime = DateTime.Now.AddMinutes((double)reviewData.timeN);
        }
        else
        {
            DateTime rt = DateTime.Now;
            rt = rt.AddDays((double)planChoose.Day);
            rt = rt.AddHours((double)planChoose.Hour);
            _reviewPlan.ReviewTime = rt.AddMinutes((double)planChoose.Minute);
        }
        _reviewPlan.ReviewType = 0;
        _reviewPlan.UserWordId = _userWord.UserWordId;
        _reviewPlan.Word = _userWord.Word;
        _reviewPlan.NoteId = _userWord.NoteId;
        _reviewPlan.SynchVersion = SyncClock.ady(true);
        _reviewPlan.IsTest = planChoose.IsTest;
        c.Insert(_reviewPlan);
        return _reviewPlan;
    }

    /// <summary>
    /// Schedules a ReviewType 1 plan reviewCount minutes from now without consulting the notebook's
    /// stages, e.g. 10 gives a review ten minutes ahead; IsTest is left unset.
    /// </summary>
    public ReviewPlan CreateImmediateReviewPlan(DbSession c, string userWordId, int reviewCount)
    {
        var reviewData = new { word = userWordId, timeN = reviewCount };
        var _userWord = (from w in c.Query<UserWord>()
                         where w.UserWordId == reviewData.word
                         select w).FirstOrDefault();
        ReviewPlan _reviewPlan = new ReviewPlan();
        _reviewPlan.CreateTime = DateTime.Now;
        _reviewPlan.NoteId = _userWord.NoteId;
        _reviewPlan.Result = 0;
        _reviewPlan.ReviewId = Guid.NewGuid().ToString();
        _reviewPlan.ReviewTime = DateTime.Now.AddMinutes((double)reviewData.timeN);
        _reviewPlan.ReviewType = 1;
        _reviewPlan.UserWordId = _userWord.UserWordId;
        _reviewPlan.Word = _userWord.Word;
        _reviewPlan.SynchVersion = SyncClock.ady(true);
        c.Insert(_reviewPlan);
        return _reviewPlan;
    }

    /// <summary>
    /// Closes the first open plan (Result 0) found for the word, if there is one, with Result 1 and
    /// the actual review time; any other open plans stay open. The plan is closed even if the word
    /// itself is then missing and null is returned.
    /// </summary>
    public ReviewPlan MarkReviewed(DbSession c, string userWordId, int reviewCount)
    {
        var reviewDate = new { wordId = userWordId, timeN = reviewCount };
        var _reviewPlan = (from rp in c.Query<ReviewPlan>()
                           where rp.UserWordId == reviewDate.wordId && rp.Result == 0
                           select rp).FirstOrDefault();
        if (_reviewPlan != null)
        {
            c.TrackEntity(_reviewPlan);
            _reviewPlan.Result = 1;
            _reviewPlan.FactReviewTime = DateTime.Now;
            _reviewPlan.SynchVersion = SyncClock.ady(true);
            c.Update(_reviewPlan);
        }
        var _userWord = (from w in c.Query<UserWord>()
                         where w.UserWordId == reviewDate.wordId
                         select w).FirstOrDefault();
        if (_userWord == null)
        {
            return null;
        }
        // This runs before ReviewCount is raised, so the next stage is chosen from the count
        // before this review: a word at 1 gets stage 1 and then moves to 2.
        var _addReviewPlan = GetNextReviewPlan(c, reviewDate.wordId, reviewDate.timeN);
        c.TrackEntity(_userWord);
        UserWord u = _userWord;
        int? currentCount = u.ReviewCount;
        // A null ReviewCount stays null rather than becoming 1.
        int? nextCount = currentCount.HasValue ? new int?(currentCount.GetValueOrDefault() + 1) : null;
        u.ReviewCount = nextCount;
        // Words made by InsertMissingUserWords have no AddTime; their first review sets it.
        if (!_userWord.AddTime.HasValue)
        {
            _userWord.AddTime = DateTime.Now;
        }
        _userWord.SynchVersion = SyncClock.ady(true);
        c.Update(_userWord);
        UserScoreService.AddScore(c, ScoreAction.ReviewWord);
        AppHost.hhv().hii().ShowTip("9000" + 3);
        return _addReviewPlan;
    }

    /// <summary>
    /// Ends the schedule of a word. ForgetConut takes the old ReviewCount, and ReviewCount becomes
    /// the number of stages, so GetNextReviewPlan returns null for the word from then on.
    /// </summary>
    public void RefreshReviewSchedule(DbSession c, string userWordId)
    {
        var reviewDate = new { wordId = userWordId };
        var _userWord = (from w in c.Query<UserWord>()
                         where w.UserWordId == reviewDate.wordId
                         select w).FirstOrDefault();
        var _mybook = (from m in c.Query<MyNoteBook>()
                       where m.NoteId == _userWord.NoteId
                       select m).FirstOrDefault();
        List<ReviewTime> allReview = JsonConvert.DeserializeObject<List<ReviewTime>>(_mybook.ReviewPlan);
        c.TrackEntity(_userWord);
        _userWord.ForgetConut = _userWord.ReviewCount;
        _userWord.ReviewCount = allReview.Count;
        _userWord.SynchVersion = SyncClock.ady(true);
        c.Update(_userWord);
        int clientSyncVersion = SyncClock.ady(true);
        // Every open plan of the word is closed in one update, and all of them share the same sync
        // version.
        c.Update((ReviewPlan p) => p.UserWordId == reviewDate.wordId && p.Result == 0, (ReviewPlan r) => new ReviewPlan
        {
            Result = 1,
            FactReviewTime = DateTime.Now,
            SynchVersion = clientSyncVersion
        });
    }

    public void DeleteUserWordsByIds(DbSession c, List<string> userWordIds)
    {
        var str = new StringBuilder();
        var dbParams = new List<DbParam>();
        foreach (var cmd in userWordIds)
        {
            if (str.Length > 0)
            {
                str.Append(',');
            }
            var paramName = "id" + dbParams.Count;
            str.AppendFormat("@{0}", paramName);
            dbParams.Add(new DbParam(paramName, cmd));
        }
        var dbDel = "Delete From UserWord where UserWordId in (" + str.ToString() + ") ";
        c.Session.ExecuteNonQuery(dbDel, dbParams.ToArray());
    }

    /// <summary>
    /// The words (by id) have gone on the roller once more: each one's RollerCount rises by one,
    /// with a new sync version so that the next push sends it.
    /// </summary>
    public void agw(DbSession c, List<string> userWordIds)
    {
        // One version is taken for the whole batch, so every matched row gets the same value, and
        // the increment is expressed in a single update over all ids.
        int version = SyncClock.ady(true);
        c.Update<UserWord>(w => userWordIds.Contains(w.UserWordId), w => new UserWord { RollerCount = w.RollerCount + 1, SynchVersion = version });
    }

    /// <summary>
    /// Inserts a view log with ViewResult 0 and returns it; the word row itself is not changed.
    /// </summary>
    public WordViewLog AddWordViewLog(DbSession c, string userWordId, string wordName)
    {
        WordViewLog mywordView = new WordViewLog();
        mywordView.CreateTime = DateTime.Now;
        mywordView.LogId = Guid.NewGuid().ToString();
        mywordView.SynchVersion = SyncClock.ady(true);
        mywordView.UserWordId = userWordId;
        mywordView.ViewResult = 0;
        mywordView.Word = wordName;
        c.Insert(mywordView);
        return mywordView;
    }

    /// <summary>
    /// Resets ViewResult to 0 on all earlier logs of the word, then inserts a new log with
    /// ViewResult 0. Afterwards every log of the word has ViewResult 0, which is the condition
    /// FindUserWords filters on.
    /// </summary>
    public void UpdateWordReferences(DbSession c, string userWordId, string wordName)
    {
        var updateSql = "update WordViewLog set ViewResult=0 where UserWordId=@userWordId";
        c.Session.ExecuteNonQuery(updateSql, new DbParam("userWordId", userWordId));
        var insertSql = "INSERT INTO  WordViewLog ( LogId, ViewResult, Word, UserWordId, SynchVersion, CreateTime) VALUES ( @logId, 0, @word, @userWordId, @synchVersion, @createTime)";
        c.Session.ExecuteNonQuery(insertSql, new DbParam("logId", Guid.NewGuid().ToString()), new DbParam("word", wordName), new DbParam("userWordId", userWordId), new DbParam("synchVersion", SyncClock.ady(true)), new DbParam("createTime", DateTime.Now));
    }

    public void DeleteUserWordAndPlans(DbSession c, string userWordId)
    {
        var wordData = new { wordId = userWordId };
        // The word row is deleted first, then all of its review plans, whatever their Result.
        c.Delete((UserWord u) => u.UserWordId == wordData.wordId);
        c.Delete((ReviewPlan r) => r.UserWordId == wordData.wordId);
    }

    /// <summary>
    /// Uses the session from AppHost.hhv().hiu() rather than one from the caller, and loads the
    /// WordDescribe rows for all the words in one query. Descript is appended to rather than
    /// replaced, so any existing text stays in front of the new words.
    /// </summary>
    public void FillWordDescriptions(List<UserWord> userWords)
    {
        var word = new { cmdWord = System.Linq.Enumerable.ToList(System.Linq.Enumerable.Select(userWords, s => s.Word)) };
        DbSession dbCon = AppHost.hhv().hiu();
        var wordDesc = (from c in dbCon.Query<WordDescribe>()
                        where word.cmdWord.Contains(c.Word)
                        select c).ToList();
        foreach (var userWord in userWords)
        {
            var curdesc = System.Linq.Enumerable.FirstOrDefault(from ss in wordDesc
                                                                where ss.Word == userWord.Word
                                                                select ss);
            if (curdesc != null && curdesc.DictInfo != null)
            {
                DictInfo desc = curdesc.DictInfo;
                // The Distribution text is preferred; an empty one falls back to the first
                // description.
                string recommendDist = desc.Distribution;
                if (string.IsNullOrEmpty(recommendDist))
                {
                    recommendDist = desc.GetFirstDesc();
                }
                var matcher = RegexHelper.aqx("[a-zA-Z]+", recommendDist);
                int iii = 0;
                // Each of at most three matches is appended to Descript. For "run, go, move, walk"
                // the result is "run；go；move；", which is trimmed to "run；go；move" below.
                foreach (Match desWord in matcher)
                {
                    if (iii < 3)
                    {
                        userWord.Descript += desWord.Value + "；";
                    }
                    else
                    {
                        break;
                    }
                    iii++;
                }
                // When no Latin word matched and Descript was still empty, the whole first
                // description is used instead.
                if (string.IsNullOrEmpty(userWord.Descript))
                {
                    userWord.Descript = desc.GetFirstDesc();
                }
                if (userWord.Descript.EndsWith("；"))
                {
                    userWord.Descript = userWord.Descript.Substring(0, userWord.Descript.Length - 1);
                }
            }
        }
    }

    /// <summary>
    /// Splits the word list with DateFormatter.awf(allwords, 500) and queries EnglishLib once for
    /// each piece it returns. A matched word's Descript is replaced by mean_cn, and an unmatched
    /// word keeps its Descript. If several rows share a word, the first one collected is used.
    /// </summary>
    public void FillEnglishLibDescriptions(List<UserWord> userWords)
    {
        var dbContext = AppHost.hhv().hiu();
        var allwords = System.Linq.Enumerable.ToList(System.Linq.Enumerable.Select(userWords, s => s.Word));
        var allChunkWords = DateFormatter.awf(allwords, 500);
        var results = new List<EnglishLib>();
        foreach (var chunkWords in allChunkWords)
        {
            var word = new { cmdWord = chunkWords };
            var chunkEngls4k2k = dbContext.Query<EnglishLib>().Where(c => word.cmdWord.Contains(c.word)).ToList();
            results.AddRange(chunkEngls4k2k);
        }
        foreach (var userWord in userWords)
        {
            var curdesc = System.Linq.Enumerable.FirstOrDefault(from cc in results
                                                                where cc.word == userWord.Word
                                                                select cc);
            if (curdesc != null)
            {
                userWord.Descript = curdesc.mean_cn;
            }
        }
    }
    /// <summary>Fills each root's progress (URID, counts, next review) from the signed-in user's MdUserRoot row; a root without one stays unreviewed.</summary>
    public void afn(List<FenvaVio.Plug.Model.Local.MdDictRoot> roots)
    {
        // The user database is opened and disposed here rather than taken from a caller, and each
        // root costs one query filtered by the signed-in userId.
        string userId = AppHost.hhv().hid().userId;
        using (DbSession db = AppHost.hhv().GetUserDb())
        {
            foreach (var root in roots)
            {
                var progress = db.Query<FenvaVio.Plug.Model.Local.MdUserRoot>().Where(r => r.UserId == userId && r.RootId == root.RootId).FirstOrDefault();
                if (progress != null)
                {
                    root.URID = progress.URID;
                    root.ReviewCount = progress.ReviewCount;
                    root.ViewCount = progress.ViewCount;
                    // The stored DateTime is shown as text in yyyy-MM-dd HH:mm:ss form, the same
                    // form the review methods below write.
                    root.ReviewTime = progress.ReviewTime.ToString("yyyy-MM-dd HH:mm:ss");
                }
            }
        }
    }
    /// <summary>
    /// Records that the signed-in user reviewed the root and schedules its next review at time: the
    /// user's MdUserRoot row (made at the first review) counts one more review and takes the time,
    /// and the root shows the new progress.
    /// </summary>
    public void afn(FenvaVio.Plug.Model.Local.MdDictRoot root, DateTime time)
    {
        string userId = AppHost.hhv().hid().userId;
        using (DbSession db = AppHost.hhv().GetUserDb())
        {
            var progress = db.Query<FenvaVio.Plug.Model.Local.MdUserRoot>().Where(r => r.UserId == userId && r.RootId == root.RootId).FirstOrDefault();
            if (progress == null)
            {
                // A new row sets only URID, UserId and RootId, so its review count is whatever the
                // MdUserRoot object starts with.
                db.Insert(progress = new FenvaVio.Plug.Model.Local.MdUserRoot { URID = Guid.NewGuid().ToString(), UserId = userId, RootId = root.RootId });
            }
            int count = progress.ReviewCount + 1;
            // The row is updated by URID with the count computed from the value read above rather
            // than incremented in SQL; ViewCount is left unchanged.
            db.Update<FenvaVio.Plug.Model.Local.MdUserRoot>(r => r.URID == progress.URID, r => new FenvaVio.Plug.Model.Local.MdUserRoot { ReviewCount = count, ReviewTime = time, UpdateTime = DateTime.Now });
            root.URID = progress.URID;
            root.ReviewCount = count;
            root.ReviewTime = time.ToString("yyyy-MM-dd HH:mm:ss");
        }
    }
    /// <summary>
    /// Plans the root for today (the card's "today" drop): its next review moves to now, and no
    /// review is counted. A root the user never reviewed has no MdUserRoot row and stays as it is.
    /// </summary>
    public void afp(FenvaVio.Plug.Model.Local.MdDictRoot root)
    {
        string userId = AppHost.hhv().hid().userId;
        DateTime now = DateTime.Now;
        using (DbSession db = AppHost.hhv().GetUserDb())
        {
            // root.ReviewTime changes only when the update changed a row, so the shown time always
            // matches a stored one. ReviewCount and ViewCount keep their values.
            if (db.Update<FenvaVio.Plug.Model.Local.MdUserRoot>(r => r.UserId == userId && r.RootId == root.RootId, r => new FenvaVio.Plug.Model.Local.MdUserRoot { ReviewTime = now, UpdateTime = now }) > 0)
            {
                root.ReviewTime = now.ToString("yyyy-MM-dd HH:mm:ss");
            }
        }
    }
}

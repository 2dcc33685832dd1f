/*
 * Keeps a local database in step with a server for eleven entity tables, using each row's
 * SynchVersion as a change counter. PullAndStoreChanges sends the highest local version of every
 * table and receives changed rows from the server. It writes those rows over local rows with the
 * same key and records the newest version per table in the dictionary from GetSyncVersions.
 * PushLocalChanges reads that dictionary, collects local rows with a higher version and posts them
 * encoded. Only after a reply that is not a plain string does it copy the advanced versions back.
 * Both methods catch and log every exception instead of throwing.
 */
using Chloe;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using FenvaVio.Plug.Model.Other;
using FenvaVio.Plug.Model.Spirit4;
using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Only static members. Each call opens and disposes its own DbSession, so the class itself holds
/// no state between calls.
/// </summary>
public sealed class SynchService
{
    /// <summary>
    /// 同步数据
    /// </summary>
    public static int PullAndStoreChanges()
    {
        // Running total of rows inserted across all tables. It is the method's result when nothing
        // fails.
        var insertCount = 0;
        try
        {
            // One session serves every query, delete and insert below. No transaction is opened
            // here, so tables written before a failure stay written.
            using (var db = new DbSession(ConnectionFactory.CreateConnection()))
            {
                // Per-table versions from earlier syncs. This method adds and overwrites entries
                // in it, and PushLocalChanges reads it to decide which rows to upload.
                var versionDic = AppHost.GetInstance().GetSyncVersions();
                //1、准备数据
                var tableList = new List<SynchTableModel>()
                {
                    new SynchTableModel() { tableName = "MyNoteBook", SynchVersion = ValueOrZero(db.Query<MyNoteBook>().Max(a=>a.SynchVersion))},
                    new SynchTableModel() { tableName = "LearnPlan", SynchVersion = ValueOrZero(db.Query<LearnPlan>().Max(a=>a.SynchVersion))},
                    new SynchTableModel() { tableName = "LearnPlanResult", SynchVersion = ValueOrZero(db.Query<LearnPlanResult>().Max(a=>a.SynchVersion))},
                    new SynchTableModel() { tableName = "ReviewPlan", SynchVersion = ValueOrZero(db.Query<ReviewPlan>().Max(a=>a.SynchVersion))},
                    new SynchTableModel() { tableName = "UserWord", SynchVersion = ValueOrZero(db.Query<UserWord>().Max(a=>a.SynchVersion))},
                    new SynchTableModel() { tableName = "WordLibrary", SynchVersion = ValueOrZero(db.Query<WordLibrary>().Max(a=>a.SynchVersion))},
                    new SynchTableModel() { tableName = "WordLibraryItem", SynchVersion = ValueOrZero(db.Query<WordLibraryItem>().Max(a=>a.SynchVersion))},
                    new SynchTableModel() { tableName = "WordExtend", SynchVersion = ValueOrZero(db.Query<WordExtend>().Max(a=>a.SynchVersion))},
                    new SynchTableModel() { tableName = "UserScore", SynchVersion = ValueOrZero(db.Query<UserScore>().Max(a=>a.SynchVersion))},
                    new SynchTableModel() { tableName = "MyResLibrary", SynchVersion = ValueOrZero(db.Query<MyResLibrary>().Max(a=>a.SynchVersion))},
                    new SynchTableModel() { tableName = "MyResLibraryItem", SynchVersion = ValueOrZero(db.Query<MyResLibraryItem>().Max(a=>a.SynchVersion))},
                };

                //2、拉取数据
                var returnData = ApiClient.Post("拉取数据", new
                {
                    UserId = AppHost.GetInstance().GetCurrentUser().userId,
                    LocalVersionStr = JToken.FromObject(tableList).ToString(Formatting.None),
                });

                // A null reply, or a reply that is a plain string rather than JSON, ends the pull
                // with 0 before any table is touched.
                if (returnData == null || returnData.GetType().Equals(typeof(string))) return insertCount;

                // Any other non-JObject reply leaves result null. The indexer below then throws
                // into the catch, which returns 0.
                var result = returnData as JObject;

                var data1Json = result["data1Json"].ToString();

                // The payload arrives encoded and must be decoded before it can be parsed as JSON.
                data1Json = PayloadCodec.Decode(data1Json);

                // Each array element describes one table through TableName, SynchVersion and
                // Result, the list of changed rows.
                var data1 = JArray.Parse(data1Json);
                // Tables are handled in the order the server lists them, and insertCount grows
                // table by table.
                foreach (var item in data1)
                {
                    var tName = item["TableName"].ToString();
                    // A table not yet in the dictionary first gets the server's SynchVersion. If
                    // its Result has rows, the case below overwrites that value with the highest
                    // row version. A version that is not an integer makes int.Parse throw, and the
                    // whole pull then returns 0.
                    if (!versionDic.ContainsKey(tName)) versionDic.Add(tName, int.Parse(item["SynchVersion"].ToString()));
                    // Each case replaces rows key by key: it deletes local rows whose key is in
                    // the incoming set, then inserts the incoming rows. A row that exists both
                    // locally and remotely ends up as the server's copy. Table names without a
                    // case are ignored.
                    switch (tName)
                    {
                        //笔记本
                        case "MyNoteBook":
                            // Json.NET binds Result's fields to the entity's properties by name.
                            var myNoteBooks = item["Result"].ToObject<List<MyNoteBook>>();
                            // An empty Result leaves both the table and its recorded version as
                            // they were.
                            if (myNoteBooks.Count == 0) break;
                            var noteIdArr1 = myNoteBooks.Select(a => a.NoteId).ToList();
                            db.Delete<MyNoteBook>(a => noteIdArr1.Contains(a.NoteId));
                            db.InsertRange<MyNoteBook>(myNoteBooks);
                            insertCount += myNoteBooks.Count;
                            // Max over nullable versions skips nulls, so incoming versions 5, 9
                            // and 7 record 9. If every version were null, Value would throw and
                            // the pull would return 0.
                            versionDic[tName] = myNoteBooks.Max(a => a.SynchVersion).Value;
                            break;
                        //学习计划
                        case "LearnPlan":
                            var learnPlans = item["Result"].ToObject<List<LearnPlan>>();
                            if (learnPlans.Count == 0) break;
                            var noteIdArr2 = learnPlans.Select(a => a.PlanId).ToList();
                            db.Delete<LearnPlan>(a => noteIdArr2.Contains(a.PlanId));
                            db.InsertRange<LearnPlan>(learnPlans);
                            insertCount += learnPlans.Count;
                            versionDic[tName] = learnPlans.Max(a => a.SynchVersion).Value;
                            break;
                        //学习计划结果
                        case "LearnPlanResult":
                            var learnPlanResults = item["Result"].ToObject<List<LearnPlanResult>>();
                            if (learnPlanResults.Count == 0) break;
                            // From here on, most tables delete their keys in pieces from
                            // ListChunker.Split with size 200, one delete per piece, before the
                            // single InsertRange of all incoming rows.
                            foreach (var taskArr in ListChunker.Split(learnPlanResults.Select(a => a.ResultId).ToList(), 200)) db.Delete<LearnPlanResult>(a => taskArr.Contains(a.ResultId));
                            db.InsertRange<LearnPlanResult>(learnPlanResults);
                            insertCount += learnPlanResults.Count;
                            versionDic[tName] = learnPlanResults.Max(a => a.SynchVersion).Value;
                            break;
                        //复习计划
                        case "ReviewPlan":
                            var reviewPlans = item["Result"].ToObject<List<ReviewPlan>>();
                            if (reviewPlans.Count == 0) break;
                            var noteIdArr4 = reviewPlans.Select(a => a.ReviewId).ToList();
                            foreach (var taskArr in ListChunker.Split(noteIdArr4, 200)) db.Delete<ReviewPlan>(a => taskArr.Contains(a.ReviewId));
                            db.InsertRange<ReviewPlan>(reviewPlans);
                            insertCount += reviewPlans.Count;
                            versionDic[tName] = reviewPlans.Max(a => a.SynchVersion).Value;
                            break;
                        //用户单词
                        case "UserWord":
                            var userWords = item["Result"].ToObject<List<UserWord>>();
                            if (userWords.Count == 0) break;
                            var noteIdArr5 = userWords.Select(a => a.UserWordId).ToList();
                            foreach (var taskArr in ListChunker.Split(noteIdArr5, 200)) db.Delete<UserWord>(a => taskArr.Contains(a.UserWordId));
                            db.InsertRange<UserWord>(userWords);
                            insertCount += userWords.Count;
                            versionDic[tName] = userWords.Max(a => a.SynchVersion).Value;
                            break;
                        //词库
                        case "WordLibrary":
                            var wordLibraries = item["Result"].ToObject<List<WordLibrary>>();
                            var libraryIdArr = wordLibraries.Select(a => a.LibraryId).ToList();
                            // Same delete-then-insert pattern as MyNoteBook. The key list is built
                            // before the empty check, so an empty Result still yields no database
                            // work.
                            if (wordLibraries.Count == 0) break;
                            db.Delete<WordLibrary>(a => libraryIdArr.Contains(a.LibraryId));
                            db.InsertRange<WordLibrary>(wordLibraries);
                            insertCount += wordLibraries.Count;
                            versionDic[tName] = wordLibraries.Max(a => a.SynchVersion).Value;
                            break;
                        //词条
                        case "WordLibraryItem":
                            var wordLibraryItems = item["Result"].ToObject<List<WordLibraryItem>>();
                            if (wordLibraryItems.Count == 0) break;
                            foreach (var taskArr in ListChunker.Split(wordLibraryItems.Select(a => a.WordId).ToList(), 200)) db.Delete<WordLibraryItem>(a => taskArr.Contains(a.WordId));
                            db.InsertRange<WordLibraryItem>(wordLibraryItems);
                            insertCount += wordLibraryItems.Count;
                            versionDic[tName] = wordLibraryItems.Max(a => a.SynchVersion).Value;
                            break;
                        //词条扩展
                        case "WordExtend":
                            var wordExtends = item["Result"].ToObject<List<WordExtend>>();
                            if (wordExtends.Count == 0) break;
                            foreach (var taskArr in ListChunker.Split(wordExtends.Select(a => a.WExtId).ToList(), 200)) db.Delete<WordExtend>(a => taskArr.Contains(a.WExtId));
                            db.InsertRange<WordExtend>(wordExtends);
                            insertCount += wordExtends.Count;
                            versionDic[tName] = wordExtends.Max(a => a.SynchVersion).Value;
                            break;
                        //单词成绩
                        case "UserScore":
                            var userScores = item["Result"].ToObject<List<UserScore>>();
                            if (userScores.Count == 0) break;
                            foreach (var taskArr in ListChunker.Split(userScores.Select(a => a.RowId).ToList(), 200)) db.Delete<UserScore>(a => taskArr.Contains(a.RowId));
                            db.InsertRange<UserScore>(userScores);
                            insertCount += userScores.Count;
                            versionDic[tName] = userScores.Max(a => a.SynchVersion).Value;
                            break;
                        //文章
                        case "MyResLibrary":
                            var myResLibraries = item["Result"].ToObject<List<MyResLibrary>>();
                            if (myResLibraries.Count == 0) break;
                            var noteIdArr2_2 = myResLibraries.Select(a => a.ResId).ToList();
                            foreach (var taskArr in ListChunker.Split(noteIdArr2_2, 200)) db.Delete<MyResLibrary>(a => taskArr.Contains(a.ResId));
                            db.InsertRange<MyResLibrary>(myResLibraries);

                            insertCount += myResLibraries.Count;
                            versionDic[tName] = myResLibraries.Max(a => a.SynchVersion).Value;
                            break;
                        //文章条目
                        case "MyResLibraryItem":
                            var myResLibraryItems = item["Result"].ToObject<List<MyResLibraryItem>>();
                            if (myResLibraryItems.Count == 0) break;
                            var noteIdArr2_1 = myResLibraryItems.Select(a => a.ItemId).ToList();
                            foreach (var taskArr in ListChunker.Split(noteIdArr2_1, 200)) db.Delete<MyResLibraryItem>(a => taskArr.Contains(a.ItemId));
                            db.InsertRange<MyResLibraryItem>(myResLibraryItems);

                            insertCount += myResLibraryItems.Count;
                            versionDic[tName] = myResLibraryItems.Max(a => a.SynchVersion).Value;
                            break;
                    }
                }
            }
        }
        catch (Exception er)
        {
            // Any failure is logged with its message and stack trace, whether it comes from the
            // request, decoding, parsing, a missing field or a database write.
            ErrorLogger.Log("数据库增量插入报错:" + er.Message + "调用堆栈:" + er.StackTrace);
            // Returns 0 even when earlier tables were already written and counted.
            return 0;
        }

        // Zero here means the server sent no rows for any table.
        return insertCount;
    }

    /// <summary>
    /// 将本地数据更新到服务器端
    /// </summary>
    public static void PushLocalChanges()
    {
        try
        {
            // One session serves all the reads below. Nothing is written to the database by this
            // method.
            using (var db = new DbSession(ConnectionFactory.CreateConnection()))
            {
                // The stored per-table versions. They change only at the end, after the server
                // accepts the push.
                var storedVersions = AppHost.GetInstance().GetSyncVersions();
                // A working copy that is advanced as rows are collected. A failed post leaves the
                // stored versions untouched, so the same rows are selected again next time.
                var versionDic = storedVersions.ToDictionary(a => a.Key, a => a.Value);

                //拿我的userId
                var userId = AppHost.GetInstance().GetCurrentUser().userId;

                // Holds one entry per table that has local changes, in the order of the
                // dictionary's keys.
                var data1 = new List<SynchPushModel>();

                // Only tables already present in the dictionary are considered; within this class,
                // PullAndStoreChanges is where entries are added. Looping over a snapshot of the
                // keys lets the loop reassign entries.
                foreach (var item in versionDic.Keys.ToList())
                {
                    // Rows with a SynchVersion above this value count as local changes. For
                    // example, a recorded 9 selects rows at 10 and above.
                    var version = versionDic[item];
                    // Keys without a case fall through and add nothing to the push.
                    switch (item)
                    {
                        //笔记本
                        case "MyNoteBook":
                            // Loads every local row newer than the recorded version. All such rows
                            // go out in the same single request as the other tables.
                            var myNoteBooks = db.Query<MyNoteBook>().Where(a => a.SynchVersion > version).ToList();
                            if (myNoteBooks.Count > 0)
                            {
                                // The entry is advanced in the working copy here. The stored
                                // versions change only after the post succeeds.
                                versionDic[item] = myNoteBooks.Max(a => a.SynchVersion).Value;
                                // Every pushed row is stamped with the current user's id before
                                // serialization. Only the loaded objects change, because nothing
                                // here saves them back.
                                myNoteBooks.ForEach(a => a.UserId = userId);
                                data1.Add(new SynchPushModel()
                                {
                                    tableName = item,
                                    listData = myNoteBooks,
                                });
                            }
                            break;
                        //学习计划
                        case "LearnPlan":
                            var learnPlans = db.Query<LearnPlan>().Where(a => a.SynchVersion > version).ToList();
                            if (learnPlans.Count > 0)
                            {
                                versionDic[item] = learnPlans.Max(a => a.SynchVersion).Value;
                                learnPlans.ForEach(a => a.UserId = userId);
                                data1.Add(new SynchPushModel()
                                {
                                    tableName = item,
                                    listData = learnPlans,
                                });
                            }
                            break;
                        //学习计划结果
                        case "LearnPlanResult":
                            var learnPlanResults = db.Query<LearnPlanResult>().Where(a => a.SynchVersion > version).ToList();
                            if (learnPlanResults.Count > 0)
                            {
                                versionDic[item] = learnPlanResults.Max(a => a.SynchVersion).Value;
                                learnPlanResults.ForEach(a => a.UserId = userId);
                                data1.Add(new SynchPushModel()
                                {
                                    tableName = item,
                                    listData = learnPlanResults,
                                });
                            }
                            break;
                        //复习计划
                        case "ReviewPlan":
                            var reviewPlans = db.Query<ReviewPlan>().Where(a => a.SynchVersion > version).ToList();
                            if (reviewPlans.Count > 0)
                            {
                                versionDic[item] = reviewPlans.Max(a => a.SynchVersion).Value;
                                reviewPlans.ForEach(a => a.UserId = userId);
                                data1.Add(new SynchPushModel()
                                {
                                    tableName = item,
                                    listData = reviewPlans,
                                });
                            }
                            break;
                        //用户单词
                        case "UserWord":
                            var userWords = db.Query<UserWord>().Where(a => a.SynchVersion > version).ToList();
                            if (userWords.Count > 0)
                            {
                                versionDic[item] = userWords.Max(a => a.SynchVersion).Value;
                                userWords.ForEach(a => a.UserId = userId);
                                data1.Add(new SynchPushModel()
                                {
                                    tableName = item,
                                    listData = userWords,
                                });
                            }
                            break;
                        //词库
                        case "WordLibrary":
                            var wordLibraries = db.Query<WordLibrary>().Where(a => a.SynchVersion > version).ToList();
                            if (wordLibraries.Count > 0)
                            {
                                versionDic[item] = wordLibraries.Max(a => a.SynchVersion).Value;
                                wordLibraries.ForEach(a => a.UserId = userId);
                                data1.Add(new SynchPushModel()
                                {
                                    tableName = item,
                                    listData = wordLibraries,
                                });
                            }
                            break;
                        //词条
                        case "WordLibraryItem":
                            var wordLibraryItems = db.Query<WordLibraryItem>().Where(a => a.SynchVersion > version).ToList();
                            if (wordLibraryItems.Count > 0)
                            {
                                versionDic[item] = wordLibraryItems.Max(a => a.SynchVersion).Value;
                                wordLibraryItems.ForEach(a => a.UserId = userId);
                                data1.Add(new SynchPushModel()
                                {
                                    tableName = item,
                                    listData = wordLibraryItems,
                                });
                            }
                            break;
                        //词条扩展
                        case "WordExtend":
                            var wordExtends = db.Query<WordExtend>().Where(a => a.SynchVersion > version).ToList();
                            if (wordExtends.Count > 0)
                            {
                                versionDic[item] = wordExtends.Max(a => a.SynchVersion).Value;
                                wordExtends.ForEach(a => a.UserId = userId);
                                data1.Add(new SynchPushModel()
                                {
                                    tableName = item,
                                    listData = wordExtends,
                                });
                            }
                            break;
                        //单词成绩
                        case "UserScore":
                            var userScores = db.Query<UserScore>().Where(a => a.SynchVersion > version).ToList();
                            if (userScores.Count > 0)
                            {
                                versionDic[item] = userScores.Max(a => a.SynchVersion).Value;
                                userScores.ForEach(a => a.UserId = userId);
                                data1.Add(new SynchPushModel()
                                {
                                    tableName = item,
                                    listData = userScores,
                                });
                            }
                            break;
                        //文章库
                        case "MyResLibrary":
                            var myResLibraries = db.Query<MyResLibrary>().Where(a => a.SynchVersion > version).ToList();
                            if (myResLibraries.Count > 0)
                            {
                                versionDic[item] = myResLibraries.Max(a => a.SynchVersion).Value;
                                myResLibraries.ForEach(a => a.UserId = userId);
                                data1.Add(new SynchPushModel()
                                {
                                    tableName = item,
                                    listData = myResLibraries,
                                });
                            }
                            break;
                        //文章库条目
                        case "MyResLibraryItem":
                            // Unlike the other tables, this one never pushes rows whose UserId is
                            // "system", even when their version is newer.
                            var resLibraryItems = db.Query<MyResLibraryItem>().Where(a => a.UserId != "system" && a.SynchVersion > version).ToList();
                            if (resLibraryItems.Count > 0)
                            {
                                versionDic[item] = resLibraryItems.Max(a => a.SynchVersion).Value;
                                resLibraryItems.ForEach(a => a.UserId = userId);
                                data1.Add(new SynchPushModel()
                                {
                                    tableName = item,
                                    listData = resLibraryItems,
                                });
                            }
                            break;
                    }
                }

                // If no table has changed rows, the method returns without posting and without
                // touching the stored versions.
                if (data1.Count == 0) return;

                // The payload is serialized as one compact array of objects, each with a tableName
                // and a listData.
                var dataJson = JArray.FromObject(data1).ToString(Formatting.None);

                // Encoded with PayloadCodec, the same class the pull uses to decode the server's
                // payload.
                dataJson = PayloadCodec.Encode(dataJson);

                //2、dataJson
                var jsonStr = new
                {
                    userId = userId,
                    dataJson = dataJson
                };

                //3、推送数据
                var postResult = ApiClient.Post("推送数据到服务器", jsonStr);
                // A null or plain-string reply counts as failure. Returning here keeps the stored
                // versions, so the next push resends the same rows.
                if (postResult == null || postResult.GetType().Equals(typeof(string))) return;
                // On success, every working entry, changed or not, is copied back into the stored
                // dictionary.
                foreach (var pair in versionDic) storedVersions[pair.Key] = pair.Value;

            }
        }
        catch (Exception er)
        {
            // Failures are logged and swallowed, so the caller gets no signal that the push did
            // not happen.
            ErrorLogger.Log("上传本地修改到服务器报错:" + er.Message + "调用堆栈:" + er.StackTrace);
        }
    }

    /// <summary>
    /// Turns a null maximum into 0, so a table with no versioned rows is reported to the server as
    /// version 0.
    /// </summary>
    private static int ValueOrZero(int? value)
    {
        return value == null ? 0 : value.Value;
    }
}

/*
 * Runs the client's network code against FakeApi, a local HTTP listener that decodes each request,
 * records its name and payload, and answers with a canned reply. The tests cover PayloadCodec's
 * round trip, ApiClient.Post's result for each kind of reply, SynchService's pull and push with
 * the per-table versions held in AppHost, DictInfoLoader's background prefetch and
 * ExternalLauncher's picture upload. Each FakeApi is disposed inside its test, so the next test
 * can start its own listener.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using FenvaVio.Plug.Model.Res;
using FenvaVio.Plug.Model.Spirit4;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xunit;

namespace FenvaVio.Tests
{
    /// <summary>The web API protocol, the payload codec and the sync pull and push (SynchService).</summary>
    public class SyncAndApiTests : DbTest
    {
        [Fact]
        public void CodecRoundTripsTextAsHex()
        {
            // Includes non-ASCII characters and a space, so the round trip is checked beyond plain
            // ASCII.
            string text = "{\"拉取数据\":{\"UserId\":\"u 1\"}}";
            string encoded = PayloadCodec.Encode(text);
            // The output is uppercase hex in whole 16-digit blocks, so the encoded bytes always
            // come in multiples of eight.
            Assert.Matches("^([0-9A-F]{16})+$", encoded);
            Assert.Equal(text, PayloadCodec.Decode(encoded));
            // An empty input decodes to an empty string.
            Assert.Equal(string.Empty, PayloadCodec.Decode(string.Empty));
        }

        [Fact]
        public void PostGivesTheDataOnSuccessAndTextOnEveryFailure()
        {
            // The reply is chosen by call name: a success envelope, two error envelopes with
            // different status values, or a body that is not JSON.
            using (var api = new FakeApi((name, payload) =>
                name == "ok" ? FakeApi.Ok(new { echo = payload["x"] })
                : name == "refused" ? FakeApi.Reply("-712777647", "账号已过期")
                : name == "other" ? FakeApi.Reply("-712777602", "稍后再试")
                : "not json"))
            {
                // On success, Post returns the decoded data as a JObject.
                Assert.Equal(5, ((JObject)ApiClient.Post("ok", new { x = 5 }))["echo"].Value<int>());
                // On an error status, Post returns the reply's decoded message text, whatever the
                // status.
                Assert.Equal("账号已过期", ApiClient.Post("refused", null));
                Assert.Equal("稍后再试", ApiClient.Post("other", null));
                // A reply that cannot be parsed gives a fixed string instead of throwing.
                Assert.Equal("-712777616", ApiClient.Post("broken", null));
                // Every call was recorded, failed ones included, in the order it was made.
                Assert.Equal(new[] { "ok", "refused", "other", "broken" }, api.Calls.Select(c => c.Key));
            }
            // After Dispose nothing is listening, and Post returns a different fixed string rather
            // than throwing.
            Assert.Equal("-712777671", ApiClient.Post("ok", null));
        }

        [Fact]
        public void PullWithoutAServerReturnsZeroAndChangesNothing()
        {
            using (var c = UserDb())
            {
                c.Insert(new UserScore { RowId = "s1", Score = 5, SynchVersion = 5 });
            }

            // No FakeApi runs here, so the request fails; the pull reports 0 rows and leaves the
            // stored score alone.
            Assert.Equal(0, SynchService.PullAndStoreChanges());

            using (var c = UserDb())
            {
                Assert.Equal(5, c.Query<UserScore>().ToList().Single().Score);
            }
            // A failed pull stores no table versions either.
            Assert.Empty(Versions);
        }

        [Fact]
        public void PullReplacesRowsByKeyAndKeepsEachTablesHighestVersion()
        {
            using (var c = UserDb())
            {
                c.Insert(new UserScore { RowId = "s1", Score = 5, SynchVersion = 5 });
                c.Insert(new WordLibraryItem { WordId = "w1", Word = "old", SynchVersion = 6 });
                c.Insert(new WordExtend { WExtId = "e1", Word = "old", SynchVersion = 7 });
                c.Insert(new UserWord { UserWordId = "u1", Word = "old", SynchVersion = 8 });
            }
            // Each table has a TableName, its own SynchVersion and its rows. MyNoteBook has no
            // rows, only a version.
            var tables = new object[]
            {
                Table("UserScore", new UserScore { RowId = "s1", Score = 7, SynchVersion = 300 }, new UserScore { RowId = "s2", Score = 1, SynchVersion = 200 }),
                Table("WordLibraryItem", new WordLibraryItem { WordId = "w1", Word = "new", SynchVersion = 301 }),
                Table("WordExtend", new WordExtend { WExtId = "e1", Word = "new", SynchVersion = 302 }),
                Table("UserWord", new UserWord { UserWordId = "u1", Word = "new", SynchVersion = 303 }),
                new { TableName = "MyNoteBook", SynchVersion = 42, Result = new object[0] },
            };
            // The server sends the encoded table list in data1Json, the field the pull reads.
            using (var api = new FakeApi((name, payload) => FakeApi.Ok(new { data1Json = PayloadCodec.Encode(JsonConvert.SerializeObject(tables)) })))
            {
                // 5 is the number of rows received: two scores plus one row each from three other
                // tables. The empty MyNoteBook table adds none.
                Assert.Equal(5, SynchService.PullAndStoreChanges());

                var call = api.Calls.Single();
                Assert.Equal("拉取数据", call.Key);
                Assert.Equal(AppHost.GetInstance().GetCurrentUser().userId, (string)call.Value["UserId"]);
                // LocalVersionStr is a JSON array of {tableName, SynchVersion} entries. It holds
                // the stored version for each table (5 for UserScore) and 0 for a table with no
                // rows, such as MyResLibrary.
                var local = JArray.Parse((string)call.Value["LocalVersionStr"]).ToDictionary(t => (string)t["tableName"], t => (int)t["SynchVersion"]);
                Assert.Equal(5, local["UserScore"]);
                Assert.Equal(0, local["MyResLibrary"]);
            }
            using (var c = UserDb())
            {
                // An incoming row replaces the local row with the same key (s1 goes from 5 to 7),
                // and a new key is inserted (s2).
                Assert.Equal(new[] { 7, 1 }, c.Query<UserScore>().OrderBy(s => s.RowId).ToList().Select(s => s.Score.Value));
                Assert.Equal("new", c.Query<WordLibraryItem>().ToList().Single().Word);
                Assert.Equal("new", c.Query<WordExtend>().ToList().Single().Word);
                Assert.Equal("new", c.Query<UserWord>().ToList().Single().Word);
            }
            // UserScore takes 300, the higher of its two row versions. MyNoteBook, with no rows,
            // takes the table's own SynchVersion of 42.
            Assert.Equal(300, Versions["UserScore"]);
            Assert.Equal(303, Versions["UserWord"]);
            Assert.Equal(42, Versions["MyNoteBook"]);
        }

        /// <summary>
        /// The table version is 0 here, so the stored versions in these tables come from the rows.
        /// </summary>
        static object Table<T>(string name, params T[] rows)
        {
            return new { TableName = name, SynchVersion = 0, Result = rows };
        }

        [Fact]
        public void PushSendsRowsNewerThanTheStoredVersionUntilTheServerTakesThem()
        {
            using (var c = UserDb())
            {
                c.Insert(new UserWord { UserWordId = "old", Word = "old", SynchVersion = 100 });
                c.Insert(new UserWord { UserWordId = "new", Word = "new", SynchVersion = 200 });
            }
            // With a stored version of 150, only the row at 200 is newer and due to be pushed.
            Versions["UserWord"] = 150;
            using (new FakeApi((name, payload) => FakeApi.Reply("-712777602", "稍后再试")))
            {
                SynchService.PushLocalChanges();
            }
            // An error reply leaves the stored version where it was, so the same rows are offered
            // again on the next push.
            Assert.Equal(150, Versions["UserWord"]);
            using (var api = new FakeApi((name, payload) => FakeApi.Ok(new { })))
            {
                SynchService.PushLocalChanges();
                // The first successful push raised the version to 200, so this second push finds
                // nothing newer and makes no call.
                SynchService.PushLocalChanges();

                var call = api.Calls.Single();
                Assert.Equal("推送数据到服务器", call.Key);
                string user = AppHost.GetInstance().GetCurrentUser().userId;
                Assert.Equal(user, (string)call.Value["userId"]);
                // dataJson is an encoded JSON array of {tableName, listData} entries.
                var table = JArray.Parse(PayloadCodec.Decode((string)call.Value["dataJson"])).Single();
                Assert.Equal("UserWord", (string)table["tableName"]);
                var row = ((JArray)table["listData"]).Single();
                Assert.Equal("new", (string)row["UserWordId"]);
                // The pushed row carries the current user's id, although the inserted row had
                // none.
                Assert.Equal(user, (string)row["UserId"]);
            }
            Assert.Equal(200, Versions["UserWord"]);
        }

        [Fact]
        public void PrefetchStoresTheServersEntryForWordsNotStored()
        {
            using (var r = ResDb())
            {
                // "known" already has a stored entry, so only "apple" should be requested.
                r.Insert(UserWordServiceTests.Describe("known", new FenvaVio.Plug.Model.Other.DictInfo { SoundUK = "k.mp3" }));
            }
            using (var api = new FakeApi((name, payload) => FakeApi.Ok(new { SoundUK = "uk.mp3", Distribution = "apple" })))
            {
                // PrefetchWords returns before the work is done; the loop polls the resource DB
                // every 100 ms for up to 10 s.
                DictInfoLoader.PrefetchWords(new List<string> { "known", "apple" });

                WordDescribe stored = null;
                for (int i = 0; i < 100 && stored == null; i++)
                {
                    Thread.Sleep(100);
                    using (var r = ResDb())
                        stored = r.Query<WordDescribe>().Where(d => d.Word == "apple").FirstOrDefault();
                }
                Assert.Equal("uk.mp3", stored.DictInfo.SoundUK);
                // A single recorded call confirms that the stored word was not requested.
                var call = api.Calls.Single();
                Assert.Equal("查询单词", call.Key);
                Assert.Equal("apple", (string)call.Value["Word"]);
            }
        }

        [Fact]
        public void PictureUploadSendsNameAndBytesAndThrowsWhenRefused()
        {
            // A unique file name, so runs in parallel or repeated runs never collide.
            string path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid().ToString() + ".jpg");
            System.IO.File.WriteAllBytes(path, new byte[] { 1, 2, 3 });
            int answered = 0;
            try
            {
                // The first upload is answered with success and every later one with an error.
                using (var api = new FakeApi((name, payload) => answered++ == 0 ? FakeApi.Ok(new { }) : FakeApi.Reply("-712777647", "refused")))
                {
                    ExternalLauncher.LoadImage(path);
                    // A refused upload throws a WebException whose message is the reply's text.
                    Assert.Equal("refused", Assert.Throws<System.Net.WebException>(() => ExternalLauncher.LoadImage(path)).Message);

                    var call = api.Calls.First();
                    Assert.Equal("上传图片", call.Key);
                    Assert.Equal(System.IO.Path.GetFileName(path), (string)call.Value["FileName"]);
                    // FileData is the file's bytes in base64, and FileName is just the name
                    // without the folder.
                    Assert.Equal(new byte[] { 1, 2, 3 }, Convert.FromBase64String((string)call.Value["FileData"]));
                }
            }
            finally
            {
                // Runs even when an assertion fails, so the temp file never outlives the test.
                System.IO.File.Delete(path);
            }
        }
    }
}

/*
 * Tests three services. PracticeService.BuildQuestion turns an EnglishLib meaning into a
 * three-option question. WordGroupBuilder groups a user's words either by first letter or by the
 * dictionary root stored in the resource DB's WordDescribe rows. ResLibraryRepository creates
 * library items under a notebook's library and lists them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FenvaVio.Plug.Model.Other;
using FenvaVio.Plug.Model.Res;
using FenvaVio.Plug.Model.Spirit4;
using Xunit;

namespace FenvaVio.Tests
{
    /// <summary>The practice question, word groups and the resource library items.</summary>
    public class StudyResourceTests : DbTest
    {
        [Fact]
        public void PracticeQuestionHoldsTheMeaningAtItsRightIndexAmongTwoOthers()
        {
            using (var r = ResDb())
            {
                // Every tenth topic id of the range the question draws its distractors from.
                r.Session.ExecuteNonQuery("WITH RECURSIVE n(i) AS (SELECT 100 UNION ALL SELECT i + 10 FROM n WHERE i < 1154000) "
                    + "INSERT INTO EnglishLib (topic_id, word, mean_cn) SELECT i, 'w' || i, 'n. 其他' FROM n");
                // The answer's meaning. In the option, the "n. " prefix is dropped, ", " becomes
                // "；", and the text is put after an "index:、" prefix.
                r.Insert(new EnglishLib { topic_id = 7, word = "apple", mean_cn = "n. 苹果, 苹果树" });

                TestOption q = new PracticeService().BuildQuestion(r, new ReviewPlan { Word = "apple" });

                Assert.Equal(3, q.ListOption.Count);
                Assert.Equal(q.RightIndex + ":、苹果；苹果树", q.ListOption[q.RightIndex]);
                Assert.All(q.ListOption.Where((o, i) => i != q.RightIndex), o => Assert.EndsWith(":、其他", o));
                // Each option starts with its own position, so the options read 0, 1, 2 in order,
                // whatever slot the right answer takes.
                Assert.Equal(new[] { "0", "1", "2" }, q.ListOption.Select(o => o.Substring(0, 1)));
                // A word with no EnglishLib row gives no question at all.
                Assert.Null(new PracticeService().BuildQuestion(r, new ReviewPlan { Word = "none" }));
            }
        }

        [Fact]
        public void WordGroupsFollowTheChosenModeInAddOrder()
        {
            // Base time for the add order: apple comes first, then Avocado an hour later, then
            // banana; cherry has no AddTime.
            var t = new DateTime(2024, 3, 1, 8, 0, 0);
            using (var c = UserDb())
            {
                c.Insert(new UserWord { UserWordId = "1", Word = "banana", AddTime = t.AddHours(2) });
                c.Insert(new UserWord { UserWordId = "2", Word = "Avocado", AddTime = t.AddHours(1) });
                c.Insert(new UserWord { UserWordId = "3", Word = "apple", AddTime = t });
                c.Insert(new UserWord { UserWordId = "4", Word = "cherry", AddTime = null });
            }
            using (var r = ResDb())
            {
                r.Insert(UserWordServiceTests.Describe("apple", new DictInfo { DictRoot = "[{\"RootName\":\"四级\",\"RootId\":\"cet4\"}]" }));
                r.Insert(UserWordServiceTests.Describe("banana", new DictInfo { DictRoot = "[{\"RootName\":\"四级\",\"RootId\":\"late\"}]" }));
                r.Insert(UserWordServiceTests.Describe("Avocado", new DictInfo { DictRoot = "[]" }));
            }
            var builder = new WordGroupBuilder();
            using (var c = UserDb())
            {
                var byLetter = builder.BuildWordGroups(c, WordGroupMode.FirstLetter);
                // First-letter groups ignore case, so Avocado joins "A", and they list words in
                // add order. cherry, the word with a null AddTime, is in neither group.
                Assert.Equal(new[] { "首字母:A:apple,Avocado", "首字母:B:banana" }, byLetter.Select(Show));

                var byDict = builder.BuildWordGroups(c, WordGroupMode.DictLevelSmall);
                // Words whose DictRoot shares a RootName share one group even with different
                // RootIds. Avocado's empty root list puts it in the catch-all group, and cherry,
                // which has no WordDescribe, is absent.
                Assert.Equal(new[] { "您词典评分:四级:apple,banana", "没获取到:Avocado" }, byDict.Select(Show));
                // The named group's GroupTip holds apple's RootId, the first word in add order;
                // the catch-all group has none.
                Assert.Equal(new[] { "cet4", null }, byDict.Select(g => g.GroupTip));
            }
        }

        /// <summary>
        /// Renders a group as "name:word,word" so a whole grouping compares as one sequence of
        /// strings.
        /// </summary>
        static string Show(WordGroupEntity g) { return g.GroupName + ":" + string.Join(",", g.ListWord.Select(w => w.Word)); }

        [Fact]
        public void ResourceItemsAreCreatedOnceUnderTheNotebooksLibraryAndListedByGroup()
        {
            var repo = new ResLibraryRepository();
            using (var c = UserDb())
            {
                UserWordServiceTests.AddNoteBook(c, "n1");
                var first = repo.GetOrCreateResLibraryItem(c, "apple", "n1", "Text");
                // Asking again for the same word, notebook and type returns the existing item
                // instead of adding one.
                Assert.Equal(first.ItemId, repo.GetOrCreateResLibraryItem(c, "apple", "n1", "Text").ItemId);
                var library = c.Query<MyResLibrary>().ToList().Single();
                // The library was created along with the first item: its ResId is notebook id plus
                // type, and its name is built from the notebook's NoteName plus a type suffix.
                Assert.Equal(("n1Text", "book n1_图文"), (library.ResId, library.ResName));

                // apple already exists, so only pear and fig are added, and all three rows sit in
                // the same library.
                repo.AddResLibraryItems(c, new List<string> { "apple", "pear", "fig" }, "n1", "Text");
                var items = c.Query<MyResLibraryItem>().OrderBy(i => i.ItemName).ToList();
                Assert.Equal(new[] { "apple", "fig", "pear" }, items.Select(i => i.ItemName));
                Assert.All(items, i => Assert.Equal("n1Text", i.ResId));

                c.Session.ExecuteNonQuery("UPDATE MyResLibraryItem SET CustomGroup='g1' WHERE ItemName='pear'");
                // ListItemsByIdAndType filters on CustomGroup; ListItemsById leaves pear out once
                // pear has a group.
                Assert.Equal(new[] { "pear" }, repo.ListItemsByIdAndType(c, "n1Text", "g1").Select(i => i.ItemName));
                Assert.Equal(new[] { "apple", "fig" }, repo.ListItemsById(c, "n1Text").Select(i => i.ItemName).OrderBy(n => n));
            }
        }
    }
}

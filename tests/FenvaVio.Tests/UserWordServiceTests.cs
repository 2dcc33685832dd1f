/*
 * Exercises UserWordService against a fresh user DB and, where descriptions are needed, the
 * resource DB. It covers adding words to notebooks, planning reviews from a notebook's steps,
 * marking reviews, logging views, raising roller counts and filling descriptions. AddNoteBook
 * stores a notebook whose steps are [day, hour, minute] triples serialized as the ReviewTime list
 * the service reads. The other test classes use AddNoteBook and Describe too. Scores are read
 * through UserScoreService.GetToday and tip codes through the RecordingRoller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FenvaVio.Plug.Model.Other;
using FenvaVio.Plug.Model.Res;
using FenvaVio.Plug.Model.Spirit4;
using Newtonsoft.Json;
using Xunit;

namespace FenvaVio.Tests
{
    /// <summary>Saving words to notebooks, their review plans and the study score (UserWordService).</summary>
    public class UserWordServiceTests : DbTest
    {
        /// <summary>
        /// xUnit makes a new class instance per test, so each test gets its own service.
        /// </summary>
        readonly UserWordService service = new UserWordService();

        internal static void AddNoteBook(DbSession c, string noteId, params int[][] steps)
        {
            // Each step must have three numbers; with no steps, the stored plan is an empty JSON
            // list.
            var plan = steps.Select(s => new ReviewTime { Day = s[0], Hour = s[1], Minute = s[2] }).ToList();
            c.Insert(new MyNoteBook { NoteId = noteId, NoteName = "book " + noteId, ReviewPlan = JsonConvert.SerializeObject(plan) });
        }

        static void AssertNear(DateTime expected, DateTime? actual)
        {
            Assert.True(actual.HasValue);
            // A one-minute margin, because the service reads the clock at its own moment, not at
            // DateTime.Now here.
            Assert.InRange(actual.Value, expected.AddMinutes(-1), expected.AddMinutes(1));
        }

        static List<ReviewPlan> Plans(DbSession c, string userWordId)
        {
            return c.Query<ReviewPlan>().Where(p => p.UserWordId == userWordId).ToList();
        }

        [Fact]
        public void AddingAWordPlansItsFirstReviewFromTheNotebookAndScoresTen()
        {
            using (var c = UserDb())
            {
                AddNoteBook(c, "n1", new[] { 1, 2, 30 }, new[] { 3, 0, 0 });
                var shown = new ReviewPlan();
                // The ReviewPlan passed in receives the planned time, so the caller can show it.
                UserWord word = service.FindOrAddUserWord(c, "apple", "n1", shown);

                var plan = Plans(c, word.UserWordId).Single();
                Assert.Equal(0, plan.Result);
                // The first step, 1 day, 2 hours and 30 minutes, gives the first review; the
                // second step is not used yet.
                AssertNear(DateTime.Now.AddDays(1).AddHours(2).AddMinutes(30), plan.ReviewTime);
                AssertNear(plan.ReviewTime.Value, shown.ReviewTime);
                // 10 points for adding a word.
                Assert.Equal(10, UserScoreService.GetToday(c).Score);
                Assert.Equal(new[] { "900010" }, Roller.Tips);
            }
        }

        [Fact]
        public void AWordIsOneRowPerNotebookAndANotebookWithoutPlanGivesNoReview()
        {
            using (var c = UserDb())
            {
                AddNoteBook(c, "n1", new[] { 0, 0, 10 });
                AddNoteBook(c, "empty");
                UserWord first = service.FindOrAddUserWord(c, "apple", "n1", null);
                // The same word in the same notebook returns the existing row, with no second plan
                // and no second score.
                Assert.Equal(first.UserWordId, service.FindOrAddUserWord(c, "apple", "n1", null).UserWordId);
                Assert.Single(Plans(c, first.UserWordId));
                Assert.Equal(10, UserScoreService.GetToday(c).Score);

                // The same word in another notebook gets its own row, even though n2 is not
                // stored.
                Assert.NotEqual(first.UserWordId, service.FindOrAddUserWord(c, "apple", "n2", null).UserWordId);
                UserWord unplanned = service.FindOrAddUserWord(c, "pear", "empty", null);
                // A notebook with an empty plan gives the word no review.
                Assert.Empty(Plans(c, unplanned.UserWordId));
                // Three rows: apple in n1, apple in n2 and pear in "empty".
                Assert.Equal(3, c.Query<UserWord>().Count());
            }
        }

        [Fact]
        public void AddingAListSkipsSavedAndRepeatedWordsAndPlansTheNewOnes()
        {
            using (var c = UserDb())
            {
                AddNoteBook(c, "n1", new[] { 0, 0, 10 }, new[] { 1, 0, 0 });
                // apple is now saved, though under another notebook.
                service.FindOrAddUserWord(c, "apple", "n2", null);

                var added = service.AddUserWordsForNote(c, new List<string> { "apple", "pear", "fig", "pear" }, "n1");

                // apple counts as saved even from another notebook, and the second "pear" is
                // skipped. The new words come back in input order.
                Assert.Equal(new[] { "pear", "fig" }, added.Select(w => w.Word));
                foreach (var w in added)
                {
                    var plan = Plans(c, w.UserWordId).Single();
                    Assert.Equal("n1", plan.NoteId);
                    // The first step, 0 days 0 hours 10 minutes, puts each first review 10 minutes
                    // from now.
                    AssertNear(DateTime.Now.AddMinutes(10), plan.ReviewTime);
                }
                // A notebook that is not stored: the words are saved without a plan.
                var orphan = service.AddUserWordsForNote(c, new List<string> { "kiwi" }, "gone").Single();
                Assert.Empty(Plans(c, orphan.UserWordId));
                // Four rows: apple, pear, fig and kiwi.
                Assert.Equal(4, c.Query<UserWord>().Count());
            }
        }

        [Fact]
        public void MarkingReviewedClosesTheOpenPlanPlansTheNextAndScoresThree()
        {
            using (var c = UserDb())
            {
                AddNoteBook(c, "n1", new[] { 0, 0, 10 }, new[] { 1, 0, 0 }, new[] { 3, 0, 0 });
                UserWord word = service.FindOrAddUserWord(c, "apple", "n1", null);

                // Given 0 minutes, the next review time comes from the notebook's steps.
                ReviewPlan next = service.MarkReviewed(c, word.UserWordId, 0);

                var plans = Plans(c, word.UserWordId);
                Assert.Equal(2, plans.Count);
                var done = plans.Single(p => p.ReviewId != next.ReviewId);
                // The open plan is closed with Result 1 and the time it was done.
                Assert.Equal(1, done.Result);
                AssertNear(DateTime.Now, done.FactReviewTime);
                Assert.Equal(0, plans.Single(p => p.ReviewId == next.ReviewId).Result);
                // The step is read from ReviewCount as it stood before this review (step 0 here).
                AssertNear(DateTime.Now.AddMinutes(10), next.ReviewTime);
                Assert.Equal(1, c.Query<UserWord>().Where(w => w.UserWordId == word.UserWordId).FirstOrDefault().ReviewCount);
                // 10 for adding plus 3 for the review gives 13.
                Assert.Equal(13, UserScoreService.GetToday(c).Score);
                // Both scores add up on one UserScore row for the day.
                Assert.Single(c.Query<UserScore>().ToList());
                Assert.Equal(new[] { "900010", "90003" }, Roller.Tips);
            }
        }

        [Fact]
        public void NextReviewTakesGivenMinutesAndEndsAfterTheLastStep()
        {
            using (var c = UserDb())
            {
                AddNoteBook(c, "n1", new[] { 1, 0, 0 });
                UserWord word = service.FindOrAddUserWord(c, "apple", "n1", null);

                // A nonzero minute count overrides the step: 25 minutes from now instead of 1 day.
                AssertNear(DateTime.Now.AddMinutes(25), service.MarkReviewed(c, word.UserWordId, 25).ReviewTime);
                // ReviewCount is now 1, past the only step (index 0), so no further review is
                // planned.
                Assert.Null(service.MarkReviewed(c, word.UserWordId, 0));
                Assert.All(Plans(c, word.UserWordId), p => Assert.Equal(1, p.Result));
                Assert.Equal(2, c.Query<UserWord>().Where(w => w.UserWordId == word.UserWordId).FirstOrDefault().ReviewCount);

                // An unknown id gives null and adds no score.
                Assert.Null(service.MarkReviewed(c, "no such word", 0));
                // 10 + 3 + 3: each of the two reviews scored, the unknown id did not.
                Assert.Equal(16, UserScoreService.GetToday(c).Score);
            }
        }

        [Fact]
        public void ViewingAWordLogsItSoItIsFoundByItsDescription()
        {
            using (var c = UserDb())
            {
                c.Insert(new UserWord { UserWordId = "u1", Word = "apple", Descript = "苹果" });
                // pear shares apple's description but is never viewed.
                c.Insert(new UserWord { UserWordId = "u2", Word = "pear", Descript = "苹果" });
                service.UpdateWordReferences(c, "u1", "apple");
                // Viewing twice writes two logs; repeats are not merged.
                service.UpdateWordReferences(c, "u1", "apple");

                var logs = c.Query<WordViewLog>().ToList();
                Assert.Equal(2, logs.Count);
                Assert.All(logs, l => Assert.Equal(("u1", "apple", 0), (l.UserWordId, l.Word, l.ViewResult.Value)));
                Assert.All(logs, l => Assert.True(l.SynchVersion > 0 && l.CreateTime.HasValue));
                // Only the viewed word is found by the shared description; pear is not.
                Assert.Equal(new[] { "u1" }, service.FindUserWords(c, "苹果").Select(w => w.UserWordId));
            }
        }

        [Fact]
        public void ARollerBatchRaisesItsWordsRollerCountWithANewSyncVersion()
        {
            using (var c = UserDb())
            {
                c.Insert(new UserWord { UserWordId = "u1", Word = "apple", RollerCount = 1, SynchVersion = 1 });
                c.Insert(new UserWord { UserWordId = "u2", Word = "pear", RollerCount = 0, SynchVersion = 1 });
                c.Insert(new UserWord { UserWordId = "u3", Word = "fig", RollerCount = 4, SynchVersion = 1 });

                // Only the listed ids change, and u3 is left as it was.
                service.agw(c, new List<string> { "u1", "u2" });

                var words = c.Query<UserWord>().OrderBy(w => w.Word).ToList();
                // Ordered by word: apple goes 1→2, fig stays at 4, pear goes 0→1.
                Assert.Equal(new int?[] { 2, 4, 1 }, words.Select(w => w.RollerCount));
                Assert.Equal(new[] { true, false, true }, words.Select(w => w.SynchVersion > 1));
            }
        }

        [Fact]
        public void DescriptionsComeFromTheDictionaryOrTheWordList()
        {
            using (var r = ResDb())
            {
                r.Insert(Describe("run", new DictInfo { Distribution = "run, go, move, walk" }));
                r.Insert(Describe("go", new DictInfo { ListMeans = { new Mean { Key = "v.", Value = "walk off" } } }));
                r.Insert(Describe("zou", new DictInfo { ListMeans = { new Mean { Key = "v.", Value = "走" } } }));
                r.Insert(new EnglishLib { topic_id = 1, word = "run", mean_cn = "v. 跑" });
            }
            var words = new[] { "run", "go", "zou", "none" }.Select(w => new UserWord { Word = w, Descript = string.Empty }).ToList();

            service.FillWordDescriptions(words);
            // run's Distribution keeps its first three comma-separated words joined by "；". go has
            // no Distribution, so its meaning "walk off" is used with the space turned into "；".
            // "none" has no entry and stays empty.
            Assert.Equal(new[] { "run；go；move", "walk；off", "走", "" }, words.Select(w => w.Descript));

            // The word list's Chinese meaning replaces it; words not in the list keep theirs.
            service.FillEnglishLibDescriptions(words);
            Assert.Equal(new[] { "v. 跑", "walk；off", "走", "" }, words.Select(w => w.Descript));
        }

        /// <summary>
        /// Wraps a DictInfo as a WordDescribe row, with the DictInfo serialized to JSON in
        /// FullyContent.
        /// </summary>
        internal static WordDescribe Describe(string word, DictInfo info)
        {
            return new WordDescribe { Word = word, FullyContent = JsonConvert.SerializeObject(info) };
        }
    }
}

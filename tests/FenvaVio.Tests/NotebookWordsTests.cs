/*
 * Runs UserWordService and NoteSyncService against the user DB. Results are read back either
 * through a session, using the Word helper, or through the note book list that AppHost keeps. The
 * third test shows the order the page needs: after a move, the counts AppHost holds stay as they
 * were until Refresh is called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FenvaVio.Plug.Model.Spirit4;
using Xunit;

namespace FenvaVio.Tests
{
    /// <summary>The words of a note book: importing a word list, reviewing the imported set, moving entries into a note book.</summary>
    public class NotebookWordsTests : DbTest
    {
        readonly UserWordService service = new UserWordService();

        /// <summary>
        /// Gives a note book's entry for a word, or null. The tests use it to see where an entry
        /// ended up after an import or a move.
        /// </summary>
        static UserWord Word(DbSession c, string noteId, string word)
        {
            return c.Query<UserWord>().Where(w => w.NoteId == noteId && w.Word == word).FirstOrDefault();
        }

        [Fact]
        public void ImportingAddsEachNewWordOnceToThisNoteBookOnlyWithoutReviews()
        {
            using (var c = UserDb())
            {
                UserWordServiceTests.AddNoteBook(c, "n1", new[] { 0, 0, 10 });
                UserWordServiceTests.AddNoteBook(c, "n2", new[] { 0, 0, 10 });
                service.FindOrAddUserWord(c, "apple", "n1", null);
                service.FindOrAddUserWord(c, "pear", "n2", null);

                // apple already sits in n1 and is skipped. pear exists only in n2, so it counts as
                // new for n1. The second pear is dropped, which leaves pear and fig in the order
                // they were first seen.
                List<UserWord> added = service.InsertMissingUserWords(c, new List<string> { "apple", "pear", "fig", "pear" }, "n1");

                Assert.Equal(new[] { "pear", "fig" }, added.Select(w => w.Word));
                Assert.Equal(3, c.Query<UserWord>().Where(w => w.NoteId == "n1").Count());
                // The page's review set: the note book's words with no AddTime and round 0.
                var toReview = c.Query<UserWord>().Where(w => w.NoteId == "n1" && w.AddTime == null && w.ReviewCount == 0).ToList();
                Assert.Equal(new[] { "fig", "pear" }, toReview.Select(w => w.Word).OrderBy(w => w));
                // Words brought in by the import get no review plan; apple is left out of this
                // check.
                Assert.Empty(c.Query<ReviewPlan>().Where(p => p.NoteId == "n1" && p.Word != "apple").ToList());
            }
        }

        [Fact]
        public void AnImportedWordLeavesTheReviewSetAtItsFirstReview()
        {
            using (var c = UserDb())
            {
                UserWordServiceTests.AddNoteBook(c, "n1", new[] { 0, 0, 10 }, new[] { 1, 0, 0 });
                UserWord fig = service.InsertMissingUserWords(c, new List<string> { "fig" }, "n1").Single();

                // Marking round 0 as reviewed gives fig an AddTime and round 1, which takes it out
                // of the review set queried above. The next plan returned is still open, with
                // Result 0.
                ReviewPlan next = service.MarkReviewed(c, fig.UserWordId, 0);

                UserWord saved = Word(c, "n1", "fig");
                Assert.NotNull(saved.AddTime);
                Assert.Equal(1, saved.ReviewCount);
                Assert.Equal(0, next.Result);
            }
        }

        static int Count(string noteId)
        {
            return AppHost.GetInstance().hie().Single(n => n.NoteId == noteId).DictNum;
        }

        [Fact]
        public void EntriesAddedToANoteBookMoveThereAndItsCountsAreReadAgainAfterRefresh()
        {
            using (var c = UserDb())
            {
                UserWordServiceTests.AddNoteBook(c, "n1");
                UserWordServiceTests.AddNoteBook(c, "n2");
                c.Insert(new UserWord { UserWordId = "u1", Word = "apple", NoteId = "n1", SynchVersion = 1 });
                c.Insert(new UserWord { UserWordId = "u2", Word = "pear", NoteId = "n1", SynchVersion = 1 });
            }
            AppHost.GetInstance().Refresh();
            Assert.Equal((2, 0), (Count("n1"), Count("n2")));

            // Moves only u2; its SynchVersion rises above 1, and u1 stays in n1.
            new NoteSyncService().aas(new List<string> { "u2" }, "n2");

            using (var c = UserDb())
            {
                Assert.True(Word(c, "n2", "pear").SynchVersion > 1);
                Assert.NotNull(Word(c, "n1", "apple"));
            }
            // The kept counts stand until the page reads them again.
            Assert.Equal(2, Count("n1"));
            AppHost.GetInstance().Refresh();
            Assert.Equal((1, 1), (Count("n1"), Count("n2")));
        }
    }
}

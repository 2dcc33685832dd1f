/*
 * Each test seeds a few UserBookDict rows through Add and then calls one BookStatistics operation.
 * To read the result back, the tests call aew with an empty key and a limit of 10000, which they
 * use as "list every entry". The exact counts, such as 4, hold only when the entries table holds
 * just the rows the test adds.
 */
using System.Collections.Generic;
using System.Linq;
using FenvaVio.Plug.Model.Net;
using Xunit;

namespace FenvaVio.Tests
{
    /// <summary>
    /// The word books' entries that the book list and book search pages read and remove
    /// (BookStatistics). The audio album screens keep their logic in WPF classes, so they have none here.
    /// </summary>
    public class AlbumBookTests : DbTest
    {
        /// <summary>
        /// Inserts one word-book entry. learned may be null; the counts test shows that only true
        /// counts as learned, since b1 has one true, one false and one null entry and the learned
        /// count is 1.
        /// </summary>
        static void Add(string id, string bookId, string word, bool? learned)
        {
            using (var c = UserDb())
            {
                c.Insert(new UserBookDict { BookDictId = id, BookId = bookId, DictName = word, IsLearned = learned });
            }
        }

        [Fact]
        public void SearchGivesTheEntriesWhoseWordHoldsTheKeyUpToTheLimit()
        {
            // apple, pineapple and applet all hold "apple", and pear does not. With a limit of 2
            // only ids 1 and 2 come back, so the expected list depends on matches being returned
            // in the order they were added.
            Add("1", "b1", "apple", true);
            Add("2", "b2", "pineapple", null);
            Add("3", "b1", "pear", false);
            Add("4", "b2", "applet", false);

            Assert.Equal(new[] { "1", "2" }, new BookStatistics().aew("apple", 2).Select(d => d.BookDictId));
            Assert.Equal(4, new BookStatistics().aew("", 10000).Count);
        }

        [Fact]
        public void CountsAreTheBooksEntriesAndTheOnesLearned()
        {
            Add("1", "b1", "apple", true);
            Add("2", "b1", "pear", false);
            Add("3", "b1", "plum", null);
            Add("4", "b2", "fig", true);

            int dictNum, learnNum;
            new BookStatistics().aew("b1", out dictNum, out learnNum);
            Assert.Equal(3, dictNum);
            Assert.Equal(1, learnNum);
        }

        [Fact]
        public void RemovingByIdsTakesOnlyThoseEntries()
        {
            Add("1", "b1", "apple", true);
            Add("2", "b1", "pear", false);
            Add("3", "b2", "plum", null);

            new BookStatistics().aew(new List<string> { "1", "3" });
            Assert.Equal(new[] { "2" }, new BookStatistics().aew("", 10000).Select(d => d.BookDictId));
        }

        [Fact]
        public void RemovingABookTakesAllItsEntriesAndNoOthers()
        {
            Add("1", "b1", "apple", true);
            Add("2", "b2", "pear", false);
            Add("3", "b1", "plum", null);

            // Removing b1 must leave its count at zero while b2's entry, id 2, survives.
            new BookStatistics().aex("b1");
            int dictNum, learnNum;
            new BookStatistics().aew("b1", out dictNum, out learnNum);
            Assert.Equal(0, dictNum);
            Assert.Equal(new[] { "2" }, new BookStatistics().aew("", 10000).Select(d => d.BookDictId));
        }
    }
}

/*
 * Checks GetItemByIdAndFilter against items made by GetOrCreateResLibraryItem in a fresh user DB.
 * The filter is a library id, the notebook id followed by the type ("n1" + "Tip" gives "n1Tip"),
 * and an empty or null filter matches an item in any library. Once the rows have a CustomGroup,
 * neither kind of filter finds them.
 */
using Xunit;

namespace FenvaVio.Tests
{
    /// <summary>The look-up a library entry page makes for its entry: by word, within a library.</summary>
    public class ResourceLibraryTests : DbTest
    {
        [Fact]
        public void AnEntryIsFoundByItsWordWithinTheNamedLibrary()
        {
            var repo = new ResLibraryRepository();
            using (var c = UserDb())
            {
                UserWordServiceTests.AddNoteBook(c, "n1");
                var text = repo.GetOrCreateResLibraryItem(c, "apple", "n1", "Text");
                var tip = repo.GetOrCreateResLibraryItem(c, "apple", "n1", "Tip");

                Assert.Equal(tip.ItemId, repo.GetItemByIdAndFilter(c, "apple", "n1Tip").ItemId);
                Assert.Equal(text.ItemId, repo.GetItemByIdAndFilter(c, "apple", "n1Text").ItemId);
                // The word comes first and the library id second, so with the two swapped nothing
                // matches.
                Assert.Null(repo.GetItemByIdAndFilter(c, "n1Tip", "apple"));
                Assert.Null(repo.GetItemByIdAndFilter(c, "pear", "n1Tip"));
            }
        }

        [Fact]
        public void WithoutALibraryAnyLibrarysEntryCountsButGroupedEntriesNever()
        {
            var repo = new ResLibraryRepository();
            using (var c = UserDb())
            {
                UserWordServiceTests.AddNoteBook(c, "n1");
                var tip = repo.GetOrCreateResLibraryItem(c, "apple", "n1", "Tip");
                Assert.Equal(tip.ItemId, repo.GetItemByIdAndFilter(c, "apple", "").ItemId);
                Assert.Equal(tip.ItemId, repo.GetItemByIdAndFilter(c, "apple", null).ItemId);

                // Every item in the DB is moved into group g1 here, so both look-ups below must
                // return null.
                c.Session.ExecuteNonQuery("UPDATE MyResLibraryItem SET CustomGroup='g1'");
                Assert.Null(repo.GetItemByIdAndFilter(c, "apple", "n1Tip"));
                Assert.Null(repo.GetItemByIdAndFilter(c, "apple", ""));
            }
        }
    }
}

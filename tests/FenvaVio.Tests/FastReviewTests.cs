/*
 * Adds an Answer item for "apple" and gives it two sound names in Ext3 and Ext4. GetItemByKey must
 * then return both, while the word used as an id, or an unknown word used as a key, gives null.
 */
using FenvaVio.Plug.Model.Spirit4;
using Xunit;

namespace FenvaVio.Tests
{
    /// <summary>The entry whose sounds fast review's Up and Down keys play (FastReviewControl.ShowReview).</summary>
    public class FastReviewTests : DbTest
    {
        [Fact]
        public void TheShownWordsEntryIsFoundByTheWordNotByTheItemId()
        {
            var repo = new ResLibraryRepository();
            using (var c = UserDb())
            {
                UserWordServiceTests.AddNoteBook(c, "n1");
                MyResLibraryItem answer = repo.GetOrCreateResLibraryItem(c, "apple", "n1", "Answer");
                // The item is tracked before Ext3 and Ext4 are set, and the changes are then
                // written with Update.
                c.TrackEntity(answer);
                answer.Ext3 = "uk.mp3";
                answer.Ext4 = "us.mp3";
                c.Update(answer);

                MyResLibraryItem played = repo.GetItemByKey(c, "apple");
                Assert.Equal(("uk.mp3", "us.mp3"), (played.Ext3, played.Ext4));
                Assert.Null(repo.GetItemById(c, "apple"));
                Assert.Null(repo.GetItemByKey(c, "pear"));
            }
        }
    }
}

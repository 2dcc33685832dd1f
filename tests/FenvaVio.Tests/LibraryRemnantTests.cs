/*
 * Root rows go into the resource DB's MdDictRoot table by raw SQL, and progress rows go into the
 * user DB as MdUserRoot records. The tests then check what RootLoader.wx returns and what
 * UserWordService.afn copies onto those roots. The second test takes the user id from AppHost, so
 * that one progress row belongs to the signed-in user and the other does not.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Chloe;
using FenvaVio.Plug.Model.Local;
using Xunit;

namespace FenvaVio.Tests
{
    /// <summary>
    /// The word roots that the word-root page pages and filters: read from the resource DB
    /// (RootLoader), with the signed-in user's progress (UserWordService.afn). The book export and
    /// the download page's MP3 menu are WPF classes, so they have none here.
    /// </summary>
    public class LibraryRemnantTests : DbTest
    {
        static void AddRoot(string id, string name, int originId)
        {
            using (var c = ResDb())
            {
                // Every root is written with RootType 1, which the first test expects to show as
                // the label asserted for roots[0].
                c.Session.ExecuteNonQuery("INSERT INTO MdDictRoot (RootId, RootName, RootType, Describe, OriginId) VALUES (@id, @name, 1, 'd', @origin)",
                    new DbParam("id", id), new DbParam("name", name), new DbParam("origin", originId));
            }
        }

        static void AddProgress(string urid, string userId, string rootId, int reviewCount, DateTime reviewTime)
        {
            using (var c = UserDb())
            {
                c.Insert(new MdUserRoot { URID = urid, UserId = userId, RootId = rootId, ReviewCount = reviewCount, ViewCount = 2, ReviewTime = reviewTime, UpdateTime = reviewTime });
            }
        }

        [Fact]
        public void RootsComeFromTheResourceDbInTableOrderWithTheirOrigin()
        {
            // r2 is added before r1, so the expected order spect, pre shows that roots come back
            // in table order rather than sorted by id.
            AddRoot("r2", "spect", 1);
            AddRoot("r1", "pre", 4);

            List<MdDictRoot> roots = new RootLoader().wx();

            Assert.Equal(new[] { "spect", "pre" }, roots.Select(r => r.RootName));
            Assert.Equal(new[] { 1, 4 }, roots.Select(r => r.OriginId));
            Assert.Equal("前缀", roots[0].RootTypeStr);
        }

        [Fact]
        public void ProgressIsTheSignedInUsersOwnAndRootsWithoutItStayUnreviewed()
        {
            string me = AppHost.hhv().hid().userId;
            AddRoot("r1", "pre", 0);
            AddRoot("r2", "spect", 0);
            AddProgress("u1", me, "r1", 7, new DateTime(2030, 1, 2, 3, 4, 5));
            // This row belongs to another user and must be ignored, leaving r2 with a null URID,
            // zero reviews and no review time.
            AddProgress("u2", "someone-else", "r2", 9, new DateTime(2030, 1, 1));
            List<MdDictRoot> roots = new RootLoader().wx();

            new UserWordService().afn(roots);

            Assert.Equal("u1", roots[0].URID);
            Assert.Equal(7, roots[0].ReviewCount);
            Assert.Equal(2, roots[0].ViewCount);
            // ReviewTime is held as a string on the root, so it is parsed back before the
            // comparison.
            Assert.Equal(new DateTime(2030, 1, 2, 3, 4, 5), DateTime.Parse(roots[0].ReviewTime));
            Assert.Null(roots[1].URID);
            Assert.Equal(0, roots[1].ReviewCount);
            Assert.Null(roots[1].ReviewTime);
        }
    }
}

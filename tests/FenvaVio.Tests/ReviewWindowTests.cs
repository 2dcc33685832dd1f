using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace FenvaVio.Tests
{
    /// <summary>The review window's quiz choices (ChoiceBuilder, as AnswerChoices.Load calls it).</summary>
    public class ReviewWindowTests
    {
        [Fact]
        public void TheQuizDrawsThreeDifferentWrongAnswersFromTheLibraryAndPlacesTheRightOneAmongFour()
        {
            var pool = new List<string> { "a", "b", "c", "d", "e" };
            List<string> options = ChoiceBuilder.aih(pool, 3, "filler");

            Assert.Equal(3, options.Distinct().Count());
            Assert.All(options, o => Assert.Contains(o, pool));
            Assert.Equal(5, pool.Count);
            for (int i = 0; i < 200; i++)
            {
                int index = ChoiceBuilder.hhd(0, 4);
                Assert.InRange(index, 0, 3);
            }
        }

        [Fact]
        public void ALibraryWithTooFewOtherAnswersIsPaddedWithTheFiller()
        {
            List<string> options = ChoiceBuilder.aih(new List<string> { "a" }, 3, "filler");

            Assert.Equal(new[] { "a", "filler", "filler" }, options);
        }
    }
}

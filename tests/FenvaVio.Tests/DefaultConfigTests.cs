using System.Linq;
using FenvaVio.Plug.Model.Other;
using Xunit;

namespace FenvaVio.Tests
{
    /// <summary>The default user and server config that AppHost loads at start from the files beside the program.</summary>
    public class DefaultConfigTests
    {
        [Fact]
        public void AppHostStartsWithTheShippedSectionsTheScreensRead()
        {
            RuntimeUserConfig user = AppHost.GetInstance().GetSettings();
            Assert.Equal("pack://application:,,,/FenvaVio;component/src/Dashboard/DefaultSkin.xaml", user.basic.defaultSkin);
            Assert.Equal(3, user.basic.limitUserDict);
            Assert.False(user.fastKey.enableFastKey);
            Assert.Equal(1.0, user.rollerAreas.reviewdict.end);
            // One entry a popup card kind (the card list page shows nine rows), in sort order.
            Assert.Equal(new[] { 0, 1, 2, 3, 4, 5, 6, 7, 8 }, user.dictCard.Select(c => c.sort));
            Assert.Empty(user.autoTrigger.triggers);
            Assert.False(user.smallTarget.IsEnable());
            Assert.Equal(new[] { "0", "0", "0", "0" }, user.rollerStyle.padding.Split(','));
            Assert.NotNull(user.tts);
            Assert.NotNull(user.loopPlay);
            Assert.NotNull(user.dictPlayer);
            Assert.NotNull(user.practiceSelect);
            Assert.NotNull(user.dictRootOption);

            SystemParam server = AppHost.GetInstance().GetServerConfig();
            Assert.Empty(server.adlist);
            Assert.Empty(server.listTreeLevel);
            Assert.True(string.IsNullOrEmpty(server.mianWindow.latestVersion));
            Assert.Equal("", server.payWindow.descript);
        }
    }
}

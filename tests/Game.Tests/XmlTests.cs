using System;
using System.IO;
using System.Runtime.CompilerServices;
using AldaRix.GameEngine.Logic;
using Xunit;

namespace Game.Tests
{
    public class XmlTests
    {
        /// <summary>
        /// The repo's src/Res, found upwards from this source file (the build output may lie
        /// outside the repo).
        /// </summary>
        private static string FindShippedRes([CallerFilePath] string sourceFile = "")
        {
            DirectoryInfo dir = new DirectoryInfo(Path.GetDirectoryName(sourceFile));
            while (dir != null && !Directory.Exists(Path.Combine(dir.FullName, "src", "Res", "Config")))
            {
                dir = dir.Parent;
            }

            Assert.NotNull(dir);
            return Path.Combine(dir.FullName, "src", "Res");
        }

        [Fact]
        public void ShippedGoodsTableReadsLikeTheBag()
        {
            XmlManager.GameResRoot = FindShippedRes();

            // As GoodsIcon / GGoodTips do: the row of an item by its goods ID.
            GoodVO vo = ConfigVO<GoodVO>.Instance.GetData(1001);
            Assert.NotNull(vo);
            Assert.Equal("小瓶红药水", vo.Title);
            Assert.Equal(99, vo.GridNum);
            Assert.Null(ConfigVO<GoodVO>.Instance.GetData(424242));

            // The string table: a shipped key gives its text, a missing key comes back as itself.
            Assert.Equal("背包已满", TMLocalization.Get("STR_BEIBAOYIMANQINGLI2618"));
            Assert.Equal("STR_NO_SUCH_KEY", TMLocalization.Get("STR_NO_SUCH_KEY"));
        }
    }
}

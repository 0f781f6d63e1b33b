/*
 * Checks RangeKey's ordering: overlapping ranges compare as 0, and a range wholly before or after
 * another compares as −1 or 1.
 */
using GameServer.Logic;
using Xunit;

namespace Game.Tests
{
    public class RangeKeyTests
    {
        [Fact]
        public void OverlappingRangesCompareEqualAndSeparateOnesOrder()
        {
            Assert.Equal(0, new RangeKey(1, 5).CompareTo(new RangeKey(4, 9)));
            // The two-argument Equals gets (1,5) and (5,5), which share the point 5, and must
            // hold.
            Assert.True(new RangeKey(4, 9).Equals(new RangeKey(1, 5), new RangeKey(5, 5)));
            Assert.Equal(-1, new RangeKey(1, 3).CompareTo(new RangeKey(4, 9)));
            Assert.Equal(1, new RangeKey(10, 12).CompareTo(new RangeKey(4, 9)));
        }
    }
}

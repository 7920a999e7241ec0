/*
 * Adds two sub-range lists, 0 to 10 and 0 to 100, to the range management from the registry, and
 * checks that FindSubRangeList picks the narrower list that still holds the value.
 */
using BelteRel.Common.ComponentModel;
using BelteRel.Common.RangeManagement.Interfaces;
using Xunit;

namespace BelteRel.Tests
{
    /// <summary>003's range management, reached through its registry as 007's track bars reach it.</summary>
    public class RangeManagementTests
    {
        [Fact]
        public void TheRangeListHoldingAValueWithTheLeastSlackIsFound()
        {
            var factory = FFRegistry.Get<IRMFactory>();
            var ranges = FFRegistry.Get<IRangeManagement>();
            // Emptied first so that only the two lists added below take part in the search.
            ranges.ResetRanges();
            ISubRangeList List(int maximum)
            {
                var list = factory.CreateSubRangeList();
                list.AddSetting(factory.CreateSetting(0, maximum, 1));
                ranges.AddSubRangeList(list);
                return list;
            }
            var small = List(10);
            var large = List(100);

            // 5.0 lies in both lists and the 0 to 10 list is expected; 50.0 lies only in the 0 to
            // 100 list.
            Assert.Same(small, ranges.FindSubRangeList(5.0));
            Assert.Same(large, ranges.FindSubRangeList(50.0));
        }
    }
}

/*
 * Checks that XMLParser's tag wrapping and lookup round-trip, what text a missing tag yields, and
 * that Interpolation.linearInterpolate extends its line beyond both given points.
 */
using Xunit;

namespace GRID_XNA_INDIE.Tests
{
    public class HelperTests
    {
        [Fact]
        public void ParseStringReadsBetweenTheFirstTagsAndTagStringWrapsAValue()
        {
            string tagged = XMLParser.tagString("name", "grid") + XMLParser.tagString("size", "20");

            Assert.Equal("<name>grid</name><size>20</size>", tagged);
            Assert.Equal("20", XMLParser.parseString("size", tagged));
        }

        [Fact]
        public void AMissingTagGivesTheErrorText()
        {
            Assert.StartsWith("ERROR PARSING ", XMLParser.parseString("depth", "<size>20</size>"));
        }

        [Fact]
        public void LinearInterpolationCarriesTheLinePastItsEnds()
        {
            // The expected values lie on the line through (0, 0) and (10, 100), slope 10: 2.5
            // gives 25, 15 gives 150 and -5 gives -50, the last two outside the segment.
            Assert.Equal(25f, Interpolation.linearInterpolate(0, 0, 10, 100, 2.5f));
            Assert.Equal(150f, Interpolation.linearInterpolate(0, 0, 10, 100, 15));
            Assert.Equal(-50f, Interpolation.linearInterpolate(0, 0, 10, 100, -5));
        }
    }
}

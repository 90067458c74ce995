using Xunit;

namespace Game.Tests
{
    public class ArrayUtilTests
    {
        [Fact]
        public void RunLengthImagesEncodeRowByRow()
        {
            short[,] image = { { 16, 4 }, { 16, 4 }, { 16, 7 } }; // [x, y]: 3 wide, 2 high

            Assert.Equal("0,0,16,3,4,2,7,1,", ArrayUtil.ConvertToRles(image, 3, 2));
        }
    }
}

using Xunit;

namespace Game.Tests
{
    public class ArrayUtilTests
    {
        [Fact]
        public void RunLengthImagesDecodeRowByRowAndRoundTrip()
        {
            short[,] image = ArrayUtil.ConvertRlesToShorts("0,0,16,3,4,2,7,1,", 3, 2);

            Assert.Equal(16, image[0, 0]);
            Assert.Equal(16, image[2, 0]);
            Assert.Equal(4, image[0, 1]);
            Assert.Equal(4, image[1, 1]);
            Assert.Equal(7, image[2, 1]);
            Assert.Equal("0,0,16,3,4,2,7,1,", ArrayUtil.ConvertToRles(image, 3, 2));
        }
    }
}

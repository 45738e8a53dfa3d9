/*
 * Converts values to and from text through type converters.
 */
using Lantedex.Utils;
using Xunit;

namespace Lantedex.Utils.Tests
{
    public class TypeConverterExtensionsTests
    {
        [Fact]
        public void Converts_TextToValueAndBack()
        {
            Assert.Equal(5, "5".ConvertFrom<int>());
            Assert.Equal("5", 5.ConvertFrom());
            // Invariant culture always writes a dot as the decimal separator.
            Assert.Equal("1.5", 1.5.ConvertToInvariantString());
        }
    }
}

using System;
using Lantedex.Utils;
using Xunit;

namespace Lantedex.Utils.Tests
{
    public class MiscExtensionsTests
    {
        [Fact]
        public void MyDepth_CountsBaseClassesOfTheInstance()
        {
            Assert.Equal(4, new ArgumentNullException().MyDepth());
        }
    }
}

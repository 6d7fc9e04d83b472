using Xunit;

namespace WelviVio.Tests
{
    public class SmokeTests
    {
        [Fact]
        public void Runs() { Assert.True(true); }
    }
}

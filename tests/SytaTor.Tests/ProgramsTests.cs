using Xunit;
namespace SytaTor.Tests
{
    public class ProgramsTests
    {
        [Fact]
        public void Smoke() { Assert.True(true); }
    }
}

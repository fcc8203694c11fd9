using Xunit;

namespace Tests
{
    public class ResourcesTests
    {
        [Fact]
        public void Strings_getters_return_their_text()
        {
            Assert.Equal("CategorySleep", Lorvitor.CommonStrings.Strings.CategorySleep);
            Assert.Equal("FormatMinutes", Lorvitor.CommonStrings.Strings.FormatMinutes);
            Assert.Equal("TenantName", BraneRix.CommonStrings.Strings.TenantName);
            Assert.Equal("CentralEEG", BraneRix.CommonStrings.Strings.CentralEeg);
        }
    }
}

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

        [Fact]
        public void Images_getters_return_a_placeholder_image()
        {
            Assert.IsType<System.Drawing.Bitmap>(Lorvitor.CommonImages.Images.A1_body_illustration);
            Assert.IsType<System.Drawing.Bitmap>(Lorvitor.CommonImages.ReportingImages.Hypnogram);
            Assert.NotEmpty(Lorvitor.CommonImages.Images.MovingSpinner);
        }
    }
}

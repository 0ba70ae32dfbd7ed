/*
 * Checks that a colour string is scaled to the light's range: FF becomes 100 and 80 becomes 50.
 */
using Xunit;

namespace Zentadex.Tests
{
    public class ColorTests
    {
        [Fact]
        public void ColorStringIsScaledToTheLightsRange()
        {
            var color = melsaTor.BusyLight.ConvertFromColorString("#FF8000");
            Assert.Equal((100, 50, 0), (color.RedRgbValue, color.GreenRgbValue, color.BlueRgbValue));
        }
    }
}

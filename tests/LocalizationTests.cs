/*
 * Checks that GetLocString answers in the language of the thread's UI culture, for Danish,
 * Chinese, Czech and Slovak text.
 */
using System.Globalization;
using System.Threading;
using Xunit;

namespace Zentadex.Tests
{
    public class LocalizationTests
    {
        [Theory]
        [InlineData("da-DK", LocalizationUtil.LocString.ErrorDuplicateStart, "Busylight er allerede begyndt.")]
        [InlineData("zh-CN", LocalizationUtil.LocString.WindowTitle, "Busylight - 特性")]
        [InlineData("cs-CZ", LocalizationUtil.LocString.incoming, "příchozí")]
        [InlineData("sk-SK", LocalizationUtil.LocString.incoming, "prichádzajúce")]
        public void MessagesFollowTheUserInterfaceLanguage(string culture, object text, string expected)
        {
            // The UI culture belongs to the thread, so it is put back afterwards and later tests
            // on this thread see the original one.
            var before = Thread.CurrentThread.CurrentUICulture;
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(culture);
            try
            {
                Assert.Equal(expected, LocalizationUtil.GetLocString((LocalizationUtil.LocString)text));
            }
            finally
            {
                Thread.CurrentThread.CurrentUICulture = before;
            }
        }
    }
}

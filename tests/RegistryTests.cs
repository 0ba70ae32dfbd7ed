/*
 * Writes a DWORD under the current user's Policies\Busylight key, asserts Registry.ValueExists
 * finds it, then removes the value.
 */
using Xunit;

namespace Zentadex.Tests
{
    public class RegistryTests
    {
        [Fact]
        public void ValueExistsFindsAUserPolicy()
        {
            var policy = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(@"Software\Policies\Busylight");
            policy.SetValue("IMVolume", 30, Microsoft.Win32.RegistryValueKind.DWord);
            try
            {
                Assert.True(Registry.ValueExists("IMVolume"));
            }
            finally
            {
                // Runs even when the assertion fails; false stops an exception if the value is
                // already gone.
                policy.DeleteValue("IMVolume", false);
            }
        }
    }
}

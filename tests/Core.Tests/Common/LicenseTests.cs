using SyringeTestLicenseKeyGenerator;
using Xunit;

namespace Core.Tests.Common
{
    /// <summary>
    /// The syringe test licence check (the maintenance menu reads the key file and asks the generator).
    /// </summary>
    public class LicenseTests
    {
        [Fact]
        public void WrongKeyIsRefused()
        {
            Assert.False(LicenseKeyGenerator.ValidateKey("001122334455", "ABCDEFGHIJKL"));
            Assert.False(LicenseKeyGenerator.ValidateKey("001122334455", string.Empty));
        }
    }
}

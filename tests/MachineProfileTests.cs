using App.Payments;
using Xunit;

namespace CYBETIA.Tests
{
	public class MachineProfileTests
	{
		[Fact]
		public void LicenseObjectIsMadeAndItsFingerprintIsStable()
		{
			var first = LicenseManager.LoadLicense();
			Assert.True(first != null, LicenseManager.LastError);
			var second = LicenseManager.LoadLicense();
			Assert.NotEqual("", first.MachineProfile.ComputeProfileHash());
			Assert.Equal(first.MachineProfile.ComputeProfileHash(), second.MachineProfile.ComputeProfileHash());
		}
	}
}

using DorlaZa.Server.Partner.Isa.Admin;
using Xunit;

namespace DorlaZa.Tests
{
	/// <summary>Part A: the service's state, its start and stop, and the licence check in front of the screens.</summary>
	[Collection("Service")]
	public class ServiceTests
	{
		ServiceFixture fixture;

		public ServiceTests(ServiceFixture fixture)
		{
			this.fixture = fixture;
		}

		[Fact]
		public void StopAndStartServiceReportTheStateTheServiceIsIn()
		{
			InterfaceController controller = new InterfaceController();
			Assert.Equal("STARTED", controller.ServiceStatus);

			Assert.Equal("STOPPED", controller.StartService(false));
			Assert.Equal("STOPPED", controller.ServiceStatus);

			Assert.Equal("STARTED", controller.StartService(true));
			Assert.Equal("STARTED", controller.ServiceStatus);
			fixture.Config.getFilterSettings();
		}

		[Fact]
		public void GatedEntryPointEndsAtTheLicenceDialogWhenTheLicenceIsRefused()
		{
			InterfaceController controller = new InterfaceController();
			bool dialogShown = false;
			using (Ui ui = new Ui(form =>
			{
				if (!(form is DorlaZa.Server.Partner.Isa.Admin.General.ImportLicense))
					return false;
				dialogShown = true;
				form.DialogResult = System.Windows.Forms.DialogResult.Cancel;
				return true;
			}))
			{
				Assert.Equal("", controller.EditFilterSettings());
				Assert.Contains("Please load the license", ui.AllMessages);
			}
			Assert.True(dialogShown);
			Assert.False(fixture.Config.licensed());
		}
	}
}

using System.IO;
using System.Windows.Forms;
using DorlaZa.Server.Partner.Isa.Admin;
using DorlaZa.Server.Partner.Isa.Admin.General;
using Xunit;

namespace DorlaZa.Tests
{
	/// <summary>The service's state, its start and stop, and the licence check in front of the screens.</summary>
	[Collection("Service")]
	public class ServiceTests
	{
		/// <summary>
		/// Tests in the "Service" collection run one after another and share this fixture, so each
		/// test leaves the service started.
		/// </summary>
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

			// StartService(false) stops the service and returns the state it ends in.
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
			// The handler claims only the licence dialog and cancels it, which refuses the
			// licence; all other forms show as usual.
			using (Ui ui = new Ui(form =>
			{
				if (!(form is DorlaZa.Server.Partner.Isa.Admin.General.ImportLicense))
					return false;
				dialogShown = true;
				form.DialogResult = System.Windows.Forms.DialogResult.Cancel;
				return true;
			}))
			{
				// A refused licence makes the gated call return an empty string instead of opening
				// the screen.
				Assert.Equal("", controller.EditFilterSettings());
				Assert.Contains("Please load the license", ui.AllMessages);
			}
			Assert.True(dialogShown);
			Assert.False(fixture.Config.licensed());
		}

		[Fact]
		public void ImportLicenseShowsTheSystemIdAndTheRefusalAndStaysOpen()
		{
			string file = Path.Combine(fixture.Folder, "refused.lic");
			// This file is not a valid licence, so the import is refused.
			File.WriteAllText(file, "licence");
			ImportLicense dialog = new ImportLicense();
			using (Ui ui = new Ui())
			{
				dialog.Show();
				Assert.Equal(fixture.Config.systemIDForLicense(), Ui.Get<TextBox>(dialog, "SystemIdTextBox").Text);
				Ui.Get<TextBox>(dialog, "LicenseFileTextBox").Text = file;
				Ui.Click(dialog, "ImportLicenseOKButton_Click");
				Assert.Contains("Reason: ", ui.AllMessages);
			}
			Assert.NotEqual(DialogResult.OK, dialog.DialogResult);
			Assert.True(dialog.Visible);
			Assert.False(fixture.Config.licensed());
			dialog.Close();
		}
	}
}

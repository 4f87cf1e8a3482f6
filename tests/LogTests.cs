using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DorlaZa.Server.Partner.Isa.Admin.General;
using DorlaZa.Server.Partner.Isa.Admin.XWallConfigService;
using Xunit;

namespace DorlaZa.Tests
{
	/// <summary>The system and audit logs (list, view as HTML, save a copy, delete) and the product information.</summary>
	[Collection("Service")]
	public class LogTests : IDisposable
	{
		/// <summary>
		/// Three entries, so an opened log must give a header row plus three rows, with "slow" as
		/// one of the cells.
		/// </summary>
		const string Entries = "<entry><time>10:00</time><text>started</text></entry><entry><time>10:01</time><text>slow</text></entry>"
			+ "<entry><time>10:02</time><text>stopped</text></entry>";
		ServiceFixture fixture;
		/// <summary>
		/// Every file a test writes, including the HTML and the copies the service produces, so
		/// that Dispose removes them all.
		/// </summary>
		List<string> made = new List<string>();

		public LogTests(ServiceFixture fixture)
		{
			this.fixture = fixture;
		}

		public void Dispose()
		{
			foreach (string file in made)
				File.Delete(file);
		}

		/// <summary>Writes a log file of the kind ("audit" or "system") in the log folder that the settings name.</summary>
		string Log(string kind, string name, string content)
		{
			// Logs live under xmlserver/logging/<kind> in the configured log folder. A file
			// anywhere else is not a log.
			string file = Path.Combine(fixture.LogFolder, "xmlserver", "logging", kind, name);
			Directory.CreateDirectory(Path.GetDirectoryName(file));
			// Names ending in ".gz" are written gzip-compressed. Disposing the GZipStream flushes
			// it and closes the file before the service reads it.
			if (name.EndsWith(".gz"))
				using (GZipStream zip = new GZipStream(File.Create(file), CompressionMode.Compress))
				{
					byte[] data = Encoding.UTF8.GetBytes(content);
					zip.Write(data, 0, data.Length);
				}
			else
				File.WriteAllText(file, content);
			made.Add(file);
			return file;
		}

		static string[] Names(System.Collections.ArrayList logs)
		{
			return logs.Cast<IsaLogInfo>().Select(log => log.Name).ToArray();
		}

		[Fact]
		public void LogsAreListedNewestFirstWithTheDateTheirNameCarries()
		{
			string today = Log("audit", "audit_" + DateTime.Today.ToString("MM_dd_yyyy") + ".xml", Entries);
			// The listing takes kind_MM_dd_yyyy names with .xml or .gz. readme.txt is left out,
			// and the system log stays out of the audit list.
			string old = Log("audit", "audit_03_15_2004.xml", Entries);
			string zipped = Log("audit", "audit_12_01_2010.gz", Entries);
			Log("audit", "readme.txt", "");
			string system = Log("system", "system_07_04_2008.xml", Entries);

			using (Ui ui = new Ui())
			{
				System.Collections.ArrayList audit = new XWallConfig(fixture.ConfigPort).GetAuditLogs();
				// Newest first. Today's log is called "Today"; the others take the long date read
				// from their name, so 12_01_2010 gives "Wednesday, 01 December 2010".
				Assert.Equal(new[] { "Today", "Wednesday, 01 December 2010", "Monday, 15 March 2004" }, Names(audit));
				Assert.Equal(new[] { DateTime.Today, new DateTime(2010, 12, 1), new DateTime(2004, 3, 15) }, audit.Cast<IsaLogInfo>().Select(log => log.Date));
				Assert.Equal(new[] { today, zipped, old }, audit.Cast<IsaLogInfo>().Select(log => log.FileName));

				System.Collections.ArrayList systemLogs = new XWallConfig(fixture.ConfigPort).GetSystemLogs();
				Assert.Equal(new[] { system }, systemLogs.Cast<IsaLogInfo>().Select(log => log.FileName));
				Assert.Equal("", ui.AllMessages);
			}
		}

		[Fact]
		public void AnOpenedLogBecomesAnHtmlTableWithOneRowPerEntry()
		{
			string plain = Log("system", "system_02_03_2005.xml", Entries);
			// The zipped log wraps the entries in ds and log elements. Both shapes must give the
			// same table.
			string zipped = Log("system", "system_02_04_2005.gz", "<ds><log>" + Entries + "</log></ds>");
			XWallConfig config = new XWallConfig(fixture.ConfigPort);
			using (Ui ui = new Ui())
			{
				foreach (string log in new[] { plain, zipped })
				{
					string html = config.OpenLogFile(log);
					made.Add(html);
					Assert.StartsWith(fixture.Folder, html);
					string text = File.ReadAllText(html);
					// Splitting on "<tr>" gives one more piece than there are rows: one header
					// plus three entries is 4.
					Assert.Equal(1 + 3, text.Split(new[] { "<tr>" }, StringSplitOptions.None).Length - 1);
					Assert.Contains("<td>slow</td>", text);
				}
				Assert.Equal("", ui.AllMessages);
			}
		}

		[Fact]
		public void DownloadLogCopiesTheLogWhereTheSaveDialogPoints()
		{
			string log = Log("audit", "audit_05_06_2007.xml", Entries);
			string copy = Path.Combine(fixture.Folder, "copy" + Guid.NewGuid().ToString("N").Substring(0, 6) + ".xml");
			made.Add(copy);
			bool asked = false;
			using (Ui ui = new Ui(form =>
			{
				// The save dialog's own form is a nested DialogForm whose owner field holds the
				// SaveFileDialog. Any other form is not handled here.
				SaveFileDialog dialog = form.GetType().FullName == "System.Windows.Forms.CommonDialog+DialogForm" ? Ui.Get(form, "owner") as SaveFileDialog : null;
				if (dialog == null)
					return false;
				// Mono's dialog ends in Cancel when its form is closed with OK from outside: type the name and press Save.
				asked = dialog.FileName == "audit_05_06_2007.xml";
				Ui.Get<ComboBox>(dialog, "fileNameComboBox").Text = copy;
				Ui.Get<Button>(dialog, "openSaveButton").PerformClick();
				return true;
			}))
			{
				new XWallConfig(fixture.ConfigPort).DownloadLog(log);
				Assert.Equal("", ui.AllMessages);
			}
			Assert.True(asked);
			Assert.Equal(Entries, File.ReadAllText(copy));
		}

		[Fact]
		public void DeleteLogRemovesTheLogFromTheList()
		{
			string log = Log("system", "system_09_10_2011.xml", Entries);
			XWallConfig config = new XWallConfig(fixture.ConfigPort);
			using (Ui ui = new Ui())
			{
				config.DeleteLog(log);
				Assert.Equal("", ui.AllMessages);
			}
			Assert.False(File.Exists(log));
			Assert.DoesNotContain(log, config.GetSystemLogs().Cast<IsaLogInfo>().Select(info => info.FileName));
		}

		[Fact]
		public void LogMembersRefuseFilesOutsideTheLogFolders()
		{
			string inside = Log("audit", "audit_01_01_2001.xml", Entries);
			// The sibling's path begins with the audit folder's path as text, so only a comparison
			// by whole folder refuses it.
			string sibling = Path.Combine(fixture.LogFolder, "xmlserver", "logging", "audit2", "audit_01_01_2001.xml");
			Directory.CreateDirectory(Path.GetDirectoryName(sibling));
			File.WriteAllText(sibling, Entries);
			made.Add(sibling);
			// Written as a path inside the audit folder, but it resolves through ".." to the
			// sibling.
			string climbing = Path.Combine(Path.GetDirectoryName(inside), "..", "audit2", "audit_01_01_2001.xml");
			XWallConfig config = new XWallConfig(fixture.ConfigPort);
			bool dialog = false;
			using (Ui ui = new Ui(form => dialog = true))
			{
				config.DeleteLog(sibling);
				config.DeleteLog(climbing);
				Assert.Equal("", config.OpenLogFile(sibling));
				config.DownloadLog(sibling);
				// One refusal for each of the four calls. OpenLogFile answers a refused file with
				// "".
				Assert.Equal(4, ui.Messages.Count);
				Assert.All(ui.Messages.Cast<string>(), text => Assert.StartsWith("Not a log file: ", text));
			}
			// DownloadLog refuses before any save dialog opens.
			Assert.False(dialog);
			Assert.True(File.Exists(sibling));
		}

		[Fact]
		public void ALogNameWithoutItsDateIsReported()
		{
			Log("system", "system_latest.xml", Entries);
			using (Ui ui = new Ui())
			{
				new XWallConfig(fixture.ConfigPort).GetSystemLogs();
				// A name without its date adds exactly one message, and the listing still returns.
				Assert.Single(ui.Messages);
			}
		}

		[Fact]
		public void ProductInfoNamesTheSupportedFeaturesReadablyAndSorted()
		{
			using (Ui ui = new Ui())
			{
				// Without a licence there is no info. The wrapper made straight from the service's
				// info still works below.
				Assert.Null(new XWallConfig(fixture.ConfigPort).GetXIsaGeneralInfo());
				Assert.Equal("Please load the license", ui.AllMessages);
			}
			XIsaGeneralInfo info = new XIsaGeneralInfo(fixture.Config.getGeneralInfo());
			Assert.Equal(new[] { "HTTP Policies", "WSDL Policies", "XML Intrusion Detection and Prevention", "XML Validation" },
				info.XSupportedFeatures.Cast<string>());
			Assert.Empty(info.XAvailableFeatures);
		}

		[Fact]
		public void FeatureNamesAreMatchedTrimmedAndUnknownOnesKeptAsGiven()
		{
			IsaGeneralInfo given = new IsaGeneralInfo();
			given.availableFeatures = new[] { " ssl ", "zeta-custom", "Wsdl", "archiving" };
			XIsaGeneralInfo info = new XIsaGeneralInfo(given);
			// " ssl " is trimmed and then matched. "Wsdl" in this spelling is kept as given, like
			// the unknown name. The result is sorted.
			string[] expected = { "SSL Policies", "Wsdl", "XML Archiving", "zeta-custom" };
			Assert.Equal(expected, info.XAvailableFeatures.Cast<string>());
			// A second read must give the same list.
			Assert.Equal(expected, info.XAvailableFeatures.Cast<string>());
		}
	}
}

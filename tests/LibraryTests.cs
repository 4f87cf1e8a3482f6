using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DorlaZa.Server.Partner.Isa.Admin.Wsdl;
using DorlaZa.Server.Partner.Isa.Admin.Wsdl.Library;
using DorlaZa.Server.Partner.Isa.Admin.Wsdl.PolicyManagement;
using DorlaZa.Server.Partner.Isa.Admin.XWallConfigService;
using Xunit;

namespace DorlaZa.Tests
{
	/// <summary>WSDL libraries, from the library list through the library dialog to its WSDLs and their documents.</summary>
	[Collection("Service")]
	public class LibraryTests
	{
		ServiceFixture fixture;

		public LibraryTests(ServiceFixture fixture)
		{
			this.fixture = fixture;
		}

		/// <summary>
		/// Returns null when no library has this name, which is how the tests check that one was
		/// deleted.
		/// </summary>
		IsaWsdlLibraryItem Library(string name)
		{
			return fixture.Config.getWsdlLibraries().FirstOrDefault(l => l.name == name);
		}

		static ListViewItem Row(ListView list, string name)
		{
			return list.Items.Cast<ListViewItem>().FirstOrDefault(item => item.Text == name);
		}

		/// <summary>
		/// Both flags are set so the row counts as chosen whichever of the two a dialog handler
		/// reads.
		/// </summary>
		static void Select(ListViewItem row)
		{
			row.Selected = true;
			row.Focused = true;
		}

		/// <summary>A new library holding the given sample WSDLs (added through the service), open in its dialog.</summary>
		WsdlLibrary OpenLibrary(out int id, params string[] samples)
		{
			IsaWsdlLibrary library = new IsaWsdlLibrary();
			library.name = ServiceFixture.Unique("Lib");
			library.settings = new IsaWsdlLibrarySettings();
			id = fixture.Config.createWsdlLibrary(library).ID;
			foreach (string sample in samples)
			{
				IsaWsdlEgg egg = new IsaWsdlEgg();
				// Both are -1: there is no existing WSDL to upgrade and no import in progress, so
				// each sample starts a fresh upload.
				egg.ID = egg.ongoingImportID = -1;
				egg.targetLibraryID = id;
				egg.name = ServiceFixture.Unique("Wsdl");
				egg.sourceName = sample;
				egg.source = File.ReadAllBytes(ServiceFixture.Sample(sample));
				Assert.Equal(0, fixture.Config.uploadWsdl(egg).error.errorCode);
			}
			WsdlLibrary dialog = new WsdlLibrary(true, fixture.Config.getWsdlLibrary(id));
			dialog.Show();
			return dialog;
		}

		[Fact]
		public void LibraryIsCreatedEditedAndDeletedFromTheLibraryList()
		{
			string name = ServiceFixture.Unique("Lib");
			// This answer runs for each library dialog opened. The name box is empty only for the
			// new library, so creating writes "first" and editing writes "second".
			Answers answers = new Answers().On<WsdlLibrary>(dialog =>
			{
				TextBox libName = Ui.Get<TextBox>(dialog, "libName");
				Ui.Get<TextBox>(dialog, "libDesc").Text = libName.Text.Length == 0 ? "first" : "second";
				libName.Text = name;
				Ui.Click(dialog, "saveButton_Click");
				dialog.Close();
			});
			EditViewWsdlLibrary view = new EditViewWsdlLibrary();
			view.Show();
			ListView list = Ui.Get<ListView>(view, "listLibrary");
			using (Ui ui = new Ui(answers.Answer))
			{
				// OK answers the removal confirmation.
				ui.Reply = DialogResult.OK;
				Ui.Click(view, "libListNewButton_Click");
				Assert.Equal("first", Row(list, name).SubItems[1].Text);

				Select(Row(list, name));
				Ui.Click(view, "librarySettingsButton_Click");
				Assert.Equal("second", Row(list, name).SubItems[1].Text);
				Assert.Equal("second", Library(name).description);

				Select(Row(list, name));
				Ui.Click(view, "libCtxMenREMOVE_Click");
				// AllMessages joins every message shown in this block with "\n", so it also holds
				// the success message from the create step.
				Assert.Equal("WSDL library created successfully.\nAre you sure you want to remove the selected WSDL Library?", ui.AllMessages);
			}
			Assert.Null(Row(list, name));
			Assert.Null(Library(name));
			view.Close();
		}

		[Fact]
		public void WsdlWithAnImportedSchemaIsAddedToALibraryAndUpgraded()
		{
			int id;
			WsdlLibrary dialog = OpenLibrary(out id);
			string wsdlName = ServiceFixture.Unique("Wsdl");
			string[] sources = { "StockQuote.wsdl", "Calculator.wsdl" };
			// An empty "shown" marks the first add dialog, which gets StockQuote.wsdl. The
			// upgrade's dialog gets Calculator.wsdl. Each pass appends its status text.
			string shown = "", asked = "";
			Answers answers = new Answers()
				.On<AddNewWsdl2Lib>(add =>
				{
					Ui.Get<TextBox>(add, "wsdlNameText").Text = wsdlName;
					Ui.Get<TextBox>(add, "wsdlSrcFileText").Text = ServiceFixture.Sample(sources[shown.Length == 0 ? 0 : 1]);
					Ui.Click(add, "addNewWsdlNextButton_Click");
					shown += Ui.Get<Label>(add, "msgText").Text + "\n";
					add.Close();
				})
				.On<AdditionalWsdlFile>(file =>
				{
					asked += file.wsdlName.Text;
					// Answers the request for the schema that StockQuote.wsdl imports.
					Ui.Get<TextBox>(file, "wsdlLocalLocation").Text = ServiceFixture.Sample("StockQuoteTypes.xsd");
					Ui.Click(file, "okBtn_Click");
				});
			ListView list = Ui.Get<ListView>(dialog, "listLibWsdl");
			using (Ui ui = new Ui(answers.Answer))
			{
				Ui.Click(dialog, "wsdlNewButton_Click");
				// The WSDL comes first, then the document it imported.
				Assert.Equal(new[] { "StockQuote.wsdl", "StockQuoteTypes.xsd" }, fixture.Config.getWsdlLibrary(id).wsdls.Single().docNames);

				Select(Row(list, wsdlName));
				Ui.Click(dialog, "wsdlCtxMenWSDLUPGRADE_Click");
				Assert.Equal("", ui.AllMessages);
			}
			Assert.Equal("StockQuoteTypes.xsd", asked);
			Assert.Equal("New WSDL added successfully. Press OK to return.\nWSDL UPDATED successfully. Press OK to return.\n", shown);
			IsaWsdlInLibraryItem upgraded = fixture.Config.getWsdlLibrary(id).wsdls.Single();
			// The upgrade keeps the WSDL's name but replaces its documents with Calculator.wsdl
			// alone.
			Assert.Equal(new[] { wsdlName, "Calculator.wsdl" }, new[] { upgraded.name, upgraded.docNames.Single() });
			Assert.Equal(wsdlName, list.Items.Cast<ListViewItem>().Single().Text);

			answers = new Answers().On<AddNewWsdl2Lib>(add =>
			{
				Ui.Get<RadioButton>(add, "wsdlSrcUrlRadio").Checked = true;
				// The same sample, given this time as a file URL instead of a local path.
				Ui.Get<TextBox>(add, "wsdlSrcUrlText").Text = new Uri(ServiceFixture.Sample("Calculator.wsdl")).AbsoluteUri;
				Ui.Click(add, "addNewWsdlNextButton_Click");
				shown = Ui.Get<Label>(add, "msgText").Text;
				add.Close();
			});
			using (Ui ui = new Ui(answers.Answer))
			{
				Select(Row(list, wsdlName));
				Ui.Click(dialog, "wsdlCtxMenWSDLUPGRADE_Click");
				Assert.Equal("", ui.AllMessages);
			}
			Assert.Equal("WSDL UPDATED successfully. Press OK to return.", shown);
			Assert.Equal(wsdlName, fixture.Config.getWsdlLibrary(id).wsdls.Single().name);
			dialog.Close();
		}

		[Fact]
		public void WsdlsAreRemovedFromALibrary()
		{
			int id;
			// Each upload gets its own unique name, so the same file can be added twice.
			WsdlLibrary dialog = OpenLibrary(out id, "Calculator.wsdl", "Calculator.wsdl");
			ListView list = Ui.Get<ListView>(dialog, "listLibWsdl");
			// Both rows are selected, so a single confirmation removes both.
			list.Items[0].Selected = list.Items[1].Selected = true;
			using (Ui ui = new Ui())
			{
				ui.Reply = DialogResult.OK;
				Ui.Click(dialog, "wsdlCtxMenWSDLREMOVE_Click");
				Assert.Equal("Are you sure you want to remove the selected WSDL(s)?", ui.AllMessages);
			}
			Assert.Empty(list.Items);
			Assert.Empty(fixture.Config.getWsdlLibrary(id).wsdls);
			dialog.Close();
		}

		[Fact]
		public void LibraryWsdlDocumentIsWrittenToTempForTheBrowser()
		{
			int id;
			WsdlLibrary dialog = OpenLibrary(out id, "Calculator.wsdl");
			// The document is expected under its own name, with .xml in place of .wsdl.
			string written = Path.Combine(fixture.Folder, "Calculator.xml");
			// Deleting first keeps a file left by an earlier run from passing the byte comparison
			// below.
			File.Delete(written);
			string listed = null;
			Answers answers = new Answers().On<WsdlDetail>(detail =>
			{
				ListBox docs = Ui.Get<ListBox>(detail, "listBoxDocs");
				listed = string.Join(",", docs.Items.Cast<string>());
				docs.SelectedIndex = 0;
				Ui.Click(detail, "buttonOpen_Click");
				detail.Close();
			});
			using (Ui ui = new Ui(answers.Answer))
			{
				Select(Ui.Get<ListView>(dialog, "listLibWsdl").Items[0]);
				Ui.Click(dialog, "wsdlCtxMenWSDLDETAIL_Click");
				// The browser ("iexplore") is not on this machine: its launch fails after the file is written.
				Assert.True(ui.AllMessages == "" || ui.AllMessages.StartsWith("Error in opening document.\nReason: "), ui.AllMessages);
			}
			Assert.Equal("Calculator.wsdl", listed);
			Assert.Equal(File.ReadAllBytes(ServiceFixture.Sample("Calculator.wsdl")), File.ReadAllBytes(written));
			dialog.Close();
		}

		[Fact]
		public void LibraryNameMustBeFiveToThirtyTwoCharactersWithoutSpaces()
		{
			WsdlLibrary dialog = new WsdlLibrary(false, null);
			dialog.Show();
			TextBox libName = Ui.Get<TextBox>(dialog, "libName");
			// This padding gives 32 characters, and adding "y" makes 33. PadRight never shortens a
			// string, so the test relies on Unique returning at most 32 characters.
			string longest = ServiceFixture.Unique("Lib").PadRight(32, 'x');
			using (Ui ui = new Ui())
			{
				// Empty, a space, 4 characters, 33 characters and 32 characters. Only the last one
				// passes validation and is saved.
				foreach (string name in new[] { "", "two words", "four", longest + "y", longest })
				{
					libName.Text = name;
					Ui.Click(dialog, "saveButton_Click");
				}
				Assert.Equal(new object[] { "Empty or invalid field. Please provide a valid value.", "Empty or invalid field. Please provide a valid value.",
					"This field should be at least 5 characters in length.", "This field should be less than 33 characters in length.",
					"WSDL library created successfully." }, ui.Messages.ToArray());
			}
			Assert.Null(Library(longest + "y"));
			Assert.NotNull(Library(longest));
			dialog.Close();
		}

		[Fact]
		public void SecondSaveUpdatesTheNewLibraryAndATakenNameIsRefused()
		{
			string name = ServiceFixture.Unique("Lib");
			WsdlLibrary first = new WsdlLibrary(false, null), second = new WsdlLibrary(false, null);
			first.Show();
			second.Show();
			using (Ui ui = new Ui())
			{
				Ui.Get<TextBox>(first, "libName").Text = name;
				Ui.Click(first, "saveButton_Click");
				Ui.Get<TextBox>(first, "libDesc").Text = "saved again";
				// A second save on the same dialog updates the library it created. Only one
				// "created" message appears, and the new description is stored.
				Ui.Click(first, "saveButton_Click");

				Ui.Get<TextBox>(second, "libName").Text = name;
				Ui.Click(second, "saveButton_Click");
				Assert.Equal("WSDL library created successfully.\nCreate operation could not be completed.\nReason: Name already exists", ui.AllMessages);
			}
			Assert.Equal("saved again", fixture.Config.getWsdlLibraries().Single(l => l.name == name).description);
			first.Close();
			second.Close();
		}

		[Fact]
		public void WsdlIsNotAddedUnderATakenNameNorWithoutItsImportedFile()
		{
			int id;
			// The dialog is closed straight away; only the library id and the stored WSDL name are
			// needed.
			OpenLibrary(out id, "Calculator.wsdl").Close();
			string taken = fixture.Config.getWsdlLibrary(id).wsdls.Single().name;
			AddNewWsdl2Lib clash = new AddNewWsdl2Lib(false, id, "lib"), abandoned = new AddNewWsdl2Lib(false, id, "lib");
			clash.Show();
			abandoned.Show();
			// Cancelling the request for the imported file abandons the upload.
			Answers answers = new Answers().On<AdditionalWsdlFile>(file => file.DialogResult = DialogResult.Cancel);
			using (Ui ui = new Ui(answers.Answer))
			{
				Ui.Get<TextBox>(clash, "wsdlNameText").Text = taken;
				Ui.Get<TextBox>(clash, "wsdlSrcFileText").Text = ServiceFixture.Sample("Calculator.wsdl");
				Ui.Click(clash, "addNewWsdlNextButton_Click");
				Assert.Equal("A WSDL with this name already exits. Please specify a different name.", Ui.Get<Label>(clash, "msgText").Text);

				Ui.Get<TextBox>(abandoned, "wsdlNameText").Text = ServiceFixture.Unique("Wsdl");
				Ui.Get<TextBox>(abandoned, "wsdlSrcFileText").Text = ServiceFixture.Sample("StockQuote.wsdl");
				Ui.Click(abandoned, "addNewWsdlNextButton_Click");
				Assert.Equal("You have not provided the required information. This process cannot complete.", ui.AllMessages);
			}
			// The abandoned dialog closes itself after reporting the missing information.
			Assert.False(abandoned.Visible);
			// Neither attempt added a WSDL; the library still holds just the first one.
			Assert.Equal(taken, fixture.Config.getWsdlLibrary(id).wsdls.Single().name);
			clash.Close();
		}
	}
}

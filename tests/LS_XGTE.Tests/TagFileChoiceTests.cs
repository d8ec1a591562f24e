/*
 * Checks the tag file chooser on the machine LAN page. XecPage checks rdXEC and turns UseTag on.
 * Tests then make files with New, save the page, load it again, and open the editor through Edit,
 * with Host.Answer answering the dialogs that opens. The chosen file's model is what the node's
 * model key stores.
 */
using System.Linq;
using System.Windows.Forms;
using BradeVel.BaseClasses.EditDriver;
using BradeVel.BaseClasses.EditDriver.TagData;
using BradeVel.Drivers.LS_XGTE;
using BradeVel.Drivers.LS_XGTE.TagData.Form;
using Xunit;

namespace LS_XGTE.Tests
{
	public class TagFileChoiceTests
	{
		private static MachineLANControl_TAG XecPage(Host host, out LS_XGTE_SelectTagControl chooser)
		{
			MachineLANControl_TAG page = host.Page<MachineLANControl_TAG>("guimachinelan");
			Host.Find<RadioButton>(page, "rdXEC").Checked = true;
			chooser = Host.Find<LS_XGTE_SelectTagControl>(page, "_SelectTagControl");
			chooser.UseTag = true;
			return page;
		}

		[Fact]
		public void NewTakesTheFirstFreeSlotAndName_SaveAndReloadChooseTheFile()
		{
			Host host = new Host();
			LS_XGTE_SelectTagControl chooser;
			MachineLANControl_TAG page = XecPage(host, out chooser);
			Host.Click(chooser, "_NewButton");
			// The first New takes 0x183. The second takes 0x283 with the name TagFile2, the next
			// free slot and name.
			Assert.Equal(0x183, chooser.GetSelectedTagModel());
			Host.Click(chooser, "_NewButton");
			Assert.Equal(0x283, chooser.GetSelectedTagModel());
			Assert.Equal("TagFile2", chooser.SelectTagName);

			Assert.Equal(0u, page.DoDataExchange(true));
			// The key holds the model in decimal: 0x283 is 643, saved as 0643.
			Assert.Equal("0643", host.Settings["[node],model"]);

			MachineLANControl_TAG again = host.Page<MachineLANControl_TAG>("guimachinelan");
			LS_XGTE_SelectTagControl chosen = Host.Find<LS_XGTE_SelectTagControl>(again, "_SelectTagControl");
			Assert.True(chosen.UseTag);
			Assert.Equal(0x283, chosen.GetSelectedTagModel());
			// After loading again, the first new file, 0x183, is not among the choices.
			Assert.False(chosen.ContainsModel(0x183));
			Assert.True(Host.Find<RadioButton>(again, "rdXEC").Checked);
			Assert.Contains("Tag file: TagFile2", (string)host.Driver.GetPropertySummary(1, "[node,summary]"));
		}

		[Fact]
		public void SaveWithTagUseOnAndNoFileIsRefused()
		{
			Host host = new Host();
			LS_XGTE_SelectTagControl chooser;
			MachineLANControl_TAG page = XecPage(host, out chooser);
			uint result = 0;
			using (Form form = new Form())
			{
				form.Controls.Add(page);
				// With no file chosen, the save shows a message asking to select one, which is
				// OK'd, and returns SERR_DATAEXCHANGE_FAIL.
				var seen = Host.Answer(() => result = page.DoDataExchange(true), DialogResult.OK);
				Assert.Contains("Select a tag file", (string)seen[0]);
			}
			Assert.Equal((uint)DriverControl.ErrorCode.SERR_DATAEXCHANGE_FAIL, result);
		}

		[Fact]
		public void EditOpensTheEditorOnlyForTheChosenSeries()
		{
			Host host = new Host();
			LS_XGTE_SelectTagControl chooser;
			XecPage(host, out chooser);
			Host.Click(chooser, "_NewButton");
			var seen = Host.Answer(() => Host.Click(chooser, "_EditButton"), DialogResult.Cancel);
			// For a file of the chosen series Edit opens the editor. After rdXGIXGR is checked,
			// Edit shows a series mismatch message instead.
			Assert.StartsWith("LS_XGTE_TagMainInfoForm:Tag file", (string)seen.Cast<string>().Single());

			Host.Find<RadioButton>(chooser.Parent, "rdXGIXGR").Checked = true;
			seen = Host.Answer(() => Host.Click(chooser, "_EditButton"), DialogResult.OK);
			Assert.Contains("XGT Ethernet|The series of the tag file does not match", (string)seen.Cast<string>().Single());
		}

		[Fact]
		public void AllSlotsTakenGivesThePlainSeries()
		{
			Host host = new Host();
			DriverTagData data = host.Driver.NewDriverTagDataHelper();
			// The slot goes in the high byte plus 3 and 0x80, so slot 1 is 0x183 and slot 32 is
			// 0x2083. With every slot taken, New gives the plain 3.
			for (int slot = 1; slot <= 32; slot++) host.NewFile(data, (ushort)((slot << 8) + 3 + 0x80), "X" + slot);
			data.Save();
			LS_XGTE_SelectTagControl chooser;
			XecPage(host, out chooser);
			Host.Click(chooser, "_NewButton");
			Assert.Equal(3, chooser.GetSelectedTagModel());
		}

		[Fact]
		public void UsageReturnsNotSaveAndMarksTheUsedTagsInTheEditor()
		{
			Host host = new Host();
			DriverTagData data = host.Driver.NewDriverTagDataHelper();
			var file = host.NewFile(data, 0x183, "Plant");
			Host.AddTag(file, "Used1", "WORD", "%MW1");
			Host.AddTag(file, "Free1", "WORD", "%MW2");
			data.Save();
			// 0387 is 0x183 written in decimal (387), so the page loads with the Plant file
			// chosen.
			host.Settings["[node],model"] = "0387";
			MachineLANControl_TAG page = host.Page<MachineLANControl_TAG>("guimachinelan");
			Assert.True(page.NeedObtainAddressName());
			// With a tag file in use the page asks for address names, and reporting Used1 returns
			// SERR_NOT_SAVE.
			Assert.Equal((uint)DriverControl.ErrorCode.SERR_NOT_SAVE,
				page.NotifyUsingAddressName("PLC1", new[] { new AddressInformation { Name = "Used1" } }));

			string[] listed = null;
			Host.Answer(() => Host.Click(page, "_EditButton"), form =>
			{
				// With the usage filter on, only Used1 is listed.
				Host.Find<CheckBox>(form, "_FilterUsage").Checked = true;
				listed = Host.Find<ListView>(form, "_TagView").Items.Cast<ListViewItem>().Select(i => i.Text).Where(t => t != "").ToArray();
				form.DialogResult = DialogResult.Cancel;
			});
			Assert.Equal(new[] { "Used1" }, listed);
		}
	}
}

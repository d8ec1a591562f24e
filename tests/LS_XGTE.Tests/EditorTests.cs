/*
 * Drives the tag editor form and its tag file through controls found by name, with Host.Answer
 * answering each modal dialog, then checks the list rows, the file's tags and its 8-byte address
 * entries. Every test gets a fresh project folder and an empty tag file of model 0x183 from
 * XecTagFileTest, so a test has tags only if it adds them with Host.AddTag. Editor builds the form
 * the way the chooser's Edit does, and Add, Edit and Fill play the add and edit dialogs. The last
 * tests call the tag file and the shared series object directly. LS_XGTESeries.Instance keeps the
 * model that SetModel last gave it, and Host.NewFile sets it too, so tests must not run side by
 * side.
 */
using System.Collections;
using System.Linq;
using System.Windows.Forms;
using BradeVel.BaseClasses.EditDriver;
using BradeVel.BaseClasses.EditDriver.TagData;
using BradeVel.Drivers.LS_XGTE;
using BradeVel.Drivers.LS_XGTE.TagData;
using BradeVel.Drivers.LS_XGTE.TagData.Form;
using Xunit;

namespace LS_XGTE.Tests
{
	public class EditorTests : XecTagFileTest
	{

		/// <summary>The editor as the chooser's Edit makes it, shown without blocking.</summary>
		private LS_XGTE_TagMainInfoForm Editor(UsingTagInfomation usage = null)
		{
			LS_XGTE_TagMainInfoForm form = new LS_XGTE_TagMainInfoForm(LS_XGTESeries.Instance);
			form.Initialize(_Host.Driver, _Data, _File, usage);
			// Show rather than ShowDialog returns at once, so the test can click the editor's
			// buttons on this thread while Host.Answer handles the dialogs those buttons open.
			form.Show();
			return form;
		}

		private static string[][] Rows(Form editor)
		{
			// Items with empty text are skipped so only tag rows count. Each row becomes its
			// sub-item texts in column order: name, type, address, comment, as the asserts below
			// expect.
			return Host.Find<ListView>(editor, "_TagView").Items.Cast<ListViewItem>().Where(i => i.Text != "")
				.Select(i => i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text).ToArray()).ToArray();
		}

		/// <summary>
		/// A null device leaves the device list untouched. AddATagWithItsDeviceAddress relies on
		/// this to read the areas offered for a type before it picks one. The comment is always
		/// "note".
		/// </summary>
		private static void Fill(Form form, string name, string type, string device, string number)
		{
			Host.Find<TextBox>(form, "_TagNameTxt").Text = name;
			Host.Find<ComboBox>(form, "_DataTypeList").SelectedItem = type;
			if (device != null) Host.Find<ComboBox>(form, "_DevNameList").SelectedItem = device;
			Host.Find<TextBox>(form, "_AddressTxt").Text = number;
			Host.Find<TextBox>(form, "_CommentTxt").Text = "note";
		}

		/// <summary>Add with the fields; a refusal's message is answered, then the dialog cancelled.</summary>
		private static ArrayList Add(Form editor, string name, string type, string device, string number)
		{
			// The first edit dialog is filled and OK'd. If the editor refuses and opens the dialog
			// again, that second one is cancelled so the click returns. Any other modal form, such
			// as the refusal's message box, gets OK. The returned list is in opening order, so
			// entry 1 is the message after the dialog.
			int tries = 0;
			return Host.Answer(() => Host.Click(editor, "_AddButton"), form =>
			{
				if (!(form is LS_XGTE_EditTagForm)) form.DialogResult = DialogResult.OK;
				else if (tries++ > 0) form.DialogResult = DialogResult.Cancel;
				else { Fill(form, name, type, device, number); Host.Click(form, "_OKButton"); }
			});
		}

		[Fact]
		public void AddATagWithItsDeviceAddress()
		{
			using (Form editor = Editor())
			{
				ArrayList devices = null;
				// Devices is read after DINT is chosen and before WORD, so it holds the areas
				// offered for DINT, with %ID expected first.
				Host.Answer(() => Host.Click(editor, "_AddButton"), form =>
				{
					Fill(form, "Speed", "DINT", null, "");
					devices = new ArrayList(Host.Find<ComboBox>(form, "_DevNameList").Items);
					Fill(form, "Speed", "WORD", "%MW", "100");
					Host.Click(form, "_OKButton");
				});
				Assert.Equal("%ID", devices[0]);
				Assert.Equal(new[] { new[] { "Speed", "WORD", "%MW100", "note" } }, Rows(editor));
				// The file started empty, so the new tag's address entry is the only one, and it
				// takes 8 bytes.
				Assert.Equal(8, ((byte[])_File.AddressInfo[0]).Length);
			}
		}

		/// <summary>Edits the named tag: returns the device and number shown, sets the number when given, then OK.</summary>
		private static string Edit(Form editor, string name, string number)
		{
			// Single throws unless exactly one row has the name.
			Host.Find<ListView>(editor, "_TagView").Items.Cast<ListViewItem>().Single(i => i.Text == name).Selected = true;
			string shown = null;
			Host.Answer(() => Host.Click(editor, "_EditButton"), form =>
			{
				// Device and number are joined with | to show how the dialog splits the stored
				// address; for example, %QX7 shows as %QX|7.
				shown = Host.Find<ComboBox>(form, "_DevNameList").Text + "|" + Host.Find<TextBox>(form, "_AddressTxt").Text;
				// With number null the dialog is OK'd unchanged.
				if (number != null) Host.Find<TextBox>(form, "_AddressTxt").Text = number;
				Host.Click(form, "_OKButton");
			});
			return shown;
		}

		[Fact]
		public void EditShowsTheAddressAndReplacesTheTag_ATypeOutsideTheListKeepsIt()
		{
			Host.AddTag(_File, "Lamp", "BOOL", "%QX7");
			Host.AddTag(_File, "Clock", "TIME", "%MW5");
			using (Form editor = Editor())
			{
				Assert.Equal("%QX|7", Edit(editor, "Lamp", "8"));
				// Clock's type TIME is kept after an unchanged OK. Lamp's number changes from 7 to
				// 8. Comments are empty because Host.AddTag sets none.
				Assert.Equal("%MW|5", Edit(editor, "Clock", null));
				Assert.Equal(new[] { new[] { "Clock", "TIME", "%MW5", "" }, new[] { "Lamp", "BOOL", "%QX8", "" } }, Rows(editor));
			}
		}

		[Fact]
		public void AnUnparsableAddressIsRefused()
		{
			using (Form editor = Editor())
			{
				// x1 is no number, so the message about an invalid address follows the dialog and
				// nothing is stored.
				ArrayList seen = Add(editor, "Speed", "WORD", "%MW", "x1");
				Assert.Contains("The address is not valid.", (string)seen[1]);
				Assert.Empty(_File.AllTags);
			}
		}

		[Fact]
		public void ABadOrRepeatedNameIsRefused()
		{
			Host.AddTag(_File, "Speed", "WORD", "%MW1");
			using (Form editor = Editor())
			{
				// 1st starts with a digit and Speed repeats the tag added above. Both get the same
				// message, and only the first Speed remains.
				Assert.Contains("tag name is not valid", (string)Add(editor, "1st", "WORD", "%MW", "2")[1]);
				Assert.Contains("tag name is not valid", (string)Add(editor, "Speed", "WORD", "%MW", "2")[1]);
				Assert.Single(_File.AllTags);
			}
		}

		[Fact]
		public void DeleteAsksAgainForUsedTags_YesToAllCoversTheRest()
		{
			Host.AddTag(_File, "A", "WORD", "%MW1");
			Host.AddTag(_File, "B", "WORD", "%MW2");
			Host.AddTag(_File, "C", "WORD", "%MW3");
			// PLC1 uses A and B but not C, so deleting A and B asks again.
			UsingTagInfomation usage = new UsingTagInfomation(_Data, "PLC1", new[] { new AddressInformation { Name = "A" }, new AddressInformation { Name = "B" } });
			using (Form editor = Editor(usage))
			{
				// Selects every tag row, skipping rows with empty text as Rows does.
				foreach (ListViewItem item in Host.Find<ListView>(editor, "_TagView").Items) item.Selected = item.Text != "";
				ArrayList seen = Host.Answer(() => Host.Click(editor, "_DeleteButton"), form =>
				{
					// Yes to all on the confirm form answers for A and for the rest. Every other
					// modal form gets Yes.
					if (form is BradeVel.BaseClasses.EditDriver.TagData.Form.TagDataConfirmForm) Host.Click(form, "_YESALLButton");
					else form.DialogResult = DialogResult.Yes;
				});
				// Only two forms open: a first delete question and the question about A. B raises
				// none because of Yes to all.
				Assert.Equal(2, seen.Count);
				Assert.Contains("The tag A is used", (string)seen[1]);
				Assert.Empty(_File.AllTags);
				Assert.Empty(_File.AddressInfo);
				// Deleting a used tag also removes it from the usage, so B no longer counts as
				// used.
				Assert.False(usage.IsUsing(new TagInfo(true) { Name = "B" }));
			}
		}

		[Fact]
		public void OnlyTheTagPageHasWorkingButtons()
		{
			using (Form editor = Editor())
			{
				Assert.True(Host.Find<Button>(editor, "_AddButton").Enabled);
				// Tab index 2 is not the tag list page, and Add and Update are expected to be off
				// there.
				Host.Find<TabControl>(editor, "_TagListViewTab").SelectedIndex = 2;
				Assert.False(Host.Find<Button>(editor, "_AddButton").Enabled);
				Assert.False(Host.Find<Button>(editor, "_UpdateButton").Enabled);
			}
		}

		[Fact]
		public void ABadTagFileNameKeepsTheEditorOpen()
		{
			using (Form editor = Editor())
			{
				Host.Find<TextBox>(editor, "_TagDataNameTxt").Text = "a.b";
				// a.b holds a dot, which TagFileNames also refuses. The message is OK'd and the
				// editor stays visible. The second OK needs no answer and stores the new name in
				// the file.
				ArrayList seen = Host.Answer(() => Host.Click(editor, "_OKButton"), DialogResult.OK);
				Assert.Contains("The tag file name is not valid.", (string)seen[0]);
				Assert.True(editor.Visible);
				Host.Find<TextBox>(editor, "_TagDataNameTxt").Text = "Line 2";
				Host.Click(editor, "_OKButton");
				Assert.Equal("Line 2", _File.Name);
			}
		}

		[Fact]
		public void DeleteRenumbersTheAddressesOfTheLaterTags()
		{
			Host.AddTag(_File, "A", "WORD", "%MW1");
			Host.AddTag(_File, "B", "BOOL", "%MX2");
			Host.AddTag(_File, "C", "DINT", "%MD3");
			// A is deleted on the file itself. B and C must still read their own addresses
			// afterwards, so the entry each tag points at has to follow the removal. Two entries
			// remain.
			_File.DeleteTagInfo(_File.AllTags.Cast<TagInfo>().Single(t => t.Name == "A"));
			Assert.Equal(new[] { "B=%MX2", "C=%MD3" }, _File.AllTags.Cast<TagInfo>().Select(t => t.Name + "=" + Host.AddressOf(_File, t)).OrderBy(s => s));
			Assert.Equal(2, _File.AddressInfo.Count);
		}

		[Fact]
		public void TagFileNames()
		{
			// Refused names: empty, a dot, a leading or trailing space, ?@, a backslash and a
			// colon. An inner space is accepted.
			foreach (string bad in new[] { "", "a.b", " x", "x ", "a?@", "a\\b", "a:b" }) Assert.False(_File.IsValidName(bad), bad);
			Assert.True(_File.IsValidName("Line 2"));
		}

		[Fact]
		public void ReadSizeByTypeGroup()
		{
			string[] types = { "BOOL", "BYTE", "INT", "UDINT", "REAL", "LREAL", "STRING", "MYTYPE" };
			// Expected read sizes: BOOL 1, BYTE 2, INT 3, UDINT 4, REAL 4, LREAL 5, and STRING and
			// the unknown MYTYPE 3.
			Assert.Equal(new byte[] { 1, 2, 3, 4, 4, 5, 3, 3 }, types.Select(t => _File.GetReadSize(new TagInfo(true) { TypeName = t })));
			Assert.False(_File.IsMatchDeviceName(new TagInfo(true) { TypeName = "BOOL" }, new byte[] { 0, 3, 0, 0, 0, 0, 0, 0 }));
			Assert.True(_File.IsMatchDeviceName(new TagInfo(true) { TypeName = "MYTYPE" }, new byte[] { 0, 1, 0, 0, 0, 0, 0, 0 }));
		}

		[Fact]
		public void IecNames()
		{
			var tag = LS_XGTE_TAG_Def.TagNameTypes.NAME_TAG;
			// Tag names pass with letters, digits, underscore, parentheses and $. They fail when
			// empty, when starting with a digit, with a hyphen, past 255 characters, or with
			// non-ASCII letters. é passes only when the last argument is true.
			Assert.True(LS_XGTE_TAG_Def.IsValidIECNames("Motor_1(2)$x", 255, tag, false));
			Assert.False(LS_XGTE_TAG_Def.IsValidIECNames("", 255, tag, false));
			Assert.False(LS_XGTE_TAG_Def.IsValidIECNames("9lives", 255, tag, false));
			Assert.False(LS_XGTE_TAG_Def.IsValidIECNames("a-b", 255, tag, false));
			Assert.False(LS_XGTE_TAG_Def.IsValidIECNames(new string('a', 256), 255, tag, false));
			Assert.False(LS_XGTE_TAG_Def.IsValidIECNames("a\u00e9", 255, tag, false));
			Assert.False(LS_XGTE_TAG_Def.IsValidIECNames("a\u4e00", 255, tag, false));
			Assert.True(LS_XGTE_TAG_Def.IsValidIECNames("a\u00e9", 255, tag, true));
			// A scope name may be empty.
			Assert.True(LS_XGTE_TAG_Def.IsValidIECNames("", 255, LS_XGTE_TAG_Def.TagNameTypes.NAME_SCOPE, false));
			// Data type names accept brackets, commas and hyphens, but WSTRING is refused.
			Assert.True(LS_XGTE_TAG_Def.IsValidIECNames("Arr[0,9]-x", 255, LS_XGTE_TAG_Def.TagNameTypes.NAME_DATATYPE, false));
			Assert.False(LS_XGTE_TAG_Def.IsValidIECNames("WSTRING", 255, LS_XGTE_TAG_Def.TagNameTypes.NAME_DATATYPE, false));
		}

		[Fact]
		public void SeriesMaskAndAreaTables()
		{
			string[] names;
			Hashtable table = new Hashtable();
			// SetModel returns the series so calls chain; 0x1282 is expected to give model 2.
			Assert.Equal(2, LS_XGTESeries.Instance.SetModel(0x1282).GetModel());
			// No argument here sets the model, so this call still uses 0x1282 from the line above.
			Assert.False(LS_XGTESeries.Instance.GetDeviceInfo(TagDataType.TypeGroup.Word, table, out names));
			Assert.False(LS_XGTESeries.Instance.SetModel(0).GetDeviceInfo(TagDataType.TypeGroup.Word, table, out names));
			Assert.True(LS_XGTESeries.Instance.SetModel(0x183).GetDeviceInfo(TagDataType.TypeGroup.LongWord, table, out names));
			// The table's entry 0 is %ML while the first name is %IL.
			Assert.Equal("%ML", table[0]);
			Assert.Equal("%IL", names[0]);
		}
	}
}

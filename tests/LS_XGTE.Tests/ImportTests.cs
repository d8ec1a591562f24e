/*
 * Imports CSV files of PLC variables into a fresh tag file and checks the resulting tags, scopes,
 * addresses and the import dialog's log. One test goes through the editor's Import button and
 * reloads the saved tag data; the rest drive the import dialog alone through Import. Every file
 * starts with Header, then a titles row. Known titles pick the columns by name; otherwise the
 * columns are read by position.
 */
using System.Collections;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BradeVel.BaseClasses.EditDriver.TagData;
using BradeVel.Drivers.LS_XGTE;
using BradeVel.Drivers.LS_XGTE.TagData;
using BradeVel.Drivers.LS_XGTE.TagData.Form;
using Xunit;

namespace LS_XGTE.Tests
{
	public class ImportTests : XecTagFileTest
	{
		/// <summary>
		/// Seven lines come before the titles row. A file of only five lines is refused.
		/// </summary>
		private const string Header = "h1\nh2\nh3\nh4\nh5\nh6\nh7\n";

		private string Csv(string text)
		{
			string path = Path.Combine(_Host.Folder, "vars.csv");
			File.WriteAllText(path, text);
			return path;
		}

		/// <summary>Imports through the import dialog as the editor opens it; returns the log lines.</summary>
		private string[] Import(string path)
		{
			// The dialog is disposed only after its log has been read.
			using (LS_XGTE_TagImportForm form = new LS_XGTE_TagImportForm())
			{
				form.Initialize(_File);
				// Shown without blocking, so the path can be typed and OK clicked directly.
				// Host.Answer is needed only when a message box may open.
				form.Show();
				Host.Find<TextBox>(form, "_PathText").Text = path;
				Host.Click(form, "_OKButton");
				return Host.Find<ListBox>(form, "_LogList").Items.Cast<string>().ToArray();
			}
		}

		private string[] Tags()
		{
			return _File.AllTags.Cast<TagInfo>().Select(t => t.ScopeName + "/" + t.Name + "=" + Host.AddressOf(_File, t) + " " + t.Comment).OrderBy(s => s).ToArray();
		}

		[Fact]
		public void ImportFromTheEditorBringsTagsScopesAndAddresses()
		{
			string path = Csv(Header + "Scope,Variable,Address,DataType,Initial,Retain,Comment\n" +
				"VAR_GLOBAL,Motor,%MX10,BOOL,,,\"motor on\"\nVAR_GLOBAL,Speed,%MW100,WORD,,,speed\nLine\\Main,Pos,%MD4,DINT,,,position\n");
			LS_XGTE_TagMainInfoForm editor = new LS_XGTE_TagMainInfoForm(LS_XGTESeries.Instance);
			editor.Initialize(_Host.Driver, _Data, _File, null);
			editor.Show();
			// The first modal form, the import dialog, is filled and OK'd. Any later one is
			// cancelled so the Import click returns.
			int tries = 0;
			Host.Answer(() => Host.Click(editor, "_ImportButton"), form =>
			{
				if (tries++ > 0) { form.DialogResult = DialogResult.Cancel; return; }
				Host.Find<TextBox>(form, "_PathText").Text = path;
				Host.Click(form, "_OKButton");
			});
			// The backslash in Line\Main becomes $, and the quotes around "motor on" are dropped.
			Assert.Equal(new[] { "Line$Main/Pos=%MD4 position", "VAR_GLOBAL/Motor=%MX10 motor on", "VAR_GLOBAL/Speed=%MW100 speed" }, Tags());
			// The file names two scopes, yet three are expected.
			Assert.Equal(3, _File.Scopes.Count);
			// A row's third column shows the address.
			Assert.Contains(Host.Find<ListView>(editor, "_TagView").Items.Cast<ListViewItem>(), i => i.SubItems.Count > 2 && i.SubItems[2].Text == "%MX10");
			editor.Dispose();

			// A fresh tag data loaded from the same folder must give Pos back %MD4, so addresses
			// survive a save and load.
			_Data.Save();
			DriverTagData reloaded = _Host.Driver.NewDriverTagDataHelper();
			reloaded.Load();
			LS_XGTE_TagFile file = (LS_XGTE_TagFile)reloaded.TagFiles[(ushort)0x183];
			Assert.Equal("%MD4", Host.AddressOf(file, file.AllTags.Cast<TagInfo>().Single(t => t.Name == "Pos")));
		}

		[Fact]
		public void WithoutTitlesTheColumnsAreReadByPosition()
		{
			// Titles a to g are unknown, so columns go by place: scope, name, address, type,
			// initial and comment come after a leading column whose 1 appears nowhere in the tag.
			Import(Csv(Header + "a,b,c,d,e,f,g\n1,Global,Temp,%MW7,INT,0,warm\n"));
			Assert.Equal(new[] { "Global/Temp=%MW7 warm" }, Tags());
		}

		[Fact]
		public void ARowWithABadAddressIsLoggedAndSkipped()
		{
			// Wrong puts a word address on BOOL and Junk lacks the % form. Each gives one ERROR
			// line ending in the address message, and only Good is kept.
			string[] log = Import(Csv(Header + "Scope,Variable,Address,DataType,Initial,Retain,Comment\n" +
				",Good,%MW1,WORD,,,\n,Wrong,%MW5,BOOL,,,\n,Junk,Q12,WORD,,,\n"));
			Assert.Equal(new[] { "/Good=%MW1 " }, Tags());
			Assert.Equal(2, log.Count(l => l.StartsWith("ERROR") && l.EndsWith("The address is not valid.")));
		}

		[Fact]
		public void AShortFileOrAThinHeaderIsRefused()
		{
			// A file shorter than the header and a titles row of two columns are both refused with
			// the same message.
			foreach (string text in new[] { "h1\nh2\nh3\nh4\nh5\n", Header + "Scope,Variable\n,A,%MW1\n" })
			{
				ArrayList seen = Host.Answer(() => Import(Csv(text)), DialogResult.OK);
				Assert.Contains("The file cannot be read as a list of PLC variables.", (string)seen[0]);
			}
			Assert.Empty(_File.AllTags);
		}

		[Fact]
		public void ArraysDotsAndBackslashesAreRewritten()
		{
			Import(Csv(Header + "Scope,Variable,Address,DataType,Initial,Retain,Comment\n" +
				"P\\Q,Arr[1,2],%MW1,WORD,,,\nP\\Q,Bits[3],%MW2,WORD,,,\nP\\Q,St.a,%MW3,WORD,,,\n"));
			// Arr[1,2] becomes Arr(1)(2), Bits[3] becomes Bits(3), and a dot or backslash becomes
			// $.
			Assert.Equal(new[] { "P$Q/Arr(1)(2)=%MW1 ", "P$Q/Bits(3)=%MW2 ", "P$Q/St$a=%MW3 " }, Tags());
		}
	}
}

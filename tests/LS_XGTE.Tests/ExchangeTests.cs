/*
 * Checks moving tags between two tag files of one node's tag data: XML export and import, and copy
 * and paste. The constructor builds a source file of model 0x183 and an empty target of model
 * 0x283. The source has a scope Prog, three tags (one in Prog) and a comment on its first tag.
 * Tags turns a file into sorted text lines, so two files compare equal whatever order they hold
 * their tags in.
 */
using System.Collections;
using System.IO;
using System.Linq;
using BradeVel.BaseClasses.EditDriver.TagData;
using BradeVel.Drivers.LS_XGTE.TagData;
using Xunit;

namespace LS_XGTE.Tests
{
	public class ExchangeTests
	{
		private readonly Host _Host = new Host();
		private readonly DriverTagData _Data;
		private readonly LS_XGTE_TagFile _Source, _Target;

		public ExchangeTests()
		{
			_Data = _Host.Driver.NewDriverTagDataHelper();
			_Source = _Host.NewFile(_Data, 0x183, "Source");
			_Source.Scopes.Add(new ScopeInfo(true) { Name = "Prog" });
			Host.AddTag(_Source, "Lamp", "BOOL", "%MX3");
			Host.AddTag(_Source, "Speed", "WORD", "%MW100");
			Host.AddTag(_Source, "Pos", "DINT", "%MD4", "Prog");
			_Source.AllTags.Cast<TagInfo>().First().Comment = "on";
			_Source.AllTags.Cast<TagInfo>().First().SetCommentFlag();
			_Target = _Host.NewFile(_Data, 0x283, "Target");
		}

		private static string[] Tags(LS_XGTE_TagFile file)
		{
			// Each line reads scope/name:type=address comment, for example Prog/Pos:DINT=%MD4
			// followed by the comment.
			return file.AllTags.Cast<TagInfo>().Select(t => t.ScopeName + "/" + t.Name + ":" + t.TypeName + "=" + Host.AddressOf(file, t) + " " + t.Comment).OrderBy(s => s).ToArray();
		}

		[Fact]
		public void XmlExportAndImportKeepTheAddresses()
		{
			string path = Path.Combine(_Host.Folder, "tags.xml");
			_Source.ExportXml(path);
			Assert.Contains("<Address>%MX3</Address>", File.ReadAllText(path));
			// ImportXml returns the count of tags taken. All three keep scope, type, address and
			// comment even though the target's model differs.
			Assert.Equal(3, _Target.ImportXml(path));
			Assert.Equal(Tags(_Source), Tags(_Target));
		}

		[Fact]
		public void XmlTagsWithoutAFittingAddressAreNotImported()
		{
			string path = Path.Combine(_Host.Folder, "tags.xml");
			File.WriteAllText(path, "<TagData><Tag Name='A' Type='WORD' Scope=''><Address>%MW1</Address></Tag>" +
				"<Tag Name='NoAddress' Type='WORD' Scope='' /><Tag Name='WordForBit' Type='BOOL' Scope=''><Address>%MW5</Address></Tag>" +
				"<Tag Name='NoForm' Type='WORD' Scope=''><Address>Q9</Address></Tag><Tag Name='BitForUserType' Type='MYTYPE' Scope=''><Address>%MX3</Address></Tag></TagData>");
			// Only A is taken. The others have no address, a word address for BOOL, Q9 without the
			// % form, and a bit address for the user type MYTYPE.
			Assert.Equal(1, _Target.ImportXml(path));
			Assert.Equal(new[] { "/A:WORD=%MW1 " }, Tags(_Target));
		}

		[Fact]
		public void PastedTagsKeepTheirAddresses_TheSourceStaysAsItWas()
		{
			string[] before = Tags(_Source);
			uint[] indexes = _Source.AllTags.Cast<TagInfo>().Select(t => t.Info1).ToArray();
			// The tags are passed to CopyTags out of order, which Tags' sorting hides. PasteTags
			// is expected to return 3.
			Assert.Equal(3, _Target.PasteTags(_Source.CopyTags(new ArrayList(new[] { _Source.AllTags[2], _Source.AllTags[0], _Source.AllTags[1] }))));
			Assert.Equal(before, Tags(_Target));
			Assert.Equal(before, Tags(_Source));
			// Copying must leave each source tag's Info1 as it was.
			Assert.Equal(indexes, _Source.AllTags.Cast<TagInfo>().Select(t => t.Info1));
		}

		[Fact]
		public void CopyBufferHoldsEightBytesAnAddress()
		{
			Hashtable copies = new Hashtable();
			foreach (TagInfo tag in _Source.AllTags) copies[tag.Name] = tag.Clone();
			ArrayList addresses = new ArrayList();
			// Three tags at 8 bytes each give 24.
			Assert.Equal(24u, _Source.GetAddressInfoListForCopy(copies, new ArrayList(), addresses));
			Assert.Equal(24, _Source.GetAddressInfoBufferForCopy(addresses).Length);
			// An empty list gives null rather than an empty array.
			Assert.Null(_Source.GetAddressInfoBufferForCopy(new ArrayList()));
		}
	}
}

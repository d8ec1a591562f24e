using System.Collections;
using System.Windows.Forms;

using BradeVel.BaseClasses.EditDriver.TagData;
using BradeVel.BaseClasses.EditDriver.TagData.Form;

namespace BradeVel.Drivers.LS_XGTE.TagData.Form
{
	/// <summary>
	/// Tag import dialog for this driver: reads the CSV export of the PLC's variables through
	/// LS_XGTE_ImportHandler.
	/// </summary>
	public class LS_XGTE_TagImportForm : TagImportForm
	{
		protected override string GetFileFilter()
		{
			return string.Format("CSV (*{0})|*{0}", LS_XGTE_TAG_Def.LS_XGTE_FILE_EXTENSION);
		}

		/// <summary>
		/// A file that cannot be read as a variable list is refused with a message and gives null.
		/// </summary>
		protected override ImportLog AnalyzeFile(string path, out ArrayList DataTypes, out ArrayList Tags, out ArrayList Scopes, out ArrayList AddrInfos)
		{
			DataTypes = Tags = Scopes = AddrInfos = null;
			LS_XGTE_ImportHandler handler = new LS_XGTE_ImportHandler(new TagDataProgressForm(), (LS_XGTE_TagFile)_TagFile, path);
			if (handler.Open() != RETURN_CODE.SUCCESS)
			{
				MessageBox.Show(this, LS_XGTE_TAG_Def.GetString("MSG_ERROR_IMPORT_FILE"), Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return null;
			}
			return handler.GetAnalyzeData(out DataTypes, out Tags, out Scopes, out AddrInfos);
		}
	}
}

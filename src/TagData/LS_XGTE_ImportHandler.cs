/*
 * Reads a tag export CSV and turns its rows into tag, scope and address lists for import. Open
 * must run first: it loads the file into a DataTable through ImportCSVFile and maps each field to
 * a column, either by header name or by fixed default positions. GetAnalyzeData then walks the
 * rows, normalises names, parses each address with the tag file, and logs each row as a success or
 * an error. Meanwhile the progress dialog reads the analysis counter through ICounterOwner.
 */
using System;
using System.IO;
using System.Data;
using System.Resources;
using System.Collections;
using System.Text.RegularExpressions;

using BradeVel.BaseClasses.EditDriver;
using BradeVel.BaseClasses.EditDriver.TagData;
using BradeVel.BaseClasses.EditDriver.TagData.Form;

namespace BradeVel.Drivers.LS_XGTE.TagData
{
	/// <summary>
	/// LS-XGT 標籤資料匯入類別
	/// </summary>
	public class LS_XGTE_ImportHandler : ICounterOwner
	{
		/// <summary>
		/// Fallback column positions. They are used only when the table has at least 7 columns, so
		/// the comment index 6 always exists.
		/// </summary>
		private const int LS_XGTE_SCOPE_DEFAULT_INDEX = 1;
		private const int LS_XGTE_TAG_NAME_DEFAULT_INDEX = 2;
		private const int LS_XGTE_DATA_TYPE_DEFAULT_INDEX = 4;
		private const int LS_XGTE_ADDRESS_DEFAULT_INDEX = 3;
		private const int LS_XGTE_COMMENT_DEFAULT_INDEX = 6;

		private const int LS_XGTE_GLOBAL_LABELS_CSV_MIN_COLUMNS = 7;
		private const int LS_XGTE_STRUCTURE_CSV_MIN_COLUMNS = 5;

		private LS_XGTE_TagFile _TagFile = null;

		protected Counter _AnalyzeCounter = null;
		private ImportLog _importLog = null;
		private TagDataProgressForm _ProgressDlg = null;

		private string _filepath;

		private int _ScopeIndex;
		private int _TagNameIndex;
		private int _DataTypeIndex;
		private int _CommentIndex;
		private int _AddressIndex;

		private DataTable _GlobalTagTable;

		#region ICounterOwner 成員

		Counter ICounterOwner.Counter
		{
			get { return _AnalyzeCounter; }
		}
		#endregion

		public LS_XGTE_ImportHandler(TagDataProgressForm progDlg, LS_XGTE_TagFile File, String filepath)
			: base()
		{
			_ProgressDlg = progDlg;
			_TagFile = File;
			_filepath = filepath;
		}
	
		public int Open()
		{
			int err = ImportCSVFile(_filepath, out _GlobalTagTable);
			if (err != RETURN_CODE.SUCCESS)
				return err;

			// CSV 欄位是否有Title
			if (_GlobalTagTable.Columns.Contains("Scope") && _GlobalTagTable.Columns.Contains("Variable") && _GlobalTagTable.Columns.Contains("Address")
				&& _GlobalTagTable.Columns.Contains("DataType") && _GlobalTagTable.Columns.Contains("Comment"))
			{
				// Header mapping needs all five titles. The ordinals come from the title row, so
				// these columns may appear in any order.
				_ScopeIndex = _GlobalTagTable.Columns["Scope"].Ordinal;
				_TagNameIndex = _GlobalTagTable.Columns["Variable"].Ordinal;
				_AddressIndex = _GlobalTagTable.Columns["Address"].Ordinal;
				_DataTypeIndex = _GlobalTagTable.Columns["DataType"].Ordinal;
				_CommentIndex = _GlobalTagTable.Columns["Comment"].Ordinal;
			}
			else
			{
				// Otherwise fixed positions are used. A table with fewer than 7 columns cannot
				// hold them and is rejected.
				if (_GlobalTagTable.Columns.Count >= LS_XGTE_GLOBAL_LABELS_CSV_MIN_COLUMNS)
				{
					//第二行以後是紀錄，第一行Title沒有對應上	
					_ScopeIndex = LS_XGTE_SCOPE_DEFAULT_INDEX;
					_TagNameIndex = LS_XGTE_TAG_NAME_DEFAULT_INDEX;
					_DataTypeIndex = LS_XGTE_DATA_TYPE_DEFAULT_INDEX;
					_AddressIndex = LS_XGTE_ADDRESS_DEFAULT_INDEX;
					_CommentIndex = LS_XGTE_COMMENT_DEFAULT_INDEX;
				}
				else
				{
					return RETURN_CODE.ERROR;
				}
			}

			return RETURN_CODE.SUCCESS;
		}
		
		public ImportLog GetAnalyzeData(out ArrayList DataTypeList, out ArrayList LabelList, out ArrayList ScopeList, out ArrayList AddrInfoList)
		{
			DataTypeList = new ArrayList();
			LabelList = new ArrayList();
			ScopeList = new ArrayList();
			AddrInfoList = new ArrayList();

			// A fresh counter and log are made on every call, and the progress dialog is pointed
			// at this object so that it reads this counter.
			_AnalyzeCounter = new Counter();
			_ProgressDlg.SetCounterOwner(this);
			_importLog = new ImportLog(ImportLog.WorkKind.ANALYZE, _filepath);
			Hashtable ScopeTable = new Hashtable();
			_ProgressDlg.Show();

			try
			{
				foreach (DataRow rd in _GlobalTagTable.Rows)
				{
					TagInfo TagInfo = _TagFile.NewTagInfoHelper();
					TagInfo.Name = rd.ItemArray[_TagNameIndex].ToString();
					// Names are rewritten into the form the tag file expects, so Arr[1].x becomes
					// Arr(1)$x.
					TagInfo.Name = TagInfo.Name.Replace('[', '(');
					TagInfo.Name = TagInfo.Name.Replace(']', ')');
					// CSV 變數名稱中. 符號需取代成 $ (#19691)
					TagInfo.Name = TagInfo.Name.Replace('.', '$');
					TagInfo.TypeName = rd.ItemArray[_DataTypeIndex].ToString();
					TagInfo.ScopeName = rd.ItemArray[_ScopeIndex].ToString();
					// CSV 中 Program scope 的\ 要替換成 $ 才能正確解析program scope
					TagInfo.ScopeName = TagInfo.ScopeName.Replace('\\', '$');

					// LS XGT 只有 Tags，並沒有 DataType
					if (TagInfo.TypeName != "DataType")
					{
						byte[] AddrInfo;
						// A tag of the Bit base type has its address parsed as a bit address.
						Boolean IsBitAddress = _TagFile.GetBaseTypeID(TagInfo.TypeName, _TagFile.DataTypes) == (uint)TagDataType.TypeID.Bit;
						string Address = rd.ItemArray[_AddressIndex].ToString();
						uint ret = _TagFile.TagStringToAddressInfo(_TagFile.Model, Address, out AddrInfo, IsBitAddress);

						// A row whose address fails to parse, or whose parsed device does not
						// match the tag, is logged as an error and adds no tag, address or scope.
						// Rows typed DataType are skipped above without any log entry.
						if (ret != 0 || !_TagFile.IsMatchDeviceName(TagInfo, AddrInfo))
						{
							_importLog.AddLogWithResource(ImportLog.DataKind.Tag, LogList.LogKind.ERROR, TagInfo.Name, "MSG_ERROR_INVALID_ADDRESS");
							_importLog[ImportLog.DataKind.Tag].ErrorCount++;
							continue;
						}

						// ArrayList.Add returns the new element's index, so Info1 links the tag to
						// its address bytes: the third accepted tag gets Info1 = 2, which points
						// to AddrInfoList[2].
						TagInfo.Info1 = (uint)AddrInfoList.Add(AddrInfo);
						TagInfo.Comment = rd.ItemArray[_CommentIndex].ToString();
						TagInfo.SetCommentFlag();
						LabelList.Add(TagInfo);

						// Keyed on the scope name, so each scope is listed once however many tags
						// use it. ScopeList follows Hashtable enumeration order, not file order.
						if (!ScopeTable.ContainsKey(TagInfo.ScopeName))
						{
							ScopeInfo ScopeInfo = new ScopeInfo(true);
							ScopeInfo.Info = 0;
							ScopeInfo.Name = TagInfo.ScopeName;
							ScopeTable.Add(ScopeInfo.Name, ScopeInfo);
						}

						_importLog.AddLogWithResource(ImportLog.DataKind.Tag, LogList.LogKind.NORMALITEM, TagInfo.Name, "XML_INFO_ANALYZE_SUCCESS");
						_importLog[ImportLog.DataKind.Tag].SuccessCount++;
					}
				}
			}
			catch (Exception e)
			{
				// Any exception stops the row loop and is stored as the log's fatal error. Tags
				// and scopes gathered before it are still returned.
				_importLog.FatalError = TagDef.GetErrorCodeFromErrorException(e);
			}			
			finally
			{
				_ProgressDlg.Close();
			}

			foreach (DictionaryEntry Entry in ScopeTable)
			{
				ScopeList.Add(Entry.Value);
			}
			
			return _importLog;
		}
		
		#region Private Method
		private int ImportCSVFile(string path, out DataTable table)
		{
			table = new DataTable();
			try
			{
				// Indexes 0 to 6 are the file header, index 7 holds the column titles, and data
				// starts at index 8. A file with fewer than eight lines throws when index 7 is
				// read, and the catch turns that into ERROR.
				string[] lines = File.ReadAllLines(path);
				if (lines.Length < 3)
					return RETURN_CODE.ERROR;

				// 前 7 行為檔頭，由 8 行開始為VARIABLE
				// 第8行是欄位
				string[] columns = (lines[7]).Split(',');
				// The title row must split into 3 to 64 fields. Quotes are removed from each
				// title, and a duplicate title throws and ends as ERROR.
				if (columns.Length < 3 || columns.Length > 64)
					return RETURN_CODE.ERROR;
				
				foreach (string Column in columns)
					table.Columns.Add(Column.Replace("\"",string.Empty));

				for (int i = 8; i < lines.Length; i++)
				{
					lines[i] = lines[i].Replace("\"", string.Empty); 
					// Array addresses hold commas that would break the comma split. So, after
					// quotes are stripped, [2,03,2620] becomes (2)(03)(2620) and [2,47] becomes
					// (2)(47).
					Regex r = new Regex(@"(\[([\d]*),([\d]*),([\d]*)\])|(\[([\d]*),([\d]*)\])");
					Match m = r.Match(lines[i]);
					//[ 2, 47 ] => (2)(47)
					//[ 2,03,2620 ] => (2)(03)(2620)
					//A101.15 => A101.15
					//A[5] => A[5]
					if (m.Success)
					{ //regular express pattern: [\d,\d,\d]
						lines[i] = Regex.Replace(lines[i], @"\[([\d]*),([\d]*),([\d]*)\]", "($1)($2)($3)");
						lines[i] = Regex.Replace(lines[i], @"\[([\d]*),([\d]*)\]", "($1)($2)");
					}

					//若CSVArray相對第一行欄位數太多或太少, 省略該CVS行.
					string[] CSVArray = (lines[i]).Split(',');
					// Rows with fewer than 3 fields, or with more fields than titles, are dropped
					// without any log entry. A shorter row leaves its trailing columns without
					// values.
					if (CSVArray.Length >= 3 && CSVArray.Length <= columns.Length)
						table.Rows.Add(CSVArray);
				}
			}
			catch
			{
				return RETURN_CODE.ERROR;
			}
			return RETURN_CODE.SUCCESS;
		}
		#endregion
	}

}

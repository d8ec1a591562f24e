/*
 * Holds shared constants for this driver's tag data and loads its localized strings from the
 * TagDataString resource in the executing assembly. It also checks whether a tag, data type or
 * scope name is acceptable.
 */
using System;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using System.Text.RegularExpressions;

namespace BradeVel.Drivers.LS_XGTE.TagData
{
	/// <summary>
	/// LS-XGT 標籤資料定義類別
	/// </summary>
	public class LS_XGTE_TAG_Def
	{
		#region 宣告常數 & Enum

		public static readonly string LS_XGTE_FILE_EXTENSION = ".csv";
		
		/// <summary>
		/// XGT 陣列最大值
		/// </summary>
		public const int MAX_ARRAY_DIM = 3;

		public enum TagNameTypes : int
		{
			NAME_TAG = 0,
			NAME_DATATYPE = 1,
			NAME_SCOPE = 2,
		}
		
		#endregion

		#region Public Method
		public static ResourceManager GetResourceMgr()
		{
			// A new ResourceManager is built on every GetString call. Its base name is this
			// class's namespace followed by .TagDataString.
			string strBaseName = string.Format("{0}.TagDataString", typeof(LS_XGTE_TAG_Def).Namespace); 
			return new ResourceManager(strBaseName, Assembly.GetExecutingAssembly());
		}

		public static string GetString(string name)
		{
			return GetResourceMgr().GetString(name);
		}

		/// <summary>
		/// IEC 命名焠定檢查
		/// </summary>
		/// <param name="strName">變數名稱</param>
		/// <param name="MaxNameLength">最大字元數</param>
		/// <param name="Type">變數型態</param>
		/// <param name="IsUseUnicodeString">是否使用 unicode 字串</param>
		/// <returns>true / false</returns>
		public static bool IsValidIECNames(string strName, int MaxNameLength, TagNameTypes Type, bool IsUseUnicodeString)
		{   
			// Null or over-long names always fail. An empty name fails too, except for a scope,
			// which is accepted at once.
			if (strName == null || (strName.Length <= 0 &&  Type != TagNameTypes.NAME_SCOPE) || strName.Length > MaxNameLength)
			{
				return false;
			}
			if (Type == TagNameTypes.NAME_SCOPE && strName.Length == 0)		//允許空白的Scope name
			{
				return true;
			}

			// The first character must be an ASCII letter or an underscore, so 1abc and $abc are
			// rejected.
			Regex reg = new Regex(@"^[a-zA-Z_]");	//開頭不能是數字
			Match m = reg.Match(strName);
			if (!m.Success)
			{
				return false;
			}
			
			if (!IsUseUnicodeString)
			{
				// Rejects every character above 0x7F when Unicode names are not allowed.
				reg = new Regex(@"[^\x00-\x7F]");	//不允許使用 unicode 字元集
				m = reg.Match(strName);
				if (m.Success)
				{
					return false;
				}
			}

			switch (Type)
			{
				case TagNameTypes.NAME_DATATYPE:
					if (LS_XGTE_TagFile.IsNonSupportedDataType(strName))	// XGT BIT 為PLC保留字
					{
						return false;
					}
					// Any run of characters other than letters, digits, underscore, whitespace and
					// [ ] , . ( ) - + is rejected, so ARRAY[0..9] OF INT passes but A@B fails.
					reg = new Regex(@"_?[^\d\w\s\[\]\,\.\(\)\-\+]+");	//除了[]、、()、+、-、_(最後一個_)，其他特殊文字都不允許							
					m = reg.Match(strName);
					if (m.Success)
					{
						return false;
					}				
					break;
				case TagNameTypes.NAME_TAG:
				case TagNameTypes.NAME_SCOPE:
					// Tag and scope names may hold only letters, digits, underscore, parentheses
					// and $, which are the forms the importer produces. So Arr(1)$x passes, while
					// Arr[1] and A.B fail.
					reg = new Regex(@"_?[^\d\w\(\)\$]+");	//除了()、_(最後一個_)，其他特殊文字都不允許
					m = reg.Match(strName);
					if (m.Success)				// 發現不允許的字元
					{
						return false;
					}
					break;
				default:
					break;
			}
			return true;
		}
		#endregion
	}
}

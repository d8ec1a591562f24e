// Stand-in for the host editor's driver SDK: tag records, data types, XML pieces, texts and
// the import log of the host's tag data.
using System;
using System.Collections;
using System.IO;
using System.Xml;

namespace BradeVel.BaseClasses.EditDriver.TagData
{
	public class BaseTagData
	{
		/// <summary>Writes data at pos, growing the buffer as needed; returns the bytes written.</summary>
		public static int SetBuffer(ref byte[] buffer, int pos, byte[] data)
		{
			if (buffer == null) buffer = new byte[0];
			if (buffer.Length < pos + data.Length) Array.Resize(ref buffer, pos + data.Length);
			data.CopyTo(buffer, pos);
			return data.Length;
		}
	}

	public class BaseNameTagData : BaseTagData
	{
		public string Name = "";
	}

	public class TagDataType : BaseNameTagData
	{
		public enum TypeID : uint
		{
			Error = 0, Bit = 1, Byte, Word, Int, UInt, DWord, DInt, UDInt, Real, LWord, LInt, ULInt, LReal, String, Struct, Block, UserBase,
			// the older SDK's names
			eBit = Bit, eBlock = Block, eUserBase = UserBase
		}

		public enum TypeGroup
		{
			Bit, Byte, Word, DWord, LWord, Block,
			// the older SDK's names
			DoubleWord = DWord, LongWord = LWord, eWord = Word, eBlock = Block
		}

		private static readonly string[] BaseNames = { "BOOL", "BYTE", "WORD", "INT", "UINT", "DWORD", "DINT", "UDINT", "REAL", "LWORD", "LINT", "ULINT", "LREAL", "STRING" };

		public uint Type;
		public uint DataSize;
		public ArrayList MemberList = new ArrayList();

		internal static string[] BaseDataTypeNames { get { return BaseNames; } }

		public static TypeID GetBaseDataTypeID(string name, bool ignoreCase)
		{
			for (int i = 0; i < BaseNames.Length; i++)
				if (string.Compare(BaseNames[i], name, ignoreCase) == 0) return (TypeID)(i + 1);
			return TypeID.Error;
		}

		public static TypeGroup GetDataTypeGroup(TypeID type)
		{
			switch (type)
			{
				case TypeID.Bit: return TypeGroup.Bit;
				case TypeID.Byte: return TypeGroup.Byte;
				case TypeID.Word: case TypeID.Int: case TypeID.UInt: return TypeGroup.Word;
				case TypeID.DWord: case TypeID.DInt: case TypeID.UDInt: case TypeID.Real: return TypeGroup.DWord;
				case TypeID.LWord: case TypeID.LInt: case TypeID.ULInt: case TypeID.LReal: return TypeGroup.LWord;
			}
			return TypeGroup.Block;
		}
	}

	public class TagInfo
	{
		public string Name = "";
		public string TypeName = "";
		public string ScopeName = "";
		public string Comment = "";
		public uint Type;
		public uint Info1;
		private readonly bool _UseUnicode;
		private bool _HasComment;
		private bool _Using;

		public TagInfo(bool UseUnicode)
		{
			_UseUnicode = UseUnicode;
		}

		public bool IsUseUnicodeString { get { return _UseUnicode; } }
		public void SetCommentFlag() { _HasComment = !string.IsNullOrEmpty(Comment); }
		public bool GetUsingFlag() { return _Using; }
		public void SetUsingFlag(bool value) { _Using = value; }

		protected virtual TagInfo NewTagInfoHelper() { return new TagInfo(_UseUnicode); }

		public TagInfo Clone()
		{
			TagInfo copy = NewTagInfoHelper();
			copy.Name = Name; copy.TypeName = TypeName; copy.ScopeName = ScopeName; copy.Comment = Comment;
			copy.Type = Type; copy.Info1 = Info1; copy._HasComment = _HasComment; copy._Using = _Using;
			return copy;
		}

		public virtual bool IsValidName(string strName, int MaxNameLength)
		{
			return !string.IsNullOrEmpty(strName) && strName.Length <= MaxNameLength;
		}

		public virtual bool ImportHelper(Hashtable Attributes, ElementList Elements, out object addressInfo)
		{
			addressInfo = null;
			if (Attributes["Name"] == null || Attributes["Type"] == null) return false;
			Name = (string)Attributes["Name"];
			TypeName = (string)Attributes["Type"];
			ScopeName = (string)Attributes["Scope"] ?? "";
			Comment = XmlTagDataReader.GetValueFromElementData(Elements["COMMENT"]) ?? "";
			SetCommentFlag();
			return true;
		}

		protected virtual void ExportAddressInfo(XmlTagDataWriter xmlWriter, object addressInfo) { }

		/// <summary>Writes this tag as one Tag element.</summary>
		public void Export(XmlTagDataWriter xmlWriter, object addressInfo)
		{
			XmlWriter w = xmlWriter.Writer;
			w.WriteStartElement("Tag");
			w.WriteAttributeString("Name", Name);
			w.WriteAttributeString("Type", TypeName);
			w.WriteAttributeString("Scope", ScopeName);
			if (_HasComment) xmlWriter.WriteElementString("Comment", Comment);
			if (addressInfo != null) ExportAddressInfo(xmlWriter, addressInfo);
			w.WriteEndElement();
		}

		internal void Write(BinaryWriter w)
		{
			w.Write(Name); w.Write(TypeName); w.Write(ScopeName); w.Write(Comment); w.Write(Type); w.Write(Info1); w.Write(_HasComment);
		}

		internal void Read(BinaryReader r)
		{
			Name = r.ReadString(); TypeName = r.ReadString(); ScopeName = r.ReadString(); Comment = r.ReadString();
			Type = r.ReadUInt32(); Info1 = r.ReadUInt32(); _HasComment = r.ReadBoolean();
		}
	}

	public class ScopeInfo
	{
		public uint Info;
		public string Name = "";

		public ScopeInfo(bool UseUnicode) { }

		public string HashKey { get { return Name.ToUpper(); } }
	}

	/// <summary>The child elements of one XML element: upper-case name to value.</summary>
	public class ElementList : Hashtable
	{
	}

	public class XmlTagDataReader
	{
		public static string GetValueFromElementData(object data)
		{
			return data == null ? null : data.ToString();
		}
	}

	public class XmlTagDataWriter
	{
		internal readonly XmlWriter Writer;

		internal XmlTagDataWriter(XmlWriter writer) { Writer = writer; }

		public void WriteElementString(string name, string value)
		{
			Writer.WriteElementString(name, value);
		}
	}

	/// <summary>The host's own texts.</summary>
	public class TagDef
	{
		private static readonly Hashtable Texts = new Hashtable
		{
			{ "TAGDATA_NAME_CANDIDATE", "TagFile{0}" },
			{ "MSG_ERROR_INVALID_ADDRESS", "The address is not valid." },
			{ "XML_INFO_ANALYZE_SUCCESS", "Analyzed." },
			{ "MSG_TAGDATA_NAME_INVALID", "The tag file name is not valid." },
			{ "MSG_TAGDATA_MODEL_EXISTS", "A tag file of this model already exists." },
			{ "MSG_TAG_NAME_INVALID", "The tag name is not valid or is already used in the scope." },
			{ "MSG_TAG_SCOPE_INVALID", "The scope is not valid." },
		};

		public static string GetString(string name) { return (string)Texts[name]; }

		public static uint GetErrorCodeFromErrorException(Exception e)
		{
			return e.HResult != 0 ? (uint)e.HResult : 1;
		}
	}

	public class Counter
	{
		public int Count;
	}

	public interface ICounterOwner
	{
		Counter Counter { get; }
	}

	public class LogList
	{
		public enum LogKind { NORMALITEM, ERROR }

		public int ErrorCount;
		public int SuccessCount;
		public readonly ArrayList Entries = new ArrayList();
	}

	public class ImportLog
	{
		public enum WorkKind { ANALYZE }
		public enum DataKind { Tag }

		public uint FatalError;
		private readonly Hashtable _Lists = new Hashtable();

		public ImportLog(WorkKind kind, string path) { }

		public LogList this[DataKind kind]
		{
			get
			{
				if (_Lists[kind] == null) _Lists[kind] = new LogList();
				return (LogList)_Lists[kind];
			}
		}

		public void AddLogWithResource(DataKind kind, LogList.LogKind logKind, string name, string resourceName)
		{
			this[kind].Entries.Add(string.Format("{0}: {1}: {2}", logKind, name, TagDef.GetString(resourceName)));
		}
	}
}

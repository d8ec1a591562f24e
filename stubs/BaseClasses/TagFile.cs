// Stand-in for the host editor's driver SDK: a tag file and the tag data of one node, with the
// host actions (add, delete, import, XML exchange, copy and paste, save and load) that run the
// driver's overrides.
using System;
using System.Collections;
using System.IO;
using System.Xml;

namespace BradeVel.BaseClasses.EditDriver.TagData
{
	public class TagFile
	{
		public enum ErrorCheckTypeID : uint { NO_ERROR = 0 }

		public string Name = "";
		public ushort Model;
		public IDriverAPIs DriverAPIs;
		public bool Modified;
		public ArrayList AddressInfo = new ArrayList();
		public ArrayList DataTypes = new ArrayList();
		public ArrayList Scopes = new ArrayList();
		public ArrayList Tag8BitType = new ArrayList();
		public ArrayList Tag16BitType = new ArrayList();
		public ArrayList Tag32BitType = new ArrayList();
		public ArrayList Tag64BitType = new ArrayList();
		public ArrayList TagUdefType = new ArrayList();
		protected bool _UseUnicode;

		public TagFile(bool UseUnicode)
		{
			_UseUnicode = UseUnicode;
			Scopes.Add(new ScopeInfo(UseUnicode));
		}

		public bool IsUseUnicodeString { get { return _UseUnicode; } }

		/// <summary>Every tag of the file, in the order of the size lists.</summary>
		public ArrayList AllTags
		{
			get
			{
				ArrayList all = new ArrayList();
				foreach (ArrayList list in new ArrayList[] { Tag8BitType, Tag16BitType, Tag32BitType, Tag64BitType, TagUdefType }) all.AddRange(list);
				return all;
			}
		}

		#region helpers
		public TagDataType NewTagDataTypeHelper() { return new TagDataType(); }

		public bool AddTagDataType(TagDataType dataType, ArrayList addrInfo, bool overWrite)
		{
			TagDataType old = FindDataType(dataType.Name);
			if (old != null && !overWrite) return false;
			DataTypes.Remove(old);
			DataTypes.Add(dataType);
			return true;
		}

		public ArrayList GetAddressInfoList(TagDataType dataType)
		{
			ArrayList list = new ArrayList();
			foreach (TagInfo member in dataType.MemberList) list.Add(GetAddressInfo(member));
			return list;
		}

		private TagDataType FindDataType(string name)
		{
			foreach (TagDataType dataType in DataTypes)
				if (string.Compare(dataType.Name, name, true) == 0) return dataType;
			return null;
		}

		public bool IsBaseDataType(string name) { return TagDataType.GetBaseDataTypeID(name, true) != TagDataType.TypeID.Error; }
		public bool IsBaseDataType(uint type) { return type >= (uint)TagDataType.TypeID.Bit && type <= (uint)TagDataType.TypeID.String; }

		public int GetScopeIndex(string name)
		{
			for (int i = 0; i < Scopes.Count; i++)
				if (((ScopeInfo)Scopes[i]).HashKey == name.ToUpper()) return i;
			return -1;
		}

		public TagInfo GetTagInfo(ushort scopeIndex, string name)
		{
			if (scopeIndex >= Scopes.Count) return null;
			string scope = ((ScopeInfo)Scopes[scopeIndex]).HashKey;
			foreach (TagInfo tag in AllTags)
				if (tag.ScopeName.ToUpper() == scope && tag.Name == name) return tag;
			return null;
		}

		public bool ContainsScopeInfo(string hashKey) { return GetScopeIndex(hashKey) >= 0; }

		private ArrayList ListOf(uint type)
		{
			switch (TagDataType.GetDataTypeGroup((TagDataType.TypeID)type))
			{
				case TagDataType.TypeGroup.Bit: case TagDataType.TypeGroup.Byte: return Tag8BitType;
				case TagDataType.TypeGroup.Word: return Tag16BitType;
				case TagDataType.TypeGroup.DWord: return Tag32BitType;
				case TagDataType.TypeGroup.LWord: return Tag64BitType;
			}
			return TagUdefType;
		}

		private uint TypeOf(string typeName)
		{
			TagDataType.TypeID type = TagDataType.GetBaseDataTypeID(typeName, true);
			if (type != TagDataType.TypeID.Error) return (uint)type;
			TagDataType dataType = FindDataType(typeName);
			return dataType != null ? dataType.Type : (uint)TagDataType.TypeID.UserBase;
		}
		#endregion

		#region virtuals the driver overrides
		public virtual bool IsSuportScopeInfo { get { return false; } }
		public virtual TagInfo NewTagInfoHelper() { return new TagInfo(_UseUnicode); }

		public virtual uint IsValidTagInfo(TagInfo info, bool OverWrite)
		{
			if (!info.IsValidName(info.Name, 255)) return (uint)EditDriverCtrl.TagErrorID.TAG_ERROR_NAME;
			int scope = GetScopeIndex(info.ScopeName);
			if (!OverWrite && scope >= 0 && GetTagInfo((ushort)scope, info.Name) != null) return (uint)EditDriverCtrl.TagErrorID.TAG_ERROR_NAME;
			return (uint)EditDriverCtrl.TagErrorID.TAG_ERROR_NO;
		}

		public virtual bool IsValidName(string TagFileName) { return !string.IsNullOrEmpty(TagFileName); }
		public virtual uint IsValidAddressInfo(TagInfo info, object addrInfo, bool OverWrite) { return 0; }
		public virtual int LoadAddressInfo(byte InfoSize, ref byte[] Buffer, int StartPos, uint Size) { return 0; }
		public virtual int SaveAddressInfo(object Info, ref byte[] Buffer, int StartPos) { return 0; }
		protected virtual uint AddAddressInfoHelper(TagInfo Info, object AddressInfo) { return 0; }
		protected virtual void RemoveAddressInfo(TagInfo Info) { }
		public virtual byte GetAddressInfoSize() { return 0; }
		public virtual object GetAddressInfo(TagInfo tag) { return null; }
		protected virtual object GetAddressInfo(TagInfo tag, ArrayList AddrInfoList) { return null; }
		protected virtual void AnalyzeAddressInfoToList(TagInfo tagInfo, object addressInfo, ArrayList AddrInfoList) { }
		public virtual uint GetAddressInfoListForCopy(Hashtable tagList, ArrayList dataTypeList, ArrayList addrInfoList) { return 0; }
		public virtual byte[] GetAddressInfoBufferForCopy(ArrayList addrInfoList) { return null; }
		public virtual int GetAddressInfoListForPaste(ref byte[] Buffer, int Pos, ArrayList addrInfoList, byte addrInfoSize, ushort Count) { return 0; }
		protected virtual ArrayList GetImportAddressList(ArrayList DataTypeList, ArrayList TagList, ArrayList ScopeList, ArrayList AddrInfoList) { return AddrInfoList; }
		protected virtual object GetExportAddressInfo(TagInfo tagInfo) { return GetAddressInfo(tagInfo); }
		public virtual uint IsValidScopeInfo(ScopeInfo info, bool OverWrite) { return 0; }
		protected virtual uint ValidAddressInfo(TagDataType data, ArrayList addrInfoList) { return 0; }
		protected virtual bool ValidAddressInfo(TagInfo taginfo, object addressInfo) { return true; }

		/// <summary>The tags to import: those whose Info1 points into addrInfoList.</summary>
		protected virtual bool CreateTagInfoImportList(ArrayList tagList, ArrayList addrInfoList, out ArrayList tagImpList, ref ArrayList addrInfoImpList)
		{
			tagImpList = new ArrayList();
			foreach (TagInfo tag in tagList)
				if (tag.Info1 < addrInfoList.Count) tagImpList.Add(tag);
			return true;
		}
		#endregion

		#region host actions
		public uint AddTagInfo(TagInfo info, object addressInfo)
		{
			uint ret = IsValidTagInfo(info, false);
			if (ret != 0) return ret;
			if (GetScopeIndex(info.ScopeName) < 0) return (uint)EditDriverCtrl.TagErrorID.TAG_ERROR_SPACE;
			if (IsValidAddressInfo(info, addressInfo, false) != 0) return (uint)EditDriverCtrl.TagErrorID.TAG_ERROR_ADDRESS;
			info.Type = TypeOf(info.TypeName);
			ret = AddAddressInfoHelper(info, addressInfo);
			if (ret != 0) return ret;
			ListOf(info.Type).Add(info);
			Modified = true;
			return 0;
		}

		public bool DeleteTagInfo(TagInfo info)
		{
			ArrayList list = ListOf(info.Type);
			if (!list.Contains(info)) return false;
			list.Remove(info);
			RemoveAddressInfo(info);
			Modified = true;
			return true;
		}

		/// <summary>Adds the new scopes and the tags; returns how many tags came in.</summary>
		public int ImportTagData(ArrayList DataTypes, ArrayList Tags, ArrayList Scopes, ArrayList AddrInfos)
		{
			foreach (ScopeInfo scope in Scopes)
				if (!ContainsScopeInfo(scope.HashKey) && IsValidScopeInfo(scope, false) == 0) this.Scopes.Add(scope);
			ArrayList tagImpList, addrInfoImpList = null;
			if (!CreateTagInfoImportList(Tags, AddrInfos, out tagImpList, ref addrInfoImpList)) return 0;
			int count = 0;
			foreach (TagInfo tag in tagImpList)
				if (AddTagInfo(tag, GetAddressInfo(tag, addrInfoImpList ?? AddrInfos)) == 0) count++;
			return count;
		}

		private static ArrayList ScopesOf(ArrayList tags)
		{
			ArrayList scopes = new ArrayList();
			foreach (TagInfo tag in tags) scopes.Add(new ScopeInfo(true) { Name = tag.ScopeName });
			return scopes;
		}

		public void ExportXml(string path)
		{
			using (XmlWriter w = XmlWriter.Create(path, new XmlWriterSettings { Indent = true }))
			{
				w.WriteStartElement("TagData");
				foreach (TagInfo tag in AllTags) tag.Export(new XmlTagDataWriter(w), GetExportAddressInfo(tag));
				w.WriteEndElement();
			}
		}

		public int ImportXml(string path)
		{
			XmlDocument doc = new XmlDocument();
			doc.Load(path);
			ArrayList tags = new ArrayList(), addrInfos = new ArrayList();
			foreach (XmlElement e in doc.GetElementsByTagName("Tag"))
			{
				Hashtable attributes = new Hashtable();
				foreach (XmlAttribute a in e.Attributes) attributes[a.Name] = a.Value;
				ElementList elements = new ElementList();
				foreach (XmlNode n in e.ChildNodes) if (n is XmlElement) elements[n.Name.ToUpper()] = n.InnerText;
				TagInfo tag = NewTagInfoHelper();
				object addressInfo;
				if (!tag.ImportHelper(attributes, elements, out addressInfo)) continue;
				AnalyzeAddressInfoToList(tag, addressInfo, addrInfos);
				if (ValidAddressInfo(tag, GetAddressInfo(tag, addrInfos))) tags.Add(tag);
			}
			ArrayList dataTypes = new ArrayList(), scopes = ScopesOf(tags);
			return ImportTagData(dataTypes, tags, scopes, GetImportAddressList(dataTypes, tags, scopes, addrInfos));
		}

		public byte[] CopyTags(ArrayList tags)
		{
			Hashtable copies = new Hashtable();
			for (int i = 0; i < tags.Count; i++) copies[i] = ((TagInfo)tags[i]).Clone();
			ArrayList addrInfos = new ArrayList();
			GetAddressInfoListForCopy(copies, new ArrayList(), addrInfos);
			byte[] addrBuffer = GetAddressInfoBufferForCopy(addrInfos) ?? new byte[0];
			MemoryStream stream = new MemoryStream();
			BinaryWriter w = new BinaryWriter(stream);
			w.Write(copies.Count);
			for (int i = 0; i < copies.Count; i++) ((TagInfo)copies[i]).Write(w);
			w.Write((ushort)addrInfos.Count);
			w.Write(GetAddressInfoSize());
			w.Write(addrBuffer);
			return stream.ToArray();
		}

		public int PasteTags(byte[] buffer)
		{
			BinaryReader r = new BinaryReader(new MemoryStream(buffer));
			ArrayList tags = new ArrayList();
			for (int n = r.ReadInt32(); n > 0; n--)
			{
				TagInfo tag = NewTagInfoHelper();
				tag.Read(r);
				tags.Add(tag);
			}
			ushort count = r.ReadUInt16();
			byte size = r.ReadByte();
			ArrayList addrInfos = new ArrayList();
			GetAddressInfoListForPaste(ref buffer, (int)r.BaseStream.Position, addrInfos, size, count);
			return ImportTagData(new ArrayList(), tags, ScopesOf(tags), addrInfos);
		}

		internal void Write(BinaryWriter w)
		{
			w.Write(Name);
			w.Write(Model);
			w.Write(Scopes.Count - 1);
			for (int i = 1; i < Scopes.Count; i++) { w.Write(((ScopeInfo)Scopes[i]).Name); w.Write(((ScopeInfo)Scopes[i]).Info); }
			ArrayList tags = AllTags;
			w.Write(tags.Count);
			foreach (TagInfo tag in tags) tag.Write(w);
			w.Write(AddressInfo.Count);
			foreach (object info in AddressInfo)
			{
				byte[] buffer = null;
				int size = SaveAddressInfo(info, ref buffer, 0);
				w.Write(size);
				w.Write(buffer, 0, size);
			}
		}

		internal void Read(BinaryReader r)
		{
			Name = r.ReadString();
			Model = r.ReadUInt16();
			for (int n = r.ReadInt32(); n > 0; n--) Scopes.Add(new ScopeInfo(_UseUnicode) { Name = r.ReadString(), Info = r.ReadUInt32() });
			for (int n = r.ReadInt32(); n > 0; n--)
			{
				TagInfo tag = NewTagInfoHelper();
				tag.Read(r);
				ListOf(tag.Type).Add(tag);
			}
			for (int n = r.ReadInt32(); n > 0; n--)
			{
				int size = r.ReadInt32();
				byte[] buffer = r.ReadBytes(size);
				LoadAddressInfo((byte)size, ref buffer, 0, (uint)size);
			}
		}
		#endregion
	}

	/// <summary>The tag files of one node: Model to TagFile.</summary>
	public class DriverTagData
	{
		protected bool _UseUnicode;
		public Hashtable TagFiles = new Hashtable();
		private readonly uint _MyPlcCode;
		private readonly DriverProperty _DriverProperty;

		public DriverTagData(uint MyPlcCode, bool UseUnicode, DriverProperty dp)
		{
			_MyPlcCode = MyPlcCode;
			_UseUnicode = UseUnicode;
			_DriverProperty = dp;
		}

		public virtual TagFile NewTagFileHelper() { return new TagFile(_UseUnicode); }

		internal TagFile MakeTagFile()
		{
			TagFile file = NewTagFileHelper();
			file.DriverAPIs = _DriverProperty.DriverAPIs(_MyPlcCode);
			return file;
		}

		private string FilePath { get { return Path.Combine(ProjectDriverAPIs.Folder, _MyPlcCode + ".tags"); } }

		public void Save()
		{
			using (BinaryWriter w = new BinaryWriter(File.Create(FilePath)))
			{
				w.Write(TagFiles.Count);
				foreach (TagFile file in TagFiles.Values) { file.Write(w); file.Modified = false; }
			}
		}

		public void Load()
		{
			TagFiles.Clear();
			if (!File.Exists(FilePath)) return;
			using (BinaryReader r = new BinaryReader(File.OpenRead(FilePath)))
				for (int n = r.ReadInt32(); n > 0; n--)
				{
					TagFile file = MakeTagFile();
					file.Read(r);
					TagFiles[file.Model] = file;
				}
		}
	}
}

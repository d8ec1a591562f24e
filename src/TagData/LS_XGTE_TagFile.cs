/*
 * Stores and converts LS_XGTE tag addresses. Each tag's address is a fixed-size binary device item
 * (GetAddressInfoSize, 8 bytes) held in the AddressInfo list, and TagInfo.Info1 holds that item's
 * index. Load, save, copy and paste move these records between byte buffers and lists, rewriting
 * Info1 to each record's new position, and deletion shifts the Info1 of the remaining tags down.
 * Import and export work on address text instead: strings are parsed into device items and device
 * items are formatted back into strings through the driver APIs. File, tag and scope names are
 * checked against IEC name rules.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using BradeVel.BaseClasses.EditDriver;
using BradeVel.BaseClasses.EditDriver.TagData;

namespace BradeVel.Drivers.LS_XGTE.TagData
{
    public class LS_XGTE_TagFile : TagFile
    {
        #region LS_XGTE personly data

        /// <summary>
        /// SetDefaultPreDefinedDataTypes registers each of these names as a data type when the file
        /// is constructed.
        /// </summary>
        public static string[] PreDefinedStructureNames = { "STRING" };

        /// <summary>
        /// Parallel to PreDefinedStructureNames: entry i holds the members of structure i, here a
        /// single length in bytes.
        /// </summary>
        public string[][] PreDefinedStructureMembers = { new string[] { "32" } };
        /// <summary>
        /// IsNonSupportedDataType matches names against this list exactly and case-sensitively.
        /// </summary>
        public static string[] NonSupportedDataTypes = {  "POINTER", "WSTRING" };

        /// <summary>
        /// Filled lazily by GetDriverAPIs from the base DriverAPIs property on first use.
        /// </summary>
        private IDriverAPIs _DrvAPIs;
        private ISeriesInformation m_iLS_XGTESeries;
        #endregion

        /// <summary>
        /// iLS_XGTESeries must not be null, because its model is read here before the predefined
        /// types are registered.
        /// </summary>
        public LS_XGTE_TagFile(bool UseUnicode, ISeriesInformation iLS_XGTESeries)
            : base(UseUnicode)
        {
            m_iLS_XGTESeries = iLS_XGTESeries;
            Model = iLS_XGTESeries.GetModel();

            SetDefaultPreDefinedDataTypes();
        }

        #region LS_XGTE personly methods
        /// <summary>
        /// For a name beginning with "STRING", DataSize is the byte length from the parallel
        /// members entry times 8. "32" gives 256. Other names keep the defaults from
        /// NewTagDataTypeHelper. A non-numeric length makes uint.Parse throw.
        /// </summary>
        public void SetDefaultPreDefinedDataTypes()
        {
            for (int i = 0; i < PreDefinedStructureNames.Length; i++)
            {
                TagDataType TagDataType = NewTagDataTypeHelper();
                TagDataType.Name = PreDefinedStructureNames[i];
                if ((PreDefinedStructureNames[i].Length >= 6) && (PreDefinedStructureNames[i].Substring(0, 6).Equals("STRING")))
                {
                    TagDataType.Type = (uint)TagDataType.TypeID.String;
                    TagDataType.DataSize = (uint.Parse(PreDefinedStructureMembers[i][0]) * 8);
                }
                AddTagDataType(TagDataType, GetAddressInfoList(TagDataType), false);
            }
        }
        #endregion

        #region LS_XGTE override methods

        public static bool IsNonSupportedDataType(string DataTypeName)
        {
            foreach (string name in NonSupportedDataTypes) if (DataTypeName == name) return true;
            return false;
        }

        public override bool IsSuportScopeInfo { get { return true; } }
        public override TagInfo NewTagInfoHelper()
        {
            return new LS_XGTE_TagInfo(_UseUnicode);
        }
        public override uint IsValidTagInfo(TagInfo info, bool OverWrite)
        {
            uint ret = base.IsValidTagInfo(info, OverWrite);
            if (ret != (uint)EditDriverCtrl.TagErrorID.TAG_ERROR_NO) return ret;

            return (uint)EditDriverCtrl.TagErrorID.TAG_ERROR_NO;
        }

        /// <summary>
        /// Rejects names that fail the base check, that contain any listed character, that start or
        /// end with a space, or that start or end with "?@". For example, "Line1.tags" fails on the
        /// '.'.
        /// </summary>
        public override bool IsValidName(string TagFileName)
        {
            if (base.IsValidName(TagFileName) == false) return false;
            char[] invalidChars = { '"', '&', '\\', '|', ':', '*', '<', '>', '.', '/', '?' };
            if (TagFileName.IndexOfAny(invalidChars) != -1) return false;
            if (TagFileName.StartsWith(" ") || TagFileName.EndsWith(" ") ||
                TagFileName.StartsWith("?@") || TagFileName.EndsWith("?@")) return false;

            return true;
        }
        /// <summary>
        /// Validity here only means the bytes can be formatted, first as a bit address and then as
        /// a non-bit one. It returns 0 if either works and uint.MaxValue otherwise. A non-byte[]
        /// addrInfo becomes null before the conversion.
        /// </summary>
        public override uint IsValidAddressInfo(TagInfo info, object addrInfo, bool OverWrite)
        {
            string sDeviceTag;
            byte[] DeviceItem = addrInfo as byte[];
            if ((TAGAddressInfoToString(Model, DeviceItem, out sDeviceTag, true) == 0) || (
                 TAGAddressInfoToString(Model, DeviceItem, out sDeviceTag, false) == 0))
                return (0);
            else return uint.MaxValue;
        }
        /// <summary>
        /// A record always gets GetAddressInfoSize bytes, and InfoSize bytes are copied into it, so
        /// a shorter stored record is zero-padded. Returning InfoSize tells the caller how far to
        /// advance in Buffer.
        /// </summary>
        public override int LoadAddressInfo(byte InfoSize, ref byte[] Buffer, int StartPos, uint Size)
        {
            byte[] AddrInfo = new byte[GetAddressInfoSize()];
            Array.Copy(Buffer, StartPos, AddrInfo, 0, InfoSize);
            AddressInfo.Add(AddrInfo);
            return (InfoSize);
        }

        public override int SaveAddressInfo(object Info, ref byte[] Buffer, int StartPos)
        {
            byte[] AddrInfo = (byte[])Info;
            return BaseTagData.SetBuffer(ref Buffer, StartPos, AddrInfo);
        }

        /// <summary>
        /// The parameter shadows the list field, hence this.AddressInfo. The new element's index
        /// becomes the tag's Info1.
        /// </summary>
        protected override uint AddAddressInfoHelper(TagInfo Info, object AddressInfo)
        {
            Info.Info1 = (uint)this.AddressInfo.Add(AddressInfo);
            return (uint)EditDriverCtrl.TagErrorID.TAG_ERROR_NO;
        }

        /// <summary>
        /// Wraps the tag in a list so the shared path also re-indexes every other tag after the
        /// removal.
        /// </summary>
        protected override void RemoveAddressInfo(TagInfo Info)
        {
            ArrayList delTagInfo = new ArrayList();
            delTagInfo.Add(Info);
            RemoveAddressInfo(delTagInfo);
        }

        public override byte GetAddressInfoSize()
        {
            return 8;
        }

        /// <summary>
        /// The bounds check also covers Info1 == uint.MaxValue, the marker import sets for
        /// unparsable addresses, so such tags yield null.
        /// </summary>
        public override object GetAddressInfo(TagInfo tag)
        {
            if ((AddressInfo == null) || (AddressInfo.Count == 0) || (AddressInfo.Count <= tag.Info1)) return null;

            return AddressInfo[(int)tag.Info1];
        }
        protected override object GetAddressInfo(TagInfo tag, ArrayList AddrInfoList)
        {
            if ((AddrInfoList == null) || (AddrInfoList.Count == 0) || (AddrInfoList.Count <= tag.Info1)) return null;

            return AddrInfoList[(int)tag.Info1];
        }
        /// <summary>
        /// Unlike AddAddressInfoHelper, this indexes the tag into the caller's list, not the file's
        /// own.
        /// </summary>
        protected override void AnalyzeAddressInfoToList(TagInfo tagInfo, object addressInfo, ArrayList AddrInfoList)
        {
            tagInfo.Info1 = (uint)AddrInfoList.Add(addressInfo);
        }

        /// <summary>
        /// Copies each tag's record, and each struct member's record, from AddressInfo into
        /// addrInfoList, overwriting Info1 with the new index. Afterwards the passed tags index
        /// addrInfoList. Indices follow Hashtable enumeration order. The result is the byte size of
        /// the whole list: 3 tags plus a struct of 2 members into an empty list give 5 × 8 = 40.
        /// </summary>
        public override uint GetAddressInfoListForCopy(Hashtable tagList, ArrayList dataTypeList, ArrayList addrInfoList)
        {
            IDictionaryEnumerator di = tagList.GetEnumerator();
            while (di.MoveNext())
            {
                TagInfo tagInfo = (TagInfo)di.Value;
                byte[] addrInfo = (byte[])AddressInfo[(int)tagInfo.Info1];
                tagInfo.Info1 = (uint)addrInfoList.Add(addrInfo);
            }

            foreach (TagDataType dataType in dataTypeList)
            {
                if (dataType.Type == (uint)TagDataType.TypeID.Struct)
                {
                    foreach (TagInfo tagInfo in dataType.MemberList)
                    {
                        byte[] addrInfo = (byte[])AddressInfo[(int)tagInfo.Info1];
                        tagInfo.Info1 = (uint)addrInfoList.Add(addrInfo);
                    }
                }
            }
            return (uint)(addrInfoList.Count * this.GetAddressInfoSize());
        }

        /// <summary>
        /// Lays the records end to end, one GetAddressInfoSize step each, in list order, so a
        /// record's position matches its Info1 from GetAddressInfoListForCopy. Returns null for an
        /// empty list.
        /// </summary>
        public override byte[] GetAddressInfoBufferForCopy(ArrayList addrInfoList)
        {
            if (addrInfoList.Count == 0) return null;

            byte[] CopyBuffer = new byte[addrInfoList.Count * this.GetAddressInfoSize()];
            int StartPos = 0;
            for (int i = 0; i < addrInfoList.Count; i++)
            {
                byte[] AddrInfo = (byte[])addrInfoList[i];
                AddrInfo.CopyTo(CopyBuffer, StartPos);
                StartPos += GetAddressInfoSize();
            }
            return (CopyBuffer);
        }

        /// <summary>
        /// After the base builds the import list, each imported tag's record is re-added to
        /// addrInfoImpList (created if null), and Info1 is repointed to its index there.
        /// </summary>
        protected override bool CreateTagInfoImportList(ArrayList tagList, ArrayList addrInfoList, out ArrayList tagImpList, ref ArrayList addrInfoImpList)
        {
            bool ret = base.CreateTagInfoImportList(tagList, addrInfoList, out tagImpList, ref addrInfoImpList);
            if (ret == true)
            {
                if (addrInfoImpList == null) addrInfoImpList = new ArrayList();
                for (int i = 0; i < tagImpList.Count; i++)
                {
                    TagInfo tagInfo = (TagInfo)tagImpList[i];
                    byte[] addrInfo = (byte[])addrInfoList[(int)tagInfo.Info1];
                    tagInfo.Info1 = (uint)addrInfoImpList.Add(addrInfo);
                }
            }
            return ret;
        }

        /// <summary>
        /// Reads Count records of addrInfoSize bytes, starting at Pos, in the layout
        /// GetAddressInfoBufferForCopy writes. Returns the bytes consumed, for example 5 × 8 = 40.
        /// </summary>
        public override int GetAddressInfoListForPaste(ref byte[] Buffer, int Pos, ArrayList addrInfoList, byte addrInfoSize, ushort Count)
        {
            int bufPos = Pos;
            for (int i = 0; i < Count; i++)
            {
                byte[] AddrInfo = new byte[addrInfoSize];
                Array.Copy(Buffer, bufPos, AddrInfo, 0, AddrInfo.Length);
                addrInfoList.Add(AddrInfo);
                bufPos += addrInfoSize;
            }
            return addrInfoSize * Count;
        }

        /// <summary>
        /// AddrInfoList holds address strings here, not bytes. Each tag's string is parsed into a
        /// device item and gets a fresh index. Tags without a parsable address get Info1 =
        /// uint.MaxValue, so later lookups return null. Struct members are handled after the
        /// top-level tags and continue the same index sequence.
        /// </summary>
        protected override ArrayList GetImportAddressList(ArrayList DataTypeList, ArrayList TagList, ArrayList ScopeList,
            ArrayList AddrInfoList)
        {
            ArrayList ImportAddressList = new ArrayList();
            foreach (TagInfo TagInfo in TagList)
            {
                byte[] DeviceItem = GetDeviceItem(TagInfo, DataTypeList, AddrInfoList);
                if (DeviceItem == null)
                {
                    TagInfo.Info1 = uint.MaxValue;
                    continue;
                }

                TagInfo.Info1 = (uint)(ImportAddressList.Add(DeviceItem));
            }

            foreach (TagDataType dataType in DataTypeList)
            {
                if (dataType.Type == (uint)TagDataType.TypeID.Struct)
                {
                    foreach (TagInfo tagInfo in dataType.MemberList)
                    {
                        byte[] DeviceItem = GetDeviceItem(tagInfo, DataTypeList, AddrInfoList);
                        if (DeviceItem == null)
                        {
                            tagInfo.Info1 = uint.MaxValue;
                            continue;
                        }

                        tagInfo.Info1 = (uint)(ImportAddressList.Add(DeviceItem));
                    }
                }
            }
            return ImportAddressList;
        }

        /// <summary>
        /// Bit notation is chosen from tagInfo.Type here, while GetDeviceItem and the address
        /// control derive it from the type name. Returns null when there is no record or the
        /// formatting fails.
        /// </summary>
        protected override object GetExportAddressInfo(TagInfo tagInfo)
        {
            byte[] DeviceItem = GetAddressInfo(tagInfo) as byte[];
            if (DeviceItem == null) return (null);

            bool IsBit = (tagInfo.Type == (uint)TagDataType.TypeID.Bit);
            string DeviceAddress;
            if (TAGAddressInfoToString(Model, DeviceItem, out DeviceAddress, IsBit) != 0) return (null);
            return DeviceAddress;
        }

        /// <summary>
        /// The checks run in order: null info gives uint.MaxValue, an empty name gives
        /// TAG_ERROR_SPACE, an existing HashKey without OverWrite gives TAG_ERROR_NAME, and a name
        /// failing the IEC rules (255 limit) gives TAG_ERROR_SPACE.
        /// </summary>
        public override uint IsValidScopeInfo(ScopeInfo info, bool OverWrite)
        {
            if (info == null) return uint.MaxValue;
            if ((IsSuportScopeInfo == true) && (info.Name.Length == 0)) return (uint)EditDriverCtrl.TagErrorID.TAG_ERROR_SPACE;
            if ((OverWrite == false) && (ContainsScopeInfo(info.HashKey) == true)) return (uint)EditDriverCtrl.TagErrorID.TAG_ERROR_NAME;

            if (LS_XGTE_TAG_Def.IsValidIECNames(info.Name, 255,
            LS_XGTE_TAG_Def.TagNameTypes.NAME_SCOPE, IsUseUnicodeString) == false) return (uint)EditDriverCtrl.TagErrorID.TAG_ERROR_SPACE;

            return (uint)EditDriverCtrl.TagErrorID.TAG_ERROR_NO;
        }
        #endregion

        #region LS_XGTE protected mehods
        private IDriverAPIs GetDriverAPIs()
        {
            if (_DrvAPIs == null) _DrvAPIs = DriverAPIs;
            return _DrvAPIs;
        }

        /// <summary>
        /// The Model parameter shadows the property. Both conversions pass it with 0x8000 ORed in,
        /// and callers in this class treat a 0 return as success.
        /// </summary>
        public uint TagStringToAddressInfo(ushort Model, string DeviceAddr, out byte[] DeviceItem, bool IsBit)
        {
            return GetDriverAPIs().StringToDeviceItem((ushort)(Model | 0x8000), DeviceAddr, out DeviceItem, IsBit);
        }


        public uint TAGAddressInfoToString(ushort Model, byte[] DeviceItem, out string DeviceAddr, bool IsBit)
        {
            return GetDriverAPIs().DeviceItemToString((ushort)(Model | 0x8000), DeviceItem, out DeviceAddr, IsBit);
        }

        /// <summary>
        /// Non-struct types pass. Each struct member needs an address string in addrInfoList at its
        /// Info1 that parses and matches its size code, or TAG_ERROR_ADDRESS is returned at the
        /// first failure.
        /// </summary>
        protected override uint ValidAddressInfo(TagDataType data, ArrayList addrInfoList)
        {
            if (data.Type != (uint)TagDataType.TypeID.Struct) return (uint)ErrorCheckTypeID.NO_ERROR;

            foreach (TagInfo tagInfo in data.MemberList)
            {
                string D_Address = GetAddressInfo(tagInfo, addrInfoList) as string;
                if (D_Address == null)
                {
                    return (uint)EditDriverCtrl.TagErrorID.TAG_ERROR_ADDRESS;
                }
                if (ValidAddressInfo(tagInfo, D_Address) == false)
                {
                    return (uint)EditDriverCtrl.TagErrorID.TAG_ERROR_ADDRESS;
                }
            }

            return (uint)ErrorCheckTypeID.NO_ERROR;
        }

        /// <summary>
        /// It tries a bit parse first. Only if that fails does the non-bit parse run and supply
        /// DeviceItem. When both fail, it returns false.
        /// </summary>
        protected override bool ValidAddressInfo(TagInfo taginfo, object addressInfo)
        {
            string sAddressInfo = addressInfo as string;
            if (sAddressInfo == null) return false;
            byte[] DeviceItem;

            if ((TagStringToAddressInfo(Model, sAddressInfo, out DeviceItem, true) != 0) &&
                (TagStringToAddressInfo(Model, sAddressInfo, out DeviceItem, false) != 0)) return false;
            return IsMatchDeviceName(taginfo, DeviceItem);
        }

        /// <summary>
        /// After the records are removed, Info1 is adjusted in the five typed tag lists and in
        /// every data type's member list, so all remaining tags still point at their own records.
        /// </summary>
        private void RemoveAddressInfo(ArrayList delTagInfoList)
        {
            if ((delTagInfoList == null) || (delTagInfoList.Count == 0)) return;
            foreach (TagInfo TagInfo in delTagInfoList)
            {
                AddressInfo.RemoveAt((int)TagInfo.Info1);
            }
            UpdateAddressInfoAfterDelete(this.Tag8BitType, delTagInfoList);
            UpdateAddressInfoAfterDelete(this.Tag16BitType, delTagInfoList);
            UpdateAddressInfoAfterDelete(this.Tag32BitType, delTagInfoList);
            UpdateAddressInfoAfterDelete(this.Tag64BitType, delTagInfoList);
            UpdateAddressInfoAfterDelete(this.TagUdefType, delTagInfoList);
            foreach (TagDataType datatype in this.DataTypes)
            {
                if (datatype.MemberList == null) continue;
                UpdateAddressInfoAfterDelete(datatype.MemberList, delTagInfoList);
            }
        }

        /// <summary>
        /// For each target tag, it counts deleted tags whose Info1 is lower, stopping at the first
        /// that is not, so delTagInfoList must be sorted ascending by Info1. With deleted indices
        /// {1, 3}, a target at 4 becomes 2 and one at 2 becomes 1.
        /// </summary>
        private void UpdateAddressInfoAfterDelete(ArrayList targetTagInfoList, ArrayList delTagInfoList)
        {
            foreach (TagInfo TagInfoTarget in targetTagInfoList)
            {
                int DelItemCount = 0;
                foreach (TagInfo DelTagInfo in delTagInfoList)
                {
                    if (DelTagInfo.Info1 >= TagInfoTarget.Info1) break;
                    DelItemCount++;
                }
                if (DelItemCount > 0) TagInfoTarget.Info1 -= (uint)DelItemCount;
            }
        }

        /// <summary>
        /// Only base data types are checked: byte 1 of the device item must equal GetReadSize's
        /// code. Other types always match. DevItem needs at least 2 bytes.
        /// </summary>
        public bool IsMatchDeviceName(TagInfo tagInfo, byte[] DevItem)
        {
            bool ret = true;
            if (IsBaseDataType(tagInfo.TypeName))
            {
                byte Size = GetReadSize(tagInfo);

                if (Size != DevItem[1])
                {
                    ret = false;
                }
            }
            return ret;
        }
        /// <summary>
        /// Maps type groups to size codes: Bit 1, Byte 2, Word 3, DWord 4, LWord 5. String, an
        /// unresolvable type, or an unlisted group gives 3.
        /// </summary>
        public byte GetReadSize(TagInfo tagInfo)
        {
            TagDataType.TypeID Type = TagDataType.GetBaseDataTypeID(tagInfo.TypeName, true);
            if (Type == TagDataType.TypeID.Error)
            {
                return 3;
            }

            byte size = 3;

            switch (Type)
            {
                case TagDataType.TypeID.String:
                    {
                        size = 3;
                        break;
                    }
                default:
                    {
                        TagDataType.TypeGroup Group = TagDataType.GetDataTypeGroup(Type);
                        switch (Group)
                        {
                            case TagDataType.TypeGroup.Bit:
                                size = 1;
                                break;
                            case TagDataType.TypeGroup.Byte:
                                size = 2;
                                break;
                            case TagDataType.TypeGroup.Word:
                                size = 3;
                                break;
                            case TagDataType.TypeGroup.DWord:
                                size = 4;
                                break;
                            case TagDataType.TypeGroup.LWord:
                                size = 5;
                                break;
                        }
                        break;
                    }
            }
            return size;
        }
        public uint GetBaseTypeID(string TypeName, ArrayList DataTypeList)
        {
            return (uint)TagDataType.GetBaseDataTypeID(TypeName,true);
        }

        /// <summary>
        /// Returns null when the tag has no address string or the string fails to parse with the
        /// bit flag taken from the tag's base type.
        /// </summary>
        private byte[] GetDeviceItem(TagInfo tagInfo, ArrayList DataTypeList, ArrayList AddrInfoList)
        {
            string DeviceAddress = GetAddressInfo(tagInfo, AddrInfoList) as string;
            if (DeviceAddress == null) return null;
            byte[] DeviceItem;

            bool IsBit = (GetBaseTypeID(tagInfo.TypeName, DataTypeList) == (int)TagDataType.TypeID.Bit);
            if (TagStringToAddressInfo(Model, DeviceAddress, out DeviceItem, IsBit) != 0) return null;
            return DeviceItem;
        }
        #endregion
    }
}

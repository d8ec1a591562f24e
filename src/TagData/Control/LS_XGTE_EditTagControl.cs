/*
 * Edits one tag of an LS_XGTE tag file: data type, device name, address text and comment. The
 * device list is filled from ISeriesInformation for the group of the chosen data type, and the
 * device name plus address text are converted by LS_XGTE_TagFile into address bytes, which the
 * base control checks and stores. When an existing tag is edited, UpdateAdditionalInfo runs that
 * path backwards from the stored bytes.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using BradeVel.BaseClasses.EditDriver.TagData;
using BradeVel.BaseClasses.EditDriver.TagData.Control;
using BradeVel.BaseClasses.EditDriver;

namespace BradeVel.Drivers.LS_XGTE.TagData.Control
{
    public class LS_XGTE_EditTagControl : EditTagControl
    {
		private System.Windows.Forms.Label _AddressTitle;
		private System.Windows.Forms.Label _CommentTitle;
		private System.Windows.Forms.TextBox _CommentTxt;
		private System.Windows.Forms.ComboBox _DevNameList;
        private System.Windows.Forms.TextBox _AddressTxt;

		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Maps a device index to its device name; it is filled together with the combo box.
		/// </summary>
		private System.Collections.Hashtable _DevTable;
        private ISeriesInformation m_iLS_XGTESeries;

        public LS_XGTE_EditTagControl(ISeriesInformation iLS_XGTESeries)
            : base()
        {
            InitializeComponent();
            _DevTable = new Hashtable();
            m_iLS_XGTESeries = iLS_XGTESeries;
        }
		protected override void Dispose( bool disposing )
		{
			if(disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
        
		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LS_XGTE_EditTagControl));
			this._AddressTitle = new System.Windows.Forms.Label();
			this._CommentTxt = new System.Windows.Forms.TextBox();
			this._CommentTitle = new System.Windows.Forms.Label();
			this._DevNameList = new System.Windows.Forms.ComboBox();
            this._AddressTxt = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
            // 
            // _TagNameTitle
            // 
            resources.ApplyResources(this._TagNameTitle, "_TagNameTitle");
            // 
            // _DataTypeTitle
            // 
            resources.ApplyResources(this._DataTypeTitle, "_DataTypeTitle");
            // 
            // _TagNameTxt
            // 
            resources.ApplyResources(this._TagNameTxt, "_TagNameTxt");
            // 
            // _DataTypeList
            // 
            resources.ApplyResources(this._DataTypeList, "_DataTypeList");
            this._DataTypeList.SelectedIndexChanged += new System.EventHandler(this.DataTypeListSelectedIndexChanged);
            // 
            // _ScopeNameTitle
            // 
            resources.ApplyResources(this._ScopeNameTitle, "_ScopeNameTitle");
			// 
			// _ScopeList
			// 
            resources.ApplyResources(this._ScopeList, "_ScopeList");
            // 
            // _AddressTitle
            // 
            resources.ApplyResources(this._AddressTitle, "_AddressTitle");
            this._AddressTitle.Name = "_AddressTitle";
            // 
            // _CommentTxt
            // 
            resources.ApplyResources(this._CommentTxt, "_CommentTxt");
            this._CommentTxt.Name = "_CommentTxt";
            // 
            // _CommentTitle
            // 
            resources.ApplyResources(this._CommentTitle, "_CommentTitle");
            this._CommentTitle.Name = "_CommentTitle";
            // 
            // _DevNameList
            // 
            this._DevNameList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this._DevNameList, "_DevNameList");
            this._DevNameList.Name = "_DevNameList";
            this._DevNameList.SelectedIndexChanged += new System.EventHandler(this.DevNameListSelectedIndexChanged);
            // 
            // _AddressTxt
            // 
            resources.ApplyResources(this._AddressTxt, "_AddressTxt");
            this._AddressTxt.Name = "_AddressTxt";
            // 
            // LS_XGTE_EditTagControl
            // 
            this.Controls.Add(this._AddressTxt);
            this.Controls.Add(this._DevNameList);
            this.Controls.Add(this._CommentTitle);
            this.Controls.Add(this._CommentTxt);
            this.Controls.Add(this._AddressTitle);
            this.Name = "LS_XGTE_EditTagControl";
            resources.ApplyResources(this, "$this");
            this.Controls.SetChildIndex(this._ScopeNameTitle, 0);
            this.Controls.SetChildIndex(this._ScopeList, 0);
            this.Controls.SetChildIndex(this._AddressTitle, 0);
            this.Controls.SetChildIndex(this._CommentTxt, 0);
            this.Controls.SetChildIndex(this._TagNameTitle, 0);
            this.Controls.SetChildIndex(this._DataTypeTitle, 0);
            this.Controls.SetChildIndex(this._TagNameTxt, 0);
            this.Controls.SetChildIndex(this._DataTypeList, 0);
            this.Controls.SetChildIndex(this._CommentTitle, 0);
            this.Controls.SetChildIndex(this._DevNameList, 0);
            this.Controls.SetChildIndex(this._AddressTxt, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
        #endregion
        
        public override
        void Initialize(TagFile tagFile, TagInfo tagInfo, IDriverAPIs DrvAPIs, bool EditMode)
        {
            base.Initialize(tagFile, tagInfo, DrvAPIs, EditMode);
        }

        /// <summary>
        /// Fails with STAG_WRONG_ADDRESS when the device and address text do not convert, and
        /// selects the address text for correction.
        /// </summary>
        protected override uint IsValidateAdditionalItem(TagInfo tagInfo, object addressInfo)
        {
            if (GetDeviceItem() == null)
            {
                _AddressTxt.SelectAll();
                _AddressTxt.Focus();
                return (uint)DriverControl.ErrorCode.STAG_WRONG_ADDRESS;
            }
            return (uint)DriverControl.ErrorCode.SERR_NONE;
        }

        /// <summary>
        /// Copies the comment and sets the comment flag; it never fails.
        /// </summary>
        protected override bool SetAdditionalInfo(TagInfo Info)
        {
            Info.Comment = _CommentTxt.Text;
            Info.SetCommentFlag();
            return true;
        }
        public override object GetAddressInfo(TagInfo Info)
        {
            return GetDeviceItem();
        }
        /// <summary>
        /// Runs only when an existing tag is edited; restores the type group, device, address and
        /// comment from the stored address bytes.
        /// </summary>
        protected override void UpdateAdditionalInfo()
        {
            if (_OldTagInfo == null || !_EditMode)
            {
                return;
            }
            byte[] buff = (byte[])_TagFile.AddressInfo[(int)_OldTagInfo.Info1];
            TagDataType.TypeGroup group = GetGroupType(_OldTagInfo.TypeName.ToUpper());
            
            DeviceNameInitialize(_TagFile.Model, group);
                        
            // Bytes 2 and 3 hold the device index, low byte first: 0x05 then 0x00 gives 5.
            ushort deviceIndex = (ushort)((buff[3] << 8) + buff[2]);

            _DevNameList.Text = (string)_DevTable[(int)deviceIndex];

            string addressText = string.Empty;
            LS_XGTE_TagFile LS_XGTETagFile = (LS_XGTE_TagFile)_TagFile;
            bool bBitConvert = (LS_XGTETagFile.GetBaseTypeID(_OldTagInfo.TypeName, LS_XGTETagFile.DataTypes) == (uint)TagDataType.TypeID.eBit);
			if (LS_XGTETagFile.TAGAddressInfoToString(_TagFile.Model, buff, out addressText, bBitConvert) != (uint)RETURN_CODE.SUCCESS)
			{
				return;
			}
			
			// The converted address begins with the device name, which is cut off: "D100" with
			// device "D" leaves "100".
			_AddressTxt.Text = addressText.Substring(_DevNameList.Text.Length, addressText.Length - _DevNameList.Text.Length);
            _CommentTxt.Text = _OldTagInfo.Comment;
            
            // A type not in the list is added and the fields are locked, so the stored address
            // stays exactly as it is. Selecting the type refills the device list, so the stored
            // device is chosen again.
            if (!_DataTypeList.Items.Contains(_OldTagInfo.TypeName))
            {
                _DataTypeList.Items.Add(_OldTagInfo.TypeName);
                _DataTypeList.SelectedItem = _OldTagInfo.TypeName;
                _DevNameList.Text = (string)_DevTable[(int)deviceIndex];
                _DataTypeList.Enabled = false;
                _DevNameList.Enabled = false;
                _AddressTxt.Enabled = false;
            }
        }
        /// <summary>
        /// Returns uint.MaxValue without reaching the base when either argument is null.
        /// </summary>
        protected override uint AddTag(TagInfo tagInfo, object addressInfo)
        {
            if (tagInfo == null || addressInfo == null)
            {
                return uint.MaxValue;
            }

            return base.AddTag(tagInfo, addressInfo);
		}
        /// <summary>
        /// Converts the device name plus address text to address bytes, asking for bit conversion
        /// for bit types; returns null if the tag file is not an LS_XGTE_TagFile or the conversion
        /// fails.
        /// </summary>
        private byte[] GetDeviceItem()
        {
            LS_XGTE_TagFile LS_XGTETagFile = _TagFile as LS_XGTE_TagFile;
            if (LS_XGTETagFile == null)
            {
                return null;
            }
            byte [] newAddressInfo;

            bool bBitConvert = (LS_XGTETagFile.GetBaseTypeID(_DataTypeList.Text, LS_XGTETagFile.DataTypes) == (uint)TagDataType.TypeID.eBit);
            string address = GetDeviceAddress();
        
            if (LS_XGTETagFile.TagStringToAddressInfo(_TagFile.Model, address, out newAddressInfo, bBitConvert) != (uint)RETURN_CODE.SUCCESS)
            {  
                return null;
            }
            return newAddressInfo;
        }

        /// <summary>
        /// List and table are cleared first; if GetDeviceInfo fails they stay empty, otherwise the
        /// first device is selected.
        /// </summary>
        private void DeviceNameInitialize(ushort model, TagDataType.TypeGroup Group)
        {
            _DevNameList.Items.Clear();
            _DevTable.Clear();
            string [] devNames = null;

            if( m_iLS_XGTESeries.GetDeviceInfo(Group, _DevTable, out devNames ) )
            {
                _DevNameList.Items.AddRange(devNames);
                _DevNameList.SelectedIndex = 0;
            }
        }

        private string GetDeviceAddress()
        {
           
            string Address = _DevNameList.Text;
            Address += _AddressTxt.Text;
            return Address;
        }



        private void DevNameListSelectedIndexChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Changing the type refills the devices for the new type's group, which resets the device
        /// to the first entry.
        /// </summary>
        private void DataTypeListSelectedIndexChanged(object sender, EventArgs e)
        {
            TagDataType.TypeGroup Group = GetGroupType(_DataTypeList.Text.ToUpper());
            DeviceNameInitialize(_TagFile.Model, Group);
        }
        /// <summary>
        /// Block types map to eBlock, user base types to eWord and other base types to their own
        /// group; anything else, or a tag file of another class, gives eWord.
        /// </summary>
        private TagDataType.TypeGroup GetGroupType(string dataTypeName)
        {
            TagDataType.TypeGroup Group = TagDataType.TypeGroup.eWord;
            LS_XGTE_TagFile LS_XGTETagFile = _TagFile as LS_XGTE_TagFile;
            if (LS_XGTETagFile != null)
            {
                uint baseTypeID = LS_XGTETagFile.GetBaseTypeID(dataTypeName, LS_XGTETagFile.DataTypes);
                switch (baseTypeID)
                {
                    case (uint)TagDataType.TypeID.eBlock:
                        Group = TagDataType.TypeGroup.eBlock;
                        break;
                    case (uint)TagDataType.TypeID.eUserBase:
                        Group = TagDataType.TypeGroup.eWord;
                        break;
                    default:
                        if (_TagFile.IsBaseDataType(baseTypeID))
                        {
                            Group = TagDataType.GetDataTypeGroup((TagDataType.TypeID)baseTypeID);
                        }
                        break;
                }
            }
            return Group;
        }
    }
}

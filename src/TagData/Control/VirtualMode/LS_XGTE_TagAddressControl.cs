/*
 * Renders the LS_XGTE driver's stored binary tag addresses as text for the tag list view.
 * GetAddressString finds a tag's address bytes in the owning LS_XGTE_TagFile through the tag's
 * Info1 index. It then formats them with the file's TAGAddressInfoToString, picking bit or non-bit
 * notation from the tag's base type.
 */
using System;
using System.Windows.Forms;
using BradeVel.BaseClasses.EditDriver.TagData;
using BradeVel.BaseClasses.EditDriver.TagData.Control.VirtualMode;

namespace BradeVel.Drivers.LS_XGTE.TagData.Control.VirtualMode
{
    public class LS_XGTE_TagAddressControl : TagAddressControl
    {
        private System.ComponentModel.IContainer components;

        public LS_XGTE_TagAddressControl(uint DriverID)
            : base(DriverID)
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        #endregion

        #region Start Offset Address
        /// <summary>
        /// The base class decides what a true result enables; this override returns true
        /// unconditionally.
        /// </summary>
        protected override bool GetTreeListViewAddressDisp()
        {
            return true;
        }

        /// <summary>
        /// Returns an empty string when Info1 is outside the file's address list or when bit value
        /// 2 is set in State. For example, State 3 yields "" but State 1 is formatted.
        /// </summary>
        protected override string GetAddressString(TagInfo StartTagInfo, TagInfo MyTagInfo, uint AddressOffset, uint State)
        {
            string D_Address = "";

            // TagFileObj must be an LS_XGTE_TagFile, or this cast throws.
            LS_XGTE_TagFile TagFile = (LS_XGTE_TagFile)TagFileObj;

            if ((TagFile.AddressInfo.Count <= MyTagInfo.Info1) ||
                ((State & 2u) == 2u)) { return D_Address; }

            byte[] DeviceItem = (byte[])TagFile.GetAddressInfo(MyTagInfo);
            if (DeviceItem == null)
            {
                return D_Address;
            }

            uint Type = TagFile.GetBaseTypeID(MyTagInfo.TypeName, TagFile.DataTypes);
            bool IsBit = false;
            if (Type == (uint)TagDataType.TypeID.Bit) IsBit = true;
            // The conversion's return code is not checked, so whatever text the conversion writes
            // to D_Address is shown.
            TagFile.TAGAddressInfoToString(Model, DeviceItem, out D_Address, IsBit);

            return D_Address;
        }
        #endregion
    }
}

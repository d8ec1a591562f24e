/*
 * Adds LS_XGTE handling to a tag: its address travels as text in an XML "Address" element, and its
 * name must satisfy the IEC rules with a 255 limit. Import looks up the element under the
 * upper-cased key, while export writes it as "Address".
 */
using System;
using System.Collections;
using BradeVel.BaseClasses.EditDriver;
using BradeVel.BaseClasses.EditDriver.TagData;


namespace BradeVel.Drivers.LS_XGTE.TagData
{
    class LS_XGTE_TagInfo : TagInfo
    {
        public LS_XGTE_TagInfo(bool UseUnicode)
            : base(UseUnicode)
        {
        }

        protected override TagInfo NewTagInfoHelper()
        {
            return new LS_XGTE_TagInfo(this.IsUseUnicodeString);
        }

        public const string TAG_ADDRESS_ELEMENT = "Address";
        /// <summary>
        /// Fails when the base import fails or the element is absent. Otherwise the element's value
        /// becomes addressInfo.
        /// </summary>
        public override bool ImportHelper(Hashtable Attributes, ElementList Elements, out object addressInfo)
        {
            if (base.ImportHelper(Attributes, Elements, out addressInfo) == false)
            {
                return false;
            }
            if (Elements.Contains(TAG_ADDRESS_ELEMENT.ToUpper()) == false)
            {
                return false;
            }
            addressInfo = XmlTagDataReader.GetValueFromElementData(Elements[TAG_ADDRESS_ELEMENT.ToUpper()]);
            return true;
        }

        protected override void ExportAddressInfo(XmlTagDataWriter xmlWriter, object addressInfo)
        {
            // addressInfo is expected to be a string. Any other object is written as null.
            xmlWriter.WriteElementString(TAG_ADDRESS_ELEMENT, addressInfo as string);
        }

        public override bool IsValidName(string strName, int MaxNameLength)
        {
            return LS_XGTE_TAG_Def.IsValidIECNames(strName, 255,
                LS_XGTE_TAG_Def.TagNameTypes.NAME_TAG, this.IsUseUnicodeString);
        }
    }
}

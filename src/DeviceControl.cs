/*
 * Fills the device-type combo box of an address editor and records, in m_Tbl, the numeric code
 * paired with each type name. The model number picks the naming: models 0 and 2 use plain letters
 * such as "D", and every other model uses %-prefixed names such as "%MW". The group string then
 * picks the system, bit or word set, and the bit and word sets also set "." as the separator. A
 * group string not listed adds nothing.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace BradeVel.Drivers.LS_XGTE
{
	public partial class DeviceControl : BradeVel.BaseClasses.EditDriver.DeviceControl
	{
		#region constructor
		/// <summary>
		/// m_Tbl is created here because ControlInitialize writes into it by key.
		/// </summary>
		public DeviceControl()
		{
			InitializeComponent();
			this.m_Tbl = new Hashtable();
		}
		#endregion

		/// <summary>
		/// Items are appended to the combo without clearing it first, and each m_Tbl key keeps the
		/// last name written to it.
		/// </summary>
		public override void ControlInitialize(string strGroup, UInt16 usModel, string strAddress)
		{
			// The cast expects ControlGet to return a ComboBox for this name; any other control
			// type throws InvalidCastException.
			ComboBox ComboType = (ComboBox)this.ControlGet("ComboDeviceType");

			if (usModel == 0 || usModel == 2)
			{
				switch (strGroup)
				{
					case "guidsystemdevice":
						{
							ComboType.Items.Add("D");
							m_Tbl[0] = "D";
							break;
						}
					case "guibitdevice":
						{
							SetSeparator(".");

							// The combo's item order is not the code order. In this case "D" is
							// the eighth item but has key 0x0, so callers must use m_Tbl and not
							// the combo index.
							ComboType.Items.Add("P");
							m_Tbl[0x80] = "P";
							ComboType.Items.Add("M");
							m_Tbl[0x82] = "M";
							ComboType.Items.Add("K");
							m_Tbl[0x83] = "K";
							ComboType.Items.Add("L");
							m_Tbl[0x84] = "L";
							ComboType.Items.Add("F");
							m_Tbl[0x85] = "F";
							ComboType.Items.Add("T");
							m_Tbl[0xE0] = "T";
							ComboType.Items.Add("C");
							m_Tbl[0xE1] = "C";
							ComboType.Items.Add("D");
							m_Tbl[0x0] = "D";
							ComboType.Items.Add("U");
							m_Tbl[0x2] = "U";
							ComboType.Items.Add("R");
							m_Tbl[0x1] = "R";
							ComboType.Items.Add("ZR");
							m_Tbl[0x3] = "ZR";
							break;

						}
					case "guiworddevice":
						{
							SetSeparator(".");

							ComboType.Items.Add("P");
							m_Tbl[0x80] = "P";
							ComboType.Items.Add("M");
							m_Tbl[0x82] = "M";
							ComboType.Items.Add("K");
							m_Tbl[0x83] = "K";
							ComboType.Items.Add("L");
							m_Tbl[0x84] = "L";
							ComboType.Items.Add("F");
							m_Tbl[0x85] = "F";
							ComboType.Items.Add("T");
							// The word set gives timer and counter 0x60 and 0x61, while the bit
							// set uses 0xE0 and 0xE1. The word set also adds Z and N.
							m_Tbl[0x60] = "T";
							ComboType.Items.Add("C");
							m_Tbl[0x61] = "C";
							ComboType.Items.Add("D");
							m_Tbl[0x0] = "D";
							ComboType.Items.Add("U");
							m_Tbl[0x2] = "U";
							ComboType.Items.Add("Z");
							m_Tbl[0x63] = "Z";
							ComboType.Items.Add("N");
							m_Tbl[0x64] = "N";
							ComboType.Items.Add("R");
							m_Tbl[0x1] = "R";
							ComboType.Items.Add("ZR");
							m_Tbl[0x3] = "ZR";
							break;
						}
				}
			}
			else
			{
				switch (strGroup)
				{
					case "guidsystemdevice":
						{
							// The system group has only one entry, under key 0.
							ComboType.Items.Add("%MW");
							m_Tbl[0x0] = "%MW";							
							break;
						}
					case "guibitdevice":
						{
							SetSeparator(".");

							// Bit and word keys line up, so each key differs only in its X or W
							// letter. For example, 0x80 is "%IX" in the bit set and "%IW" in the
							// word set.
							ComboType.Items.Add("%IX");
							m_Tbl[0x80] = "%IX";
							ComboType.Items.Add("%QX");
							m_Tbl[0x81] = "%QX";
							ComboType.Items.Add("%MX");
							m_Tbl[0x0] = "%MX";
							ComboType.Items.Add("%WX");
							m_Tbl[0x3] = "%WX";
							ComboType.Items.Add("%FX");
							m_Tbl[0x4] = "%FX";
							ComboType.Items.Add("%KX");
							m_Tbl[0x5] = "%KX";
							ComboType.Items.Add("%LX");
							m_Tbl[0x6] = "%LX";
							ComboType.Items.Add("%RX");
							m_Tbl[0x2] = "%RX";
							ComboType.Items.Add("%AX");
							m_Tbl[0x1] = "%AX";
							ComboType.Items.Add("%UX");
							m_Tbl[0x82] = "%UX";
							ComboType.Items.Add("%NX");
							m_Tbl[0x7] = "%NX";
							break;
						}
					case "guiworddevice":
						{
							SetSeparator(".");

							ComboType.Items.Add("%IW");
							m_Tbl[0x80] = "%IW";
							ComboType.Items.Add("%QW");
							m_Tbl[0x81] = "%QW";
							ComboType.Items.Add("%MW");
							m_Tbl[0x0] = "%MW";
							ComboType.Items.Add("%WW");
							m_Tbl[0x3] = "%WW";
							ComboType.Items.Add("%FW");
							m_Tbl[0x4] = "%FW";
							ComboType.Items.Add("%KW");
							m_Tbl[0x5] = "%KW";
							ComboType.Items.Add("%LW");
							m_Tbl[0x6] = "%LW";
							ComboType.Items.Add("%RW");
							m_Tbl[0x2] = "%RW";
							ComboType.Items.Add("%AW");
							m_Tbl[0x1] = "%AW";
							ComboType.Items.Add("%UW");
							m_Tbl[0x82] = "%UW";
							ComboType.Items.Add("%NW");
							m_Tbl[0x7] = "%NW";
							break;
						}
				}
			}

		}
	}
}

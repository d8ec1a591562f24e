using System;
using System.Collections;
using System.Windows.Forms;

namespace BradeVel.Drivers.LS_XGTE
{
	public partial class DeviceControl : BradeVel.BaseClasses.EditDriver.DeviceControl
	{
		#region constructor
		public DeviceControl()
		{
			InitializeComponent();
			// Created here because ControlInitialize writes into the table without creating it.
			this.m_Tbl = new Hashtable();
		}
		#endregion

		/// <summary>
		/// Fills the device-type combo for one PLC family and address group, and stores each name
		/// under its numeric area code in m_Tbl. Items are added to whatever the combo already
		/// holds.
		/// </summary>
		public override void ControlInitialize(string strGroup, UInt16 usModel, string strAddress)
		{
			ComboBox CombotType = (ComboBox)this.ControlGet("ComboDeviceType");

			// Models 0 and 2 get letter-named areas. Every other model value gets the %-prefixed
			// names.
			if (usModel == 0 || usModel == 2)
			{
				// An unrecognised group adds no items and leaves the separator unchanged.
				switch (strGroup)
				{
					case "guidsystemdevice":
						{
							CombotType.Items.Add("D");
							m_Tbl[0] = "D";
							break;
						}
					case "guibitdevice":
						{
							SetSeparator(".");

							CombotType.Items.Add("P");
							// Keys are boxed Int32 literals, so a lookup with a boxed UInt16 or
							// byte of the same value finds nothing. The combo order is not the
							// code order, so a combo index is not a code.
							m_Tbl[0x80] = "P";
							CombotType.Items.Add("M");
							m_Tbl[0x82] = "M";
							CombotType.Items.Add("K");
							m_Tbl[0x83] = "K";
							CombotType.Items.Add("L");
							m_Tbl[0x84] = "L";
							CombotType.Items.Add("F");
							m_Tbl[0x85] = "F";
							CombotType.Items.Add("T");
							// In the bit group T and C use 0xE0/0xE1; in the word group they use
							// 0x60/0x61.
							m_Tbl[0xE0] = "T";
							CombotType.Items.Add("C");
							m_Tbl[0xE1] = "C";
							CombotType.Items.Add("D");
							m_Tbl[0x0] = "D";
							CombotType.Items.Add("U");
							m_Tbl[0x2] = "U";
							CombotType.Items.Add("R");
							m_Tbl[0x1] = "R";
							CombotType.Items.Add("ZR");
							m_Tbl[0x3] = "ZR";
							break;

						}
					case "guiworddevice":
						{
							SetSeparator(".");

							CombotType.Items.Add("P");
							m_Tbl[0x80] = "P";
							CombotType.Items.Add("M");
							m_Tbl[0x82] = "M";
							CombotType.Items.Add("K");
							m_Tbl[0x83] = "K";
							CombotType.Items.Add("L");
							m_Tbl[0x84] = "L";
							CombotType.Items.Add("F");
							m_Tbl[0x85] = "F";
							CombotType.Items.Add("T");
							m_Tbl[0x60] = "T";
							CombotType.Items.Add("C");
							m_Tbl[0x61] = "C";
							CombotType.Items.Add("D");
							m_Tbl[0x0] = "D";
							CombotType.Items.Add("U");
							m_Tbl[0x2] = "U";
							CombotType.Items.Add("Z");
							m_Tbl[0x63] = "Z";
							CombotType.Items.Add("N");
							m_Tbl[0x64] = "N";
							CombotType.Items.Add("R");
							m_Tbl[0x1] = "R";
							CombotType.Items.Add("ZR");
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
							CombotType.Items.Add("%MW");
							m_Tbl[0x0] = "%MW";							
							break;
						}
					case "guibitdevice":
						{
							SetSeparator(".");

							CombotType.Items.Add("%IX");
							m_Tbl[0x80] = "%IX";
							CombotType.Items.Add("%QX");
							m_Tbl[0x81] = "%QX";
							CombotType.Items.Add("%MX");
							m_Tbl[0x0] = "%MX";
							CombotType.Items.Add("%WX");
							m_Tbl[0x3] = "%WX";
							CombotType.Items.Add("%FX");
							m_Tbl[0x4] = "%FX";
							CombotType.Items.Add("%KX");
							m_Tbl[0x5] = "%KX";
							CombotType.Items.Add("%LX");
							m_Tbl[0x6] = "%LX";
							CombotType.Items.Add("%RX");
							m_Tbl[0x2] = "%RX";
							CombotType.Items.Add("%AX");
							m_Tbl[0x1] = "%AX";
							CombotType.Items.Add("%UX");
							m_Tbl[0x82] = "%UX";
							CombotType.Items.Add("%NX");
							m_Tbl[0x7] = "%NX";
							break;
						}
					case "guiworddevice":
						{
							SetSeparator(".");

							CombotType.Items.Add("%IW");
							m_Tbl[0x80] = "%IW";
							CombotType.Items.Add("%QW");
							m_Tbl[0x81] = "%QW";
							CombotType.Items.Add("%MW");
							m_Tbl[0x0] = "%MW";
							CombotType.Items.Add("%WW");
							m_Tbl[0x3] = "%WW";
							CombotType.Items.Add("%FW");
							m_Tbl[0x4] = "%FW";
							CombotType.Items.Add("%KW");
							m_Tbl[0x5] = "%KW";
							CombotType.Items.Add("%LW");
							m_Tbl[0x6] = "%LW";
							CombotType.Items.Add("%RW");
							m_Tbl[0x2] = "%RW";
							CombotType.Items.Add("%AW");
							m_Tbl[0x1] = "%AW";
							CombotType.Items.Add("%UW");
							m_Tbl[0x82] = "%UW";
							CombotType.Items.Add("%NW");
							m_Tbl[0x7] = "%NW";
							break;
						}
				}
			}

		}
	}
}

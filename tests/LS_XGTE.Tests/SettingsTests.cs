/*
 * Checks the driver's settings pages against the stored settings. Every test makes its own Host,
 * so each starts in a fresh project folder. Pages come from NewGUI and are loaded with
 * DoDataExchange(false). Controls found by name are changed, then saved with DoDataExchange(true),
 * and the result is read back from the Settings keys or from a page loaded again. The driver's
 * name, maker, summaries and the area lists of the device pages are checked as well.
 */
using System.Linq;
using System.Windows.Forms;
using BradeVel.BaseClasses.EditDriver;
using BradeVel.Drivers.LS_XGTE;
using Xunit;

namespace LS_XGTE.Tests
{
	public class SettingsTests
	{
		[Fact]
		public void DriverNameAndMakerComeFromTheStringResources()
		{
			Host host = new Host();
			Assert.Equal("XGT Ethernet", host.Driver.GetPropertyName(1));
			Assert.Equal("LS", host.Driver.GetPropertyMakerName(1));
		}

		[Fact]
		public void NewGuiMakesThePageOfEachGroupWithItsApisAndGroup()
		{
			Host host = new Host();
			Assert.IsType<PortControl>(host.Driver.NewGUI(1, "guiportlan"));
			Assert.IsType<MachineLANControl_TAG>(host.Driver.NewGUI(1, "guimachinelan"));
			foreach (string group in new[] { "guibitdevice", "guiworddevice", "guidsystemdevice" })
			{
				DriverControl page = (DriverControl)host.Driver.NewGUI(1, group);
				Assert.IsType<BradeVel.Drivers.LS_XGTE.DeviceControl>(page);
				Assert.Same(host.Settings, page.DriverAPIs);
				Assert.Equal(group, page.Group);
			}
			// A group with no page gives null.
			Assert.Null(host.Driver.NewGUI(1, "guiserial"));
		}
	
		[Fact]
		public void PortValuesSaveAndLoad_AndAnOutOfRangeValueLeavesTheStoredOne()
		{
			Host host = new Host();
			PortControl page = host.Page<PortControl>("guiportlan");
			Host.Find<CheckBox>(page, "chAutoAlloc").Checked = true;
			Host.Find<NumericUpDown>(page, "udMyPort").Value = 5000;
			Host.Find<NumericUpDown>(page, "udTimeout").Value = 10;
			Host.Find<NumericUpDown>(page, "udRetry").Value = 3;
			Host.Find<NumericUpDown>(page, "udTxWait").Value = 7;
			// 0 means the save succeeded.
			Assert.Equal(0u, page.DoDataExchange(true));

			PortControl again = host.Page<PortControl>("guiportlan");
			Assert.True(Host.Find<CheckBox>(again, "chAutoAlloc").Checked);
			Assert.Equal(new decimal[] { 5000, 10, 3, 7 }, new[] { "udMyPort", "udTimeout", "udRetry", "udTxWait" }.Select(n => Host.Find<NumericUpDown>(again, n).Value));

			// A timeout of 200 and a tx wait of 256 are out of range, so the stored 10 and 7 stay.
			// The port's minimum is 1024.
			Host.Find<NumericUpDown>(again, "udTimeout").Value = 200;
			Host.Find<NumericUpDown>(again, "udTxWait").Value = 256;
			again.DoDataExchange(true);
			Assert.Equal("10", host.Settings["[lan],timeout"]);
			Assert.Equal("7", host.Settings["[lan],txwait"]);
			Assert.Equal(1024, Host.Find<NumericUpDown>(again, "udMyPort").Minimum);
		}

		[Fact]
		public void SeriesAndAddressRoundTrip()
		{
			Host host = new Host();
			MachineLANControl_TAG page = host.Page<MachineLANControl_TAG>("guimachinelan");
			Host.Find<Control>(page, "ipControl").Text = "10.0.0.5";
			Host.Find<RadioButton>(page, "rdXBMXBC").Checked = true;
			Assert.Equal(0u, page.DoDataExchange(true));
			// Choosing rdXBMXBC stores the model as 0002.
			Assert.Equal("0002", host.Settings["[node],model"]);

			MachineLANControl_TAG again = host.Page<MachineLANControl_TAG>("guimachinelan");
			Assert.True(Host.Find<RadioButton>(again, "rdXBMXBC").Checked);
			Assert.Equal("10.0.0.5", Host.Find<Control>(again, "ipControl").Text);
		}

		[Fact]
		public void ABadModelGivesXgk_WhichTurnsTagUseOff()
		{
			Host host = new Host();
			// abc is no number, so rdXGK is checked and the tag chooser is disabled with UseTag
			// off. Checking rdXEC enables the chooser again.
			host.Settings["[node],model"] = "abc";
			MachineLANControl_TAG page = host.Page<MachineLANControl_TAG>("guimachinelan");
			Assert.True(Host.Find<RadioButton>(page, "rdXGK").Checked);
			LS_XGTE_SelectTagControl chooser = Host.Find<LS_XGTE_SelectTagControl>(page, "_SelectTagControl");
			Assert.False(chooser.Enabled);
			Assert.False(chooser.UseTag);

			Host.Find<RadioButton>(page, "rdXEC").Checked = true;
			Assert.True(chooser.Enabled);
		}

		[Fact]
		public void DefaultRestoresTheDefaults()
		{
			Host host = new Host();
			host.Settings["[node],ipaddress"] = "1.2.3.4";
			host.Settings["[node],model"] = "0003";
			MachineLANControl_TAG page = host.Page<MachineLANControl_TAG>("guimachinelan");
			// Model 0003 checks rdXEC. Default then clears the IP and goes back to rdXGK.
			Assert.True(Host.Find<RadioButton>(page, "rdXEC").Checked);
			page.bnDefault.PerformClick();
			Assert.Equal("", Host.Find<Control>(page, "ipControl").Text);
			Assert.True(Host.Find<RadioButton>(page, "rdXGK").Checked);
		}

		[Fact]
		public void SummariesShowTheStoredSettings()
		{
			Host host = new Host();
			host.Settings["[node],ipaddress"] = "1.2.3.4";
			host.Settings["[node],model"] = "0003";
			host.Settings["[lan],timeout"] = "5";
			string node = (string)host.Driver.GetPropertySummary(1, "[node,summary]");
			Assert.Contains("IP address: 1.2.3.4", node);
			// Model 0003 is named XEC in the node summary. The lan summary lists raw keys, and
			// there is no port summary.
			Assert.Contains("PLC series: XEC", node);
			Assert.Contains("[lan],timeout: 5", (string)host.Driver.GetPropertySummary(1, "[lan,summary]"));
			Assert.Null(host.Driver.GetPropertySummary(1, "[port,summary]"));
		}

		/// <summary>
		/// ControlInitialize comes before loading, so the area list fits the group and model.
		/// </summary>
		private static BradeVel.Drivers.LS_XGTE.DeviceControl Device(Host host, string group, ushort model)
		{
			BradeVel.Drivers.LS_XGTE.DeviceControl page = (BradeVel.Drivers.LS_XGTE.DeviceControl)host.Driver.NewGUI(1, group);
			page.ControlInitialize(group, model, "");
			page.DoDataExchange(false);
			return page;
		}

		[Fact]
		public void PercentAreasForATagModel_SaveTheDriversCode()
		{
			Host host = new Host();
			BradeVel.Drivers.LS_XGTE.DeviceControl page = Device(host, "guibitdevice", 0x183);
			ComboBox areas = Host.Find<ComboBox>(page, "ComboDeviceType");
			Assert.Equal(new[] { "%IX", "%QX", "%MX", "%WX", "%FX", "%KX", "%LX", "%RX", "%AX", "%UX", "%NX" }, areas.Items.Cast<string>());
			areas.SelectedItem = "%UX";
			Host.Find<TextBox>(page, "txAddress").Text = "12.3";
			Assert.Equal(0u, page.DoDataExchange(true));
			// The stored value is the driver's code for %UX, 130, not its list index 9. Loading
			// again selects %UX from that code.
			Assert.Equal("130", host.Settings["[guibitdevice],device"]);
			Assert.Equal("%UX", Host.Find<ComboBox>(Device(host, "guibitdevice", 0x183), "ComboDeviceType").SelectedItem);
		}

		[Fact]
		public void LetterAreasOfTheWordGroupForModel0()
		{
			Host host = new Host();
			BradeVel.Drivers.LS_XGTE.DeviceControl page = Device(host, "guiworddevice", 0);
			ComboBox areas = Host.Find<ComboBox>(page, "ComboDeviceType");
			// Model 0 gets letter areas. C is saved as code 97, not as its index 6.
			Assert.Equal(new[] { "P", "M", "K", "L", "F", "T", "C", "D", "U", "Z", "N", "R", "ZR" }, areas.Items.Cast<string>());
			areas.SelectedItem = "C";
			page.DoDataExchange(true);
			Assert.Equal("97", host.Settings["[guiworddevice],device"]);
		}

		[Fact]
		public void AnAddressThatIsNoNumberIsRefused()
		{
			Host host = new Host();
			BradeVel.Drivers.LS_XGTE.DeviceControl page = Device(host, "guidsystemdevice", 3);
			// For this group 1.5 is no valid number, so the save fails and no address key is
			// written.
			Host.Find<TextBox>(page, "txAddress").Text = "1.5";
			Assert.Equal((uint)DriverControl.ErrorCode.SERR_DATAEXCHANGE_FAIL, page.DoDataExchange(true));
			Assert.Null(host.Settings["[guidsystemdevice],address"]);
		}
	}
}

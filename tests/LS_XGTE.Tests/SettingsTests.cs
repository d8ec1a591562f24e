using System.Windows.Forms;
using BradeVel.BaseClasses.EditDriver;
using BradeVel.Drivers.LS_XGTE;
using Xunit;

namespace LS_XGTE.Tests
{
	public class SettingsTests
	{
		[Fact]
		public void J1_DriverNameAndMakerComeFromTheStringResources()
		{
			Host host = new Host();
			Assert.Equal("XGT Ethernet", host.Driver.GetPropertyName(1));
			Assert.Equal("LS", host.Driver.GetPropertyMakerName(1));
		}

		[Fact]
		public void J2_NewGuiMakesThePageOfEachGroupWithItsApisAndGroup()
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
			Assert.Null(host.Driver.NewGUI(1, "guiserial"));
		}
	}
}

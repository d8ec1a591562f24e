// Stand-in for the host editor's program: loads the driver, shows its settings pages, saves
// what they hold and prints the driver's summaries.
using System;
using System.Drawing;
using System.Windows.Forms;
using BradeVel.BaseClasses.EditDriver;

namespace DriverHost
{
	public static class Program
	{
		private const uint DriverID = 1;
		private static readonly string[] Groups = { "guiportlan", "guimachinelan", "guibitdevice", "guiworddevice", "guidsystemdevice" };

		[STAThread]
		public static void Main(string[] args)
		{
			if (args.Length > 0) ProjectDriverAPIs.Folder = args[0];
			AddressInformation[] used = new AddressInformation[Math.Max(0, args.Length - 1)];
			for (int i = 0; i < used.Length; i++) used[i] = new AddressInformation { Name = args[i + 1] };

			BradeVel.Drivers.LS_XGTE.DriverProperty driver = new BradeVel.Drivers.LS_XGTE.DriverProperty { MyPlcCode = DriverID, UseUnicode = true };
			IDriverAPIs apis = driver.DriverAPIs(DriverID);
			ushort model;
			ushort.TryParse(apis["[node],model"] as string, out model);

			Form form = new Form { Text = driver.GetPropertyMakerName(DriverID) + " " + driver.GetPropertyName(DriverID), Size = new Size(480, 400) };
			TabControl tabs = new TabControl { Dock = DockStyle.Fill };
			foreach (string group in Groups)
			{
				DriverControl page = (DriverControl)driver.NewGUI(DriverID, group);
				if (page is DeviceControl) ((DeviceControl)page).ControlInitialize(group, model, "");
				if (page.NeedObtainAddressName()) page.NotifyUsingAddressName("PLC1", used);
				page.DoDataExchange(false);
				TabPage tab = new TabPage(group);
				tab.Controls.Add(page);
				tabs.TabPages.Add(tab);
			}

			Button ok = new Button { Text = "OK" }, cancel = new Button { Text = "Cancel", Left = 80 };
			Panel buttons = new Panel { Dock = DockStyle.Bottom, Height = 30 };
			buttons.Controls.AddRange(new Control[] { ok, cancel });
			form.Controls.AddRange(new Control[] { tabs, buttons });
			cancel.Click += delegate { form.Close(); };
			ok.Click += delegate
			{
				foreach (TabPage tab in tabs.TabPages)
					if (((DriverControl)tab.Controls[0]).DoDataExchange(true) != (uint)DriverControl.ErrorCode.SERR_NONE)
					{
						tabs.SelectedTab = tab;
						return;
					}
				((ProjectDriverAPIs)apis).Save();
				Console.WriteLine(driver.GetPropertySummary(DriverID, "[node,summary]"));
				Console.WriteLine(driver.GetPropertySummary(DriverID, "[lan,summary]"));
				form.Close();
			};
			Application.Run(form);
		}
	}
}

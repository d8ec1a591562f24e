/*
 * Configures the shared LAN port panel for this driver: UDP enabled, TCP disabled, both modes
 * NotUse, and the local port limited to 1024–65535. Controls are reached by name through the base
 * class. DoDataExchange moves the auto-allocate flag and four numeric settings to and from "[lan]"
 * keys.
 */
namespace BradeVel.Drivers.LS_XGTE
{
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;

	public class PortControl : BradeVel.BaseClasses.EditDriver.PortLANControl
	{
		private System.ComponentModel.IContainer components = null;

		public PortControl()
		{
			InitializeComponent();

			ControlEnable("rdUDP", true);
			ControlEnable("rdTCP", false);

			TcpMode = enMode.NotUse;
			UdpMode = enMode.NotUse;

			NumericUpDown ud = (NumericUpDown)ControlGet("udMyPort");
			ud.Minimum = 1024;
			ud.Maximum = 65535;
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(PortControl));
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "PortControl";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
		}

		public override uint DoDataExchange(bool bSave)
		{
			CheckBox ck;
			NumericUpDown ud;

			ck = (CheckBox)ControlGet("chAutoAlloc");
			DDX_Check(bSave, ck, string.Format("[lan],{0}", "portauto"));

			ud = (NumericUpDown)ControlGet("udMyPort");
			// On save, an out-of-range value is skipped, so this call leaves its key unwritten;
			// loading is never filtered. The ranges are: port 1024–65535, timeout 1–127, retry and
			// wait 0–255.
			if( !bSave || (1024 <= ud.Value && ud.Value <= 65535) )
				DDX_Text(bSave, ud, string.Format("[lan],{0}", "myport"));

			ud = (NumericUpDown)ControlGet("udTimeout");
			if( !bSave || (1 <= ud.Value && ud.Value <= 127) )
				DDX_Text(bSave, ud, string.Format("[lan],{0}", "timeout"));

			ud = (NumericUpDown)ControlGet("udRetry");
			if( !bSave || (0 <= ud.Value && ud.Value <= 255) )
				DDX_Text(bSave, ud, string.Format("[lan],{0}", "retry"));

			ud = (NumericUpDown)ControlGet("udTxWait");
			if( !bSave || (0 <= ud.Value && ud.Value <= 255) )
				DDX_Text(bSave, ud, string.Format("[lan],{0}", "txwait"));

			return 0;
		}
	}
}

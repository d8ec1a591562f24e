/*
 * Provides the node settings panel for the LAN link: a destination IP address plus a choice of
 * four PLC series as radio buttons, with layout and text loaded from resources. The constructor
 * copies label texts into the title table under the same keys that DoDataExchange uses.
 * DoDataExchange then moves values between the controls and those keys, in either direction
 * depending on bSave.
 */
namespace BradeVel.Drivers.LS_XGTE
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;

	public class MachineLANControl : BradeVel.BaseClasses.EditDriver.DriverControl
	{
		public System.Windows.Forms.Button bnDefault;
		private System.Windows.Forms.Label lbDestIpAddress;
		private BradeVel.BaseClasses.EditDriver.IPControl ipControl;
		private System.Windows.Forms.Label lbDestSeries;
		private System.Windows.Forms.RadioButton rdXGK;
		private System.Windows.Forms.RadioButton rdXGIXGR;
		private System.Windows.Forms.RadioButton rdXBMXBC;
		private System.Windows.Forms.RadioButton rdXEC;
		private System.Windows.Forms.Label label1;
		private System.ComponentModel.IContainer components = null;

		public MachineLANControl()
		{
			InitializeComponent();

			this.Group = "guimachinelan";
			this.m_TitleTbl[string.Format("[node],{0}", "model")] = lbDestSeries.Text;
			this.m_TitleTbl[string.Format("[node],{0}", "ipaddress")] = lbDestIpAddress.Text;
		}

		protected override void Dispose(bool disposing)
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
			// Runs after base disposal on every Dispose call, whether or not disposing is true.
			base.PerformClosed(this, new EventArgs());
		}

		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(MachineLANControl));
			this.bnDefault = new System.Windows.Forms.Button();
			this.lbDestIpAddress = new System.Windows.Forms.Label();
			this.ipControl = new BradeVel.BaseClasses.EditDriver.IPControl();
			this.lbDestSeries = new System.Windows.Forms.Label();
			this.rdXGK = new System.Windows.Forms.RadioButton();
			this.rdXGIXGR = new System.Windows.Forms.RadioButton();
			this.rdXBMXBC = new System.Windows.Forms.RadioButton();
			this.rdXEC = new System.Windows.Forms.RadioButton();
			this.label1 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// bnDefault
			// 
			this.bnDefault.AccessibleDescription = resources.GetString("bnDefault.AccessibleDescription");
			this.bnDefault.AccessibleName = resources.GetString("bnDefault.AccessibleName");
			this.bnDefault.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("bnDefault.Anchor")));
			this.bnDefault.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("bnDefault.BackgroundImage")));
			this.bnDefault.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("bnDefault.Dock")));
			this.bnDefault.Enabled = ((bool)(resources.GetObject("bnDefault.Enabled")));
			this.bnDefault.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("bnDefault.FlatStyle")));
			this.bnDefault.Font = ((System.Drawing.Font)(resources.GetObject("bnDefault.Font")));
			this.bnDefault.Image = ((System.Drawing.Image)(resources.GetObject("bnDefault.Image")));
			this.bnDefault.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("bnDefault.ImageAlign")));
			this.bnDefault.ImageIndex = ((int)(resources.GetObject("bnDefault.ImageIndex")));
			this.bnDefault.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("bnDefault.ImeMode")));
			this.bnDefault.Location = ((System.Drawing.Point)(resources.GetObject("bnDefault.Location")));
			this.bnDefault.Name = "bnDefault";
			this.bnDefault.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("bnDefault.RightToLeft")));
			this.bnDefault.Size = ((System.Drawing.Size)(resources.GetObject("bnDefault.Size")));
			this.bnDefault.TabIndex = ((int)(resources.GetObject("bnDefault.TabIndex")));
			this.bnDefault.Text = resources.GetString("bnDefault.Text");
			this.bnDefault.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("bnDefault.TextAlign")));
			this.bnDefault.Visible = ((bool)(resources.GetObject("bnDefault.Visible")));
			this.bnDefault.Click += new System.EventHandler(this.bnDefault_Click);
			// 
			// lbDestIpAddress
			// 
			this.lbDestIpAddress.AccessibleDescription = resources.GetString("lbDestIpAddress.AccessibleDescription");
			this.lbDestIpAddress.AccessibleName = resources.GetString("lbDestIpAddress.AccessibleName");
			this.lbDestIpAddress.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lbDestIpAddress.Anchor")));
			this.lbDestIpAddress.AutoSize = ((bool)(resources.GetObject("lbDestIpAddress.AutoSize")));
			this.lbDestIpAddress.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lbDestIpAddress.Dock")));
			this.lbDestIpAddress.Enabled = ((bool)(resources.GetObject("lbDestIpAddress.Enabled")));
			this.lbDestIpAddress.Font = ((System.Drawing.Font)(resources.GetObject("lbDestIpAddress.Font")));
			this.lbDestIpAddress.Image = ((System.Drawing.Image)(resources.GetObject("lbDestIpAddress.Image")));
			this.lbDestIpAddress.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lbDestIpAddress.ImageAlign")));
			this.lbDestIpAddress.ImageIndex = ((int)(resources.GetObject("lbDestIpAddress.ImageIndex")));
			this.lbDestIpAddress.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lbDestIpAddress.ImeMode")));
			this.lbDestIpAddress.Location = ((System.Drawing.Point)(resources.GetObject("lbDestIpAddress.Location")));
			this.lbDestIpAddress.Name = "lbDestIpAddress";
			this.lbDestIpAddress.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lbDestIpAddress.RightToLeft")));
			this.lbDestIpAddress.Size = ((System.Drawing.Size)(resources.GetObject("lbDestIpAddress.Size")));
			this.lbDestIpAddress.TabIndex = ((int)(resources.GetObject("lbDestIpAddress.TabIndex")));
			this.lbDestIpAddress.Text = resources.GetString("lbDestIpAddress.Text");
			this.lbDestIpAddress.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lbDestIpAddress.TextAlign")));
			this.lbDestIpAddress.Visible = ((bool)(resources.GetObject("lbDestIpAddress.Visible")));
			// 
			// ipControl
			// 
			this.ipControl.AccessibleDescription = resources.GetString("ipControl.AccessibleDescription");
			this.ipControl.AccessibleName = resources.GetString("ipControl.AccessibleName");
			this.ipControl.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ipControl.Anchor")));
			this.ipControl.AutoScroll = ((bool)(resources.GetObject("ipControl.AutoScroll")));
			this.ipControl.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("ipControl.AutoScrollMargin")));
			this.ipControl.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("ipControl.AutoScrollMinSize")));
			this.ipControl.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ipControl.BackgroundImage")));
			this.ipControl.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ipControl.Dock")));
			this.ipControl.Enabled = ((bool)(resources.GetObject("ipControl.Enabled")));
			this.ipControl.Font = ((System.Drawing.Font)(resources.GetObject("ipControl.Font")));
			this.ipControl.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ipControl.ImeMode")));
			this.ipControl.Location = ((System.Drawing.Point)(resources.GetObject("ipControl.Location")));
			this.ipControl.Name = "ipControl";
			this.ipControl.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ipControl.RightToLeft")));
			this.ipControl.Size = ((System.Drawing.Size)(resources.GetObject("ipControl.Size")));
			this.ipControl.TabIndex = ((int)(resources.GetObject("ipControl.TabIndex")));
			this.ipControl.Visible = ((bool)(resources.GetObject("ipControl.Visible")));
			// 
			// lbDestSeries
			// 
			this.lbDestSeries.AccessibleDescription = resources.GetString("lbDestSeries.AccessibleDescription");
			this.lbDestSeries.AccessibleName = resources.GetString("lbDestSeries.AccessibleName");
			this.lbDestSeries.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lbDestSeries.Anchor")));
			this.lbDestSeries.AutoSize = ((bool)(resources.GetObject("lbDestSeries.AutoSize")));
			this.lbDestSeries.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lbDestSeries.Dock")));
			this.lbDestSeries.Enabled = ((bool)(resources.GetObject("lbDestSeries.Enabled")));
			this.lbDestSeries.Font = ((System.Drawing.Font)(resources.GetObject("lbDestSeries.Font")));
			this.lbDestSeries.Image = ((System.Drawing.Image)(resources.GetObject("lbDestSeries.Image")));
			this.lbDestSeries.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lbDestSeries.ImageAlign")));
			this.lbDestSeries.ImageIndex = ((int)(resources.GetObject("lbDestSeries.ImageIndex")));
			this.lbDestSeries.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lbDestSeries.ImeMode")));
			this.lbDestSeries.Location = ((System.Drawing.Point)(resources.GetObject("lbDestSeries.Location")));
			this.lbDestSeries.Name = "lbDestSeries";
			this.lbDestSeries.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lbDestSeries.RightToLeft")));
			this.lbDestSeries.Size = ((System.Drawing.Size)(resources.GetObject("lbDestSeries.Size")));
			this.lbDestSeries.TabIndex = ((int)(resources.GetObject("lbDestSeries.TabIndex")));
			this.lbDestSeries.Text = resources.GetString("lbDestSeries.Text");
			this.lbDestSeries.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lbDestSeries.TextAlign")));
			this.lbDestSeries.Visible = ((bool)(resources.GetObject("lbDestSeries.Visible")));
			// 
			// rdXGK
			// 
			this.rdXGK.AccessibleDescription = resources.GetString("rdXGK.AccessibleDescription");
			this.rdXGK.AccessibleName = resources.GetString("rdXGK.AccessibleName");
			this.rdXGK.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("rdXGK.Anchor")));
			this.rdXGK.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("rdXGK.Appearance")));
			this.rdXGK.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("rdXGK.BackgroundImage")));
			this.rdXGK.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("rdXGK.CheckAlign")));
			this.rdXGK.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("rdXGK.Dock")));
			this.rdXGK.Enabled = ((bool)(resources.GetObject("rdXGK.Enabled")));
			this.rdXGK.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("rdXGK.FlatStyle")));
			this.rdXGK.Font = ((System.Drawing.Font)(resources.GetObject("rdXGK.Font")));
			this.rdXGK.Image = ((System.Drawing.Image)(resources.GetObject("rdXGK.Image")));
			this.rdXGK.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("rdXGK.ImageAlign")));
			this.rdXGK.ImageIndex = ((int)(resources.GetObject("rdXGK.ImageIndex")));
			this.rdXGK.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("rdXGK.ImeMode")));
			this.rdXGK.Location = ((System.Drawing.Point)(resources.GetObject("rdXGK.Location")));
			this.rdXGK.Name = "rdXGK";
			this.rdXGK.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("rdXGK.RightToLeft")));
			this.rdXGK.Size = ((System.Drawing.Size)(resources.GetObject("rdXGK.Size")));
			this.rdXGK.TabIndex = ((int)(resources.GetObject("rdXGK.TabIndex")));
			this.rdXGK.Text = resources.GetString("rdXGK.Text");
			this.rdXGK.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("rdXGK.TextAlign")));
			this.rdXGK.Visible = ((bool)(resources.GetObject("rdXGK.Visible")));
			// 
			// rdXGIXGR
			// 
			this.rdXGIXGR.AccessibleDescription = resources.GetString("rdXGIXGR.AccessibleDescription");
			this.rdXGIXGR.AccessibleName = resources.GetString("rdXGIXGR.AccessibleName");
			this.rdXGIXGR.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("rdXGIXGR.Anchor")));
			this.rdXGIXGR.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("rdXGIXGR.Appearance")));
			this.rdXGIXGR.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("rdXGIXGR.BackgroundImage")));
			this.rdXGIXGR.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("rdXGIXGR.CheckAlign")));
			this.rdXGIXGR.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("rdXGIXGR.Dock")));
			this.rdXGIXGR.Enabled = ((bool)(resources.GetObject("rdXGIXGR.Enabled")));
			this.rdXGIXGR.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("rdXGIXGR.FlatStyle")));
			this.rdXGIXGR.Font = ((System.Drawing.Font)(resources.GetObject("rdXGIXGR.Font")));
			this.rdXGIXGR.Image = ((System.Drawing.Image)(resources.GetObject("rdXGIXGR.Image")));
			this.rdXGIXGR.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("rdXGIXGR.ImageAlign")));
			this.rdXGIXGR.ImageIndex = ((int)(resources.GetObject("rdXGIXGR.ImageIndex")));
			this.rdXGIXGR.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("rdXGIXGR.ImeMode")));
			this.rdXGIXGR.Location = ((System.Drawing.Point)(resources.GetObject("rdXGIXGR.Location")));
			this.rdXGIXGR.Name = "rdXGIXGR";
			this.rdXGIXGR.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("rdXGIXGR.RightToLeft")));
			this.rdXGIXGR.Size = ((System.Drawing.Size)(resources.GetObject("rdXGIXGR.Size")));
			this.rdXGIXGR.TabIndex = ((int)(resources.GetObject("rdXGIXGR.TabIndex")));
			this.rdXGIXGR.Text = resources.GetString("rdXGIXGR.Text");
			this.rdXGIXGR.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("rdXGIXGR.TextAlign")));
			this.rdXGIXGR.Visible = ((bool)(resources.GetObject("rdXGIXGR.Visible")));
			// 
			// rdXBMXBC
			// 
			this.rdXBMXBC.AccessibleDescription = resources.GetString("rdXBMXBC.AccessibleDescription");
			this.rdXBMXBC.AccessibleName = resources.GetString("rdXBMXBC.AccessibleName");
			this.rdXBMXBC.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("rdXBMXBC.Anchor")));
			this.rdXBMXBC.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("rdXBMXBC.Appearance")));
			this.rdXBMXBC.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("rdXBMXBC.BackgroundImage")));
			this.rdXBMXBC.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("rdXBMXBC.CheckAlign")));
			this.rdXBMXBC.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("rdXBMXBC.Dock")));
			this.rdXBMXBC.Enabled = ((bool)(resources.GetObject("rdXBMXBC.Enabled")));
			this.rdXBMXBC.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("rdXBMXBC.FlatStyle")));
			this.rdXBMXBC.Font = ((System.Drawing.Font)(resources.GetObject("rdXBMXBC.Font")));
			this.rdXBMXBC.Image = ((System.Drawing.Image)(resources.GetObject("rdXBMXBC.Image")));
			this.rdXBMXBC.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("rdXBMXBC.ImageAlign")));
			this.rdXBMXBC.ImageIndex = ((int)(resources.GetObject("rdXBMXBC.ImageIndex")));
			this.rdXBMXBC.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("rdXBMXBC.ImeMode")));
			this.rdXBMXBC.Location = ((System.Drawing.Point)(resources.GetObject("rdXBMXBC.Location")));
			this.rdXBMXBC.Name = "rdXBMXBC";
			this.rdXBMXBC.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("rdXBMXBC.RightToLeft")));
			this.rdXBMXBC.Size = ((System.Drawing.Size)(resources.GetObject("rdXBMXBC.Size")));
			this.rdXBMXBC.TabIndex = ((int)(resources.GetObject("rdXBMXBC.TabIndex")));
			this.rdXBMXBC.Text = resources.GetString("rdXBMXBC.Text");
			this.rdXBMXBC.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("rdXBMXBC.TextAlign")));
			this.rdXBMXBC.Visible = ((bool)(resources.GetObject("rdXBMXBC.Visible")));
			// 
			// rdXEC
			// 
			this.rdXEC.AccessibleDescription = resources.GetString("rdXEC.AccessibleDescription");
			this.rdXEC.AccessibleName = resources.GetString("rdXEC.AccessibleName");
			this.rdXEC.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("rdXEC.Anchor")));
			this.rdXEC.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("rdXEC.Appearance")));
			this.rdXEC.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("rdXEC.BackgroundImage")));
			this.rdXEC.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("rdXEC.CheckAlign")));
			this.rdXEC.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("rdXEC.Dock")));
			this.rdXEC.Enabled = ((bool)(resources.GetObject("rdXEC.Enabled")));
			this.rdXEC.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("rdXEC.FlatStyle")));
			this.rdXEC.Font = ((System.Drawing.Font)(resources.GetObject("rdXEC.Font")));
			this.rdXEC.Image = ((System.Drawing.Image)(resources.GetObject("rdXEC.Image")));
			this.rdXEC.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("rdXEC.ImageAlign")));
			this.rdXEC.ImageIndex = ((int)(resources.GetObject("rdXEC.ImageIndex")));
			this.rdXEC.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("rdXEC.ImeMode")));
			this.rdXEC.Location = ((System.Drawing.Point)(resources.GetObject("rdXEC.Location")));
			this.rdXEC.Name = "rdXEC";
			this.rdXEC.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("rdXEC.RightToLeft")));
			this.rdXEC.Size = ((System.Drawing.Size)(resources.GetObject("rdXEC.Size")));
			this.rdXEC.TabIndex = ((int)(resources.GetObject("rdXEC.TabIndex")));
			this.rdXEC.Text = resources.GetString("rdXEC.Text");
			this.rdXEC.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("rdXEC.TextAlign")));
			this.rdXEC.Visible = ((bool)(resources.GetObject("rdXEC.Visible")));
			// 
			// label1
			// 
			this.label1.AccessibleDescription = resources.GetString("label1.AccessibleDescription");
			this.label1.AccessibleName = resources.GetString("label1.AccessibleName");
			this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("label1.Anchor")));
			this.label1.AutoSize = ((bool)(resources.GetObject("label1.AutoSize")));
			this.label1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("label1.Dock")));
			this.label1.Enabled = ((bool)(resources.GetObject("label1.Enabled")));
			this.label1.Font = ((System.Drawing.Font)(resources.GetObject("label1.Font")));
			this.label1.Image = ((System.Drawing.Image)(resources.GetObject("label1.Image")));
			this.label1.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label1.ImageAlign")));
			this.label1.ImageIndex = ((int)(resources.GetObject("label1.ImageIndex")));
			this.label1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("label1.ImeMode")));
			this.label1.Location = ((System.Drawing.Point)(resources.GetObject("label1.Location")));
			this.label1.Name = "label1";
			this.label1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("label1.RightToLeft")));
			this.label1.Size = ((System.Drawing.Size)(resources.GetObject("label1.Size")));
			this.label1.TabIndex = ((int)(resources.GetObject("label1.TabIndex")));
			this.label1.Text = resources.GetString("label1.Text");
			this.label1.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label1.TextAlign")));
			this.label1.Visible = ((bool)(resources.GetObject("label1.Visible")));
			// 
			// MachineLANControl
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.Add(this.rdXGK);
			this.Controls.Add(this.ipControl);
			this.Controls.Add(this.lbDestIpAddress);
			this.Controls.Add(this.bnDefault);
			this.Controls.Add(this.lbDestSeries);
			this.Controls.Add(this.rdXGIXGR);
			this.Controls.Add(this.rdXBMXBC);
			this.Controls.Add(this.rdXEC);
			this.Controls.Add(this.label1);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "MachineLANControl";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.ResumeLayout(false);
		}

		public override uint DoDataExchange(bool bSave)
		{
			DDX_Text(bSave, ipControl, string.Format("[node],{0}", "ipaddress"));
			// All four radios share the model key, and each stands for one code; for example,
			// rdXBMXBC corresponds to "0002".
			DDX_Radio(bSave, rdXGK, string.Format("[node],{0}", "model"), "0000");
			DDX_Radio(bSave, rdXGIXGR, string.Format("[node],{0}", "model"), "0001");
			DDX_Radio(bSave, rdXBMXBC, string.Format("[node],{0}", "model"), "0002");
			DDX_Radio(bSave, rdXEC, string.Format("[node],{0}", "model"), "0003");
			return 0;
		}

		private void bnDefault_Click(object sender, System.EventArgs e)
		{
			SetDefaultValue(true);
		}

		private void txDestIpAddress_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if( !((e.KeyChar >= '0' && e.KeyChar <= '9') || (e.KeyChar == '.') || (e.KeyChar == (char)8)) )
				e.Handled = true;
		}
    }
}

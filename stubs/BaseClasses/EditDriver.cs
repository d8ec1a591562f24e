// Stand-in for the host editor's driver SDK: the project data, the driver property and the
// settings pages that the host gives a driver. Plain working bodies, no real host behind them.
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using BradeVel.BaseClasses.EditDriver.TagData;

namespace BradeVel.BaseClasses.EditDriver
{
	public interface IDriverAPIs
	{
		object this[string key] { get; set; }
		uint StringToDeviceItem(ushort Model, string DeviceAddr, out byte[] DeviceItem, bool IsBit);
		uint DeviceItemToString(ushort Model, byte[] DeviceItem, out string DeviceAddr, bool IsBit);
	}

	/// <summary>The host's project data of one driver id, and the runtime's address conversion.</summary>
	public class ProjectDriverAPIs : IDriverAPIs
	{
		public static string Folder = Environment.CurrentDirectory;
		private static readonly string[] Areas = { "M", "A", "R", "W", "F", "K", "L", "N" };
		private const string Sizes = "XBWDL";
		private readonly Hashtable _Values = new Hashtable();
		private readonly string _Path;

		public ProjectDriverAPIs(uint DriverID)
		{
			_Path = Path.Combine(Folder, DriverID + ".settings");
		}

		public object this[string key]
		{
			get { return _Values[key]; }
			set { if (value == null) _Values.Remove(key); else _Values[key] = value.ToString(); }
		}

		public void Load()
		{
			if (!File.Exists(_Path)) return;
			foreach (string line in File.ReadAllLines(_Path))
			{
				int eq = line.IndexOf('=');
				if (eq > 0) _Values[line.Substring(0, eq)] = line.Substring(eq + 1);
			}
		}

		public void Save()
		{
			ArrayList lines = new ArrayList();
			foreach (DictionaryEntry e in _Values) lines.Add(e.Key + "=" + e.Value);
			lines.Sort();
			File.WriteAllLines(_Path, (string[])lines.ToArray(typeof(string)));
		}

		private static int AreaCode(string letter)
		{
			switch (letter) { case "I": return 128; case "Q": return 129; case "U": return 130; }
			return Array.IndexOf(Areas, letter);
		}

		private static string AreaLetter(int code)
		{
			switch (code) { case 128: return "I"; case 129: return "Q"; case 130: return "U"; }
			return code < Areas.Length ? Areas[code] : null;
		}

		public uint StringToDeviceItem(ushort Model, string DeviceAddr, out byte[] DeviceItem, bool IsBit)
		{
			DeviceItem = null;
			Match m = Regex.Match(DeviceAddr ?? "", @"^%([MARWFKLNIQU])([XBWDL])(\d+)$", RegexOptions.IgnoreCase);
			uint number;
			if (!m.Success || !uint.TryParse(m.Groups[3].Value, out number)) return 1;
			int size = Sizes.IndexOf(m.Groups[2].Value.ToUpper()) + 1;
			if ((size == 1) != IsBit) return 1;
			int area = AreaCode(m.Groups[1].Value.ToUpper());
			DeviceItem = new byte[8];
			DeviceItem[1] = (byte)size;
			BitConverter.GetBytes((ushort)area).CopyTo(DeviceItem, 2);
			BitConverter.GetBytes(number).CopyTo(DeviceItem, 4);
			return 0;
		}

		public uint DeviceItemToString(ushort Model, byte[] DeviceItem, out string DeviceAddr, bool IsBit)
		{
			DeviceAddr = null;
			if (DeviceItem == null || DeviceItem.Length < 8) return 1;
			string area = AreaLetter(BitConverter.ToUInt16(DeviceItem, 2));
			int size = DeviceItem[1];
			if (area == null || size < 1 || size > Sizes.Length || (size == 1) != IsBit) return 1;
			DeviceAddr = "%" + area + Sizes[size - 1] + BitConverter.ToUInt32(DeviceItem, 4);
			return 0;
		}
	}

	public interface IDriverProperty
	{
		DriverTagData NewDriverTagDataHelper();
		IDriverAPIs DriverAPIs(uint DriverID);
	}

	public interface IDriverControl
	{
		uint DoDataExchange(bool bSave);
	}

	public class DriverProperty : IDriverProperty
	{
		// One project data a driver id and project folder for the process.
		private static readonly Hashtable _APIs = new Hashtable();

		public uint MyPlcCode { get; set; }
		public bool UseUnicode { get; set; }

		public IDriverAPIs DriverAPIs(uint DriverID)
		{
			string key = Path.Combine(ProjectDriverAPIs.Folder, DriverID.ToString());
			ProjectDriverAPIs apis = (ProjectDriverAPIs)_APIs[key];
			if (apis == null)
			{
				apis = new ProjectDriverAPIs(DriverID);
				apis.Load();
				_APIs[key] = apis;
			}
			return apis;
		}

		public virtual IDriverControl NewGUI(uint DriverID, string Group) { return null; }
		public virtual uint InQuiry(uint DriverID, string Key) { return 0; }
		public virtual object GetPropertySummary(uint DriverID, string strKey) { return null; }
		public virtual object GetPropertyName(uint DriverID) { return null; }
		public virtual object GetPropertyMakerName(uint DriverID) { return null; }
		public virtual DriverTagData NewDriverTagDataHelper() { return new DriverTagData(MyPlcCode, UseUnicode, this); }
	}

	public class DriverControl : UserControl, IDriverControl
	{
		public enum ErrorCode : uint { SERR_NONE = 0, SERR_DATAEXCHANGE_FAIL, SERR_NOT_SAVE, STAG_WRONG_ADDRESS }

		protected IDriverAPIs m_api;
		protected Hashtable m_TitleTbl = new Hashtable();
		protected bool m_IsSummary;
		private readonly ArrayList _Summary = new ArrayList();
		private readonly ArrayList _Keys = new ArrayList();

		public event EventHandler Closed;

		public IDriverAPIs DriverAPIs { get { return m_api; } set { m_api = value; } }
		public string Group { get; set; }

		public virtual uint DoDataExchange(bool bSave) { return (uint)ErrorCode.SERR_NONE; }
		public virtual bool NeedObtainAddressName() { return false; }
		public virtual uint NotifyUsingAddressName(string plcName, AddressInformation[] informations) { return (uint)ErrorCode.SERR_NONE; }

		private void Exchanged(string key, string value)
		{
			if (!_Keys.Contains(key)) _Keys.Add(key);
			if (m_IsSummary && value != null) AddSummary((string)m_TitleTbl[key] ?? key, value);
		}

		public void DDX_Text(bool bSave, Control ctl, string key)
		{
			NumericUpDown ud = ctl as NumericUpDown;
			if (bSave)
				m_api[key] = ud != null ? (object)ud.Value : ctl.Text;
			else if (ud != null)
			{
				decimal value;
				if (decimal.TryParse(m_api[key] as string, out value))
					ud.Value = Math.Min(ud.Maximum, Math.Max(ud.Minimum, value));
			}
			else
				ctl.Text = (string)m_api[key] ?? "";
			Exchanged(key, ud != null ? ud.Value.ToString() : ctl.Text);
		}

		public void DDX_Radio(bool bSave, RadioButton rd, string key, string value)
		{
			if (bSave)
			{
				if (rd.Checked) m_api[key] = value;
			}
			else if (value == m_api[key] as string)
				rd.Checked = true;
			Exchanged(key, rd.Checked ? rd.Text : null);
		}

		public void DDX_Check(bool bSave, CheckBox ck, string key)
		{
			if (bSave)
				m_api[key] = ck.Checked ? "1" : "0";
			else
				ck.Checked = m_api[key] as string == "1";
			Exchanged(key, ck.Checked.ToString());
		}

		public object GetSummary()
		{
			_Summary.Clear();
			m_IsSummary = true;
			try { DoDataExchange(false); }
			finally { m_IsSummary = false; }
			return string.Join(Environment.NewLine, (string[])_Summary.ToArray(typeof(string)));
		}

		public void AddSummary(string title, string value)
		{
			_Summary.Add(title + ": " + value);
		}

		public void SetDefaultValue(bool bUpdate)
		{
			foreach (string key in _Keys) m_api[key] = null;
			if (bUpdate) DoDataExchange(false);
		}

		public Control ControlGet(string name)
		{
			Control[] found = Controls.Find(name, true);
			return found.Length > 0 ? found[0] : null;
		}

		public void ControlEnable(string name, bool enable)
		{
			ControlGet(name).Enabled = enable;
		}

		public void PerformClosed(object sender, EventArgs e)
		{
			if (Closed != null) Closed(sender, e);
		}

		// Lays out one labelled control a row, for the host's own pages.
		internal Control AddRow(string title, Control ctl, int row)
		{
			Controls.Add(new Label { Text = title, Location = new Point(8, 10 + row * 30), AutoSize = true });
			ctl.Location = new Point(160, 8 + row * 30);
			Controls.Add(ctl);
			return ctl;
		}
	}

	/// <summary>The host's LAN port page.</summary>
	public class PortLANControl : DriverControl
	{
		public enum enMode { NotUse, Use }

		private readonly RadioButton rdUDP = new RadioButton { Name = "rdUDP", Text = "UDP" };
		private readonly RadioButton rdTCP = new RadioButton { Name = "rdTCP", Text = "TCP" };

		public PortLANControl()
		{
			AddRow("Automatic port", new CheckBox { Name = "chAutoAlloc" }, 0);
			string[] names = { "udMyPort", "udTimeout", "udRetry", "udTxWait" };
			string[] titles = { "My port", "Timeout", "Retry", "Send wait" };
			for (int i = 0; i < names.Length; i++)
				AddRow(titles[i], new NumericUpDown { Name = names[i], Maximum = 65535 }, i + 1);
			AddRow("Protocol", rdUDP, 5);
			AddRow("", rdTCP, 6);
		}

		public enMode TcpMode { set { rdTCP.Checked = value == enMode.Use; } }
		public enMode UdpMode { set { rdUDP.Checked = value == enMode.Use; } }
	}

	/// <summary>The host's device page: an area and an address.</summary>
	public class DeviceControl : DriverControl
	{
		protected Hashtable m_Tbl;
		private string _Separator = "";
		private readonly ComboBox _Device = new ComboBox { Name = "ComboDeviceType", DropDownStyle = ComboBoxStyle.DropDownList };
		private readonly TextBox _Address = new TextBox { Name = "txAddress" };

		public DeviceControl()
		{
			AddRow("Device", _Device, 0);
			AddRow("Address", _Address, 1);
		}

		public virtual void ControlInitialize(string strGroup, UInt16 usModel, string strAddress) { }

		public void SetSeparator(string separator)
		{
			_Separator = separator;
		}

		public override uint DoDataExchange(bool bSave)
		{
			string device = string.Format("[{0}],device", Group), address = string.Format("[{0}],address", Group);
			if (bSave)
			{
				string pattern = @"^(\d+(" + Regex.Escape(_Separator) + @"\d+)?)?$";
				if (_Separator.Length == 0) pattern = @"^\d*$";
				if (!Regex.IsMatch(_Address.Text, pattern)) return (uint)ErrorCode.SERR_DATAEXCHANGE_FAIL;
				foreach (DictionaryEntry e in m_Tbl)
					if (e.Value.Equals(_Device.SelectedItem)) m_api[device] = e.Key;
				m_api[address] = _Address.Text;
				return (uint)ErrorCode.SERR_NONE;
			}
			int code;
			if (int.TryParse(m_api[device] as string, out code) && m_Tbl[code] != null)
				_Device.SelectedItem = m_Tbl[code];
			_Address.Text = (string)m_api[address] ?? "";
			return (uint)ErrorCode.SERR_NONE;
		}
	}

	public class IPControl : UserControl
	{
		private readonly TextBox _Box = new TextBox { Dock = DockStyle.Fill };

		public IPControl()
		{
			Controls.Add(_Box);
		}

		public override string Text { get { return _Box.Text; } set { _Box.Text = value; } }
	}

	/// <summary>One address that the project's screens use.</summary>
	public class AddressInformation
	{
		public string Name { get; set; }
	}

	/// <summary>Which tags of a tag data the project's screens use.</summary>
	public class UsingTagInfomation
	{
		private readonly ArrayList _Informations;

		public UsingTagInfomation(DriverTagData data, string plcName, AddressInformation[] informations)
		{
			_Informations = new ArrayList(informations ?? new AddressInformation[0]);
		}

		public bool IsUsing(TagInfo tag)
		{
			foreach (AddressInformation info in _Informations)
				if (info.Name == tag.Name) return true;
			return false;
		}

		public void SetTagName(ushort model, TagInfo tag, string newName)
		{
			for (int i = _Informations.Count - 1; i >= 0; i--)
			{
				AddressInformation info = (AddressInformation)_Informations[i];
				if (info.Name != tag.Name) continue;
				if (newName == null) _Informations.RemoveAt(i);
				else info.Name = newName;
			}
		}
	}

	public class EditDriverCtrl
	{
		public enum TagErrorID : uint { TAG_ERROR_NO = 0, TAG_ERROR_NAME, TAG_ERROR_SPACE, TAG_ERROR_ADDRESS }
	}
}

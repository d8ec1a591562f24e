// Stand-in for the host editor's driver SDK: the tag-file chooser of a node page.
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using BradeVel.BaseClasses.EditDriver.TagData;
using BradeVel.BaseClasses.EditDriver.TagData.Form;

namespace BradeVel.BaseClasses.EditDriver
{
	public class SelectTagControl : UserControl
	{
		public delegate bool DelegateCanEditTagData();

		protected GroupBox _TagDataGroupBox = new GroupBox { Name = "_TagDataGroupBox", Text = "Tag file", Location = new Point(0, 24), Size = new Size(320, 56), Enabled = false };
		protected ComboBox _SelectedTagDataList = new ComboBox { Name = "_SelectedTagDataList", DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(8, 20), Size = new Size(140, 21) };
		protected Button _NewButton = new Button { Name = "_NewButton", Text = "New", Location = new Point(156, 19) };
		protected Button _EditButton = new Button { Name = "_EditButton", Text = "Edit", Location = new Point(236, 19) };
		protected CheckBox _UseTagData = new CheckBox { Name = "_UseTagData", Text = "Use tag file", Location = new Point(0, 0), AutoSize = true };
		protected uint _MaxTagCount;
		protected DriverTagData _DrvTagData;
		private IDriverProperty _DrvProp;
		private UsingTagInfomation _UsingTagInfo;
		private readonly ArrayList _Files = new ArrayList();
		private readonly ArrayList _NewFiles = new ArrayList();

		public DelegateCanEditTagData CanEditTagData { get; set; }
		public EventHandler NewClicked { get; set; }
		public EventHandler EditClicked { get; set; }
		public EventHandler SelectedTagDataListSelectedIndexChange { get; set; }
		public EventHandler UseTagDataCheckedChange { get; set; }
		public bool ViewMode { get; set; }
		public ushort InitModel { get; set; }
		public ushort NewModel { get; set; }

		public SelectTagControl()
		{
			_TagDataGroupBox.Controls.AddRange(new Control[] { _SelectedTagDataList, _NewButton, _EditButton });
			Controls.AddRange(new Control[] { _UseTagData, _TagDataGroupBox });
			Size = new Size(330, 84);
			_UseTagData.CheckedChanged += delegate(object s, EventArgs e)
			{
				_TagDataGroupBox.Enabled = _UseTagData.Checked;
				if (UseTagDataCheckedChange != null) UseTagDataCheckedChange(s, e);
			};
			_SelectedTagDataList.SelectedIndexChanged += delegate(object s, EventArgs e)
			{
				if (SelectedTagDataListSelectedIndexChange != null) SelectedTagDataListSelectedIndexChange(s, e);
			};
			_NewButton.Click += OnNew;
			_EditButton.Click += OnEdit;
		}

		public void Initialize(uint MyPlcCode, uint MaxTagCount, IDriverProperty DrvProp)
		{
			_MaxTagCount = MaxTagCount;
			_DrvProp = DrvProp;
			_DrvTagData = DrvProp.NewDriverTagDataHelper();
			_DrvTagData.Load();
			_Files.Clear();
			_NewFiles.Clear();
			_SelectedTagDataList.Items.Clear();
			foreach (TagFile file in _DrvTagData.TagFiles.Values) AddFile(file);
			int index = _Files.IndexOf(_DrvTagData.TagFiles[InitModel]);
			_SelectedTagDataList.SelectedIndex = index;
			_UseTagData.Checked = index >= 0;
		}

		private void AddFile(TagFile file)
		{
			_Files.Add(file);
			_SelectedTagDataList.Items.Add(file.Name);
		}

		private TagFile SelectedFile
		{
			get { int i = _SelectedTagDataList.SelectedIndex; return i >= 0 ? (TagFile)_Files[i] : null; }
		}

		public bool UseTagData { get { return SelectedFile != null; } }
		public ushort GetSelectedTagModel() { return SelectedFile != null ? SelectedFile.Model : (ushort)0; }
		public bool ContainsModel(ushort model) { return _DrvTagData.TagFiles.ContainsKey(model); }
		public string TagDataTitleName { get { return _TagDataGroupBox.Text; } }
		public string SelectTagName { get { return SelectedFile != null ? SelectedFile.Name : ""; } }
		public void SetUsingTagInfo(UsingTagInfomation info) { _UsingTagInfo = info; }

		private void OnNew(object sender, EventArgs e)
		{
			if (NewClicked != null) NewClicked(this, e);
			TagFile file = _DrvTagData.MakeTagFile();
			file.Model = NewModel;
			file.Name = CreateNewTagDataName();
			string error = null;
			if (string.IsNullOrEmpty(file.Name) || !file.IsValidName(file.Name)) error = "MSG_TAGDATA_NAME_INVALID";
			else if (ContainsModel(NewModel)) error = "MSG_TAGDATA_MODEL_EXISTS";
			if (error != null)
			{
				MessageBox.Show(FindForm(), TagDef.GetString(error), Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			file.Modified = true;
			_DrvTagData.TagFiles[file.Model] = file;
			_NewFiles.Add(file);
			AddFile(file);
			_SelectedTagDataList.SelectedIndex = _Files.Count - 1;
		}

		private void OnEdit(object sender, EventArgs e)
		{
			if (CanEditTagData != null && !CanEditTagData()) return;
			if (EditClicked != null) EditClicked(this, e);
			TagFile file = SelectedFile;
			if (file == null) return;
			if (ViewMode)
			{
				TagMainInfoControl view = NewTagMainListContol();
				view.ViewMode = true;
				view.Initialize(_DrvProp, _DrvTagData, file, _UsingTagInfo);
				using (System.Windows.Forms.Form form = new System.Windows.Forms.Form { Text = file.Name, Size = new Size(640, 480) })
				{
					view.Dock = DockStyle.Fill;
					form.Controls.Add(view);
					form.ShowDialog(FindForm());
				}
				return;
			}
			using (TagMainInfoForm form = NewTagMainInfoForm())
			{
				form.Initialize(_DrvProp, _DrvTagData, file, _UsingTagInfo);
				form.ShowDialog(FindForm());
			}
			_SelectedTagDataList.Items[_SelectedTagDataList.SelectedIndex] = file.Name;
		}

		public void RemoveUnuseTagData()
		{
			foreach (TagFile file in _NewFiles)
			{
				if (_UseTagData.Checked && file == SelectedFile) continue;
				_DrvTagData.TagFiles.Remove(file.Model);
				int i = _Files.IndexOf(file);
				_Files.RemoveAt(i);
				_SelectedTagDataList.Items.RemoveAt(i);
			}
			_NewFiles.Clear();
		}

		public void SaveTagFile()
		{
			_DrvTagData.Save();
		}

		public int GetChangeStatus()
		{
			foreach (TagFile file in _DrvTagData.TagFiles.Values)
				if (file.Modified) return GetSelectedTagModel();
			return 0;
		}

		protected virtual TagMainInfoControl NewTagMainListContol() { return new TagMainInfoControl(); }
		protected virtual TagMainInfoForm NewTagMainInfoForm() { return new TagMainInfoForm(); }

		protected virtual string CreateNewTagDataName()
		{
			return string.Format(TagDef.GetString("TAGDATA_NAME_CANDIDATE"), 1);
		}
	}
}

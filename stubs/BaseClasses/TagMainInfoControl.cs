// Stand-in for the host editor's driver SDK: the body of the tag-file editor.
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using BradeVel.BaseClasses.EditDriver.TagData.Control.VirtualMode;
using BradeVel.BaseClasses.EditDriver.TagData.Form;
using BradeVel.UI.Control;

namespace BradeVel.BaseClasses.EditDriver.TagData
{
	public class TagMainInfoControl : UserControl
	{
		private const string AllTypes = "(all types)";
		protected Panel _TagDataNamePanel = new Panel { Dock = DockStyle.Top, Height = 32 };
		protected Label _TagDataNameTitle = new Label { Text = "Tag file name", Location = new Point(8, 8), AutoSize = true };
		protected internal TextBox _TagDataNameTxt = new TextBox { Name = "_TagDataNameTxt", Location = new Point(120, 5), Width = 200 };
		protected Panel _ButtonSetPanel = new Panel { Dock = DockStyle.Bottom, Height = 36 };
		protected Button _AddButton = new Button { Name = "_AddButton", Text = "Add", Location = new Point(8, 6) };
		protected Button _EditButton = new Button { Name = "_EditButton", Text = "Edit", Location = new Point(88, 6) };
		protected Button _DeleteButton = new Button { Name = "_DeleteButton", Text = "Delete", Location = new Point(168, 6) };
		protected Button _UpdateButton = new Button { Name = "_UpdateButton", Text = "Update", Location = new Point(248, 6) };
		protected Button _ImportButton = new Button { Name = "_ImportButton", Text = "Import", Location = new Point(328, 6) };
		protected CheckBox _FilterUsage = new CheckBox { Name = "_FilterUsage", Text = "Used only", Location = new Point(330, 6), AutoSize = true };
		protected ComboBox _FilterDataType = new ComboBox { Name = "_FilterDataType", DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(430, 4) };
		protected GroupBox _MainListGroup = new GroupBox { Text = "Tags", Dock = DockStyle.Fill };
		protected TagFile _TagFile;
		protected UsingTagInfomation _UsingTagInfo;
		protected TagListViewControl _TagListView;

		public bool ViewMode { get; set; }

		public TagMainInfoControl()
		{
			_TagDataNamePanel.Controls.AddRange(new System.Windows.Forms.Control[] { _TagDataNameTitle, _TagDataNameTxt, _FilterUsage, _FilterDataType });
			_ButtonSetPanel.Controls.AddRange(new System.Windows.Forms.Control[] { _AddButton, _EditButton, _DeleteButton, _UpdateButton, _ImportButton });
			Controls.AddRange(new System.Windows.Forms.Control[] { _MainListGroup, _TagDataNamePanel, _ButtonSetPanel });
			Size = new Size(640, 400);
			_AddButton.Click += delegate { if (OnAdd()) ShowTags(); };
			_EditButton.Click += delegate { if (OnEdit()) ShowTags(); };
			_DeleteButton.Click += delegate { if (OnDelete()) ShowTags(); };
			_UpdateButton.Click += delegate { ShowTags(); };
			_ImportButton.Click += delegate
			{
				using (TagImportForm form = NewTagImportForm())
				{
					form.Initialize(_TagFile);
					form.ShowDialog(FindForm());
				}
				ShowTags();
			};
			_FilterUsage.CheckedChanged += delegate { ShowTags(); };
			_FilterDataType.SelectedIndexChanged += delegate { ShowTags(); };
		}

		public virtual void Initialize(IDriverProperty dp, DriverTagData DrvTagData, TagFile File, UsingTagInfomation usingTagInfo)
		{
			_TagFile = File;
			_UsingTagInfo = usingTagInfo;
			_TagDataNameTxt.Text = File.Name;
			_TagListView = NewTagListViewControl();
			_TagListView.Dock = DockStyle.Fill;
			_TagListView.Initialize(File.DriverAPIs, File.Model);
			_MainListGroup.Controls.Add(_TagListView);
			_TagListView._TagListViewTab.SelectedIndexChanged += delegate { UpdateButtonEnabled(); };
			_TagListView._TagView.SelectedIndexChanged += delegate { UpdateButtonEnabled(); };
			foreach (TagInfo tag in File.AllTags) tag.SetUsingFlag(usingTagInfo != null && usingTagInfo.IsUsing(tag));
			ShowTags();
		}

		/// <summary>Fills the lists: scopes as parent rows, the tags that pass the filters under them.</summary>
		private void ShowTags()
		{
			if (_TagListView == null) return;
			string type = _FilterDataType.SelectedIndex > 0 ? (string)_FilterDataType.SelectedItem : null;
			ArrayList types = new ArrayList();
			TreeListView view = _TagListView._TagView;
			view.BeginUpdate();
			view.Items.Clear();
			Hashtable parents = new Hashtable();
			if (_TagFile.IsSuportScopeInfo)
				foreach (ScopeInfo scope in _TagFile.Scopes)
					view.Items.Add((TreeListViewItem)(parents[scope.HashKey] = new TreeListViewItem(new string[] { scope.Name }, null)));
			foreach (TagInfo tag in _TagFile.AllTags)
			{
				if (!types.Contains(tag.TypeName)) types.Add(tag.TypeName);
				if ((_FilterUsage.Checked && !tag.GetUsingFlag()) || (type != null && tag.TypeName != type)) continue;
				ArrayList cells = new ArrayList { tag.Name, tag.TypeName };
				string[] more = _TagListView.TagInfoToAdditionalViewItem(tag, AddressInfoToTagView(tag, _TagFile.GetAddressInfo(tag)));
				if (more != null) cells.AddRange(more);
				view.Items.Add(new TreeListViewItem((string[])cells.ToArray(typeof(string)), (TreeListViewItem)parents[tag.ScopeName.ToUpper()]));
			}
			view.EndUpdate();
			_TagListView.SortTags();
			_TagListView.ShowNames(_TagFile);
			if (_FilterDataType.Items.Count != types.Count + 1)
			{
				types.Sort();
				_FilterDataType.Items.Clear();
				_FilterDataType.Items.Add(AllTypes);
				_FilterDataType.Items.AddRange(types.ToArray());
				_FilterDataType.SelectedItem = type ?? AllTypes;
			}
			UpdateButtonEnabled();
		}

		private TagInfo SelectedTag()
		{
			foreach (TreeListViewItem item in _TagListView.SelectedTagInfo())
			{
				int scope = item.Parent == null ? 0 : _TagFile.GetScopeIndex(item.Parent.Text);
				TagInfo tag = scope < 0 ? null : _TagFile.GetTagInfo((ushort)scope, item.Text);
				if (tag != null) return tag;
			}
			return null;
		}

		private bool ShowEditTagForm(TagInfo tag)
		{
			using (EditTagForm form = NewEditTagForm())
			{
				form.Initialize(_TagFile, tag, _TagFile.DriverAPIs, tag != null);
				return form.ShowDialog(FindForm()) == DialogResult.OK;
			}
		}

		private bool OnAdd()
		{
			switch (_TagListView.GetCurrentPage())
			{
				case TAGLISTVIEW_PAGE_INFO.KIND.TAG: return ShowEditTagForm(null);
				case TAGLISTVIEW_PAGE_INFO.KIND.SCOPE: return AddScope();
			}
			return false;
		}

		private bool OnEdit()
		{
			switch (_TagListView.GetCurrentPage())
			{
				case TAGLISTVIEW_PAGE_INFO.KIND.TAG: TagInfo tag = SelectedTag(); return tag != null && ShowEditTagForm(tag);
				case TAGLISTVIEW_PAGE_INFO.KIND.SCOPE: return EditScope();
			}
			return EditDataType();
		}

		private bool OnDelete()
		{
			switch (_TagListView.GetCurrentPage())
			{
				case TAGLISTVIEW_PAGE_INFO.KIND.TAG: return DeleteTag();
				case TAGLISTVIEW_PAGE_INFO.KIND.SCOPE: return DeleteScope();
			}
			return DeleteDataType();
		}

		protected virtual TagListViewControl NewTagListViewControl() { return new TagListViewControl(); }
		protected virtual EditTagForm NewEditTagForm() { return new EditTagForm(); }
		protected virtual TagImportForm NewTagImportForm() { return new TagImportForm(); }
		protected virtual object AddressInfoToTagView(TagInfo tagInfo, object addressInfo) { return addressInfo; }
		protected virtual bool EditDataType() { return false; }
		protected virtual bool DeleteDataType() { return false; }
		protected virtual bool DeleteTag() { return false; }
		protected virtual bool AddScope() { return false; }
		protected virtual bool EditScope() { return false; }
		protected virtual bool DeleteScope() { return false; }

		protected virtual void UpdateButtonEnabled()
		{
			bool selected = _TagListView != null && _TagListView.SelectedTagInfo().Count > 0;
			_AddButton.Enabled = _ImportButton.Enabled = !ViewMode;
			_EditButton.Enabled = _DeleteButton.Enabled = !ViewMode && selected;
			_UpdateButton.Enabled = true;
		}

		protected bool DeleteTagInfo(TagInfo tagInfo) { return _TagFile.DeleteTagInfo(tagInfo); }

		protected bool NeedConfirmDelete(TagDataConfirmForm.TagDataDialogResult result)
		{
			return result != TagDataConfirmForm.TagDataDialogResult.YESALL && result != TagDataConfirmForm.TagDataDialogResult.NOALL;
		}

		protected bool CanDeleteTag(TagDataConfirmForm.TagDataDialogResult result)
		{
			return result == TagDataConfirmForm.TagDataDialogResult.YES || result == TagDataConfirmForm.TagDataDialogResult.YESALL;
		}
	}
}

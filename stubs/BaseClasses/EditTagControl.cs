// Stand-in for the host editor's driver SDK: the body of the add/edit tag dialog.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace BradeVel.BaseClasses.EditDriver.TagData.Control
{
	public class EditTagControl : UserControl
	{
		protected Label _TagNameTitle = new Label { Text = "Name", Location = new Point(8, 12), AutoSize = true };
		protected Label _DataTypeTitle = new Label { Text = "Data type", Location = new Point(8, 42), AutoSize = true };
		protected Label _ScopeNameTitle = new Label { Text = "Scope", Location = new Point(8, 72), AutoSize = true };
		protected TextBox _TagNameTxt = new TextBox { Name = "_TagNameTxt", Location = new Point(100, 8), Width = 200 };
		protected ComboBox _DataTypeList = new ComboBox { Name = "_DataTypeList", DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(100, 38), Width = 200 };
		protected ComboBox _ScopeList = new ComboBox { Name = "_ScopeList", DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(100, 68), Width = 200 };
		protected TagFile _TagFile;
		protected TagInfo _OldTagInfo;
		protected bool _EditMode;

		public EditTagControl()
		{
			Controls.AddRange(new System.Windows.Forms.Control[] { _TagNameTitle, _DataTypeTitle, _ScopeNameTitle, _TagNameTxt, _DataTypeList, _ScopeList });
		}

		public virtual void Initialize(TagFile tagFile, TagInfo tagInfo, IDriverAPIs DrvAPIs, bool EditMode)
		{
			_TagFile = tagFile;
			_OldTagInfo = tagInfo;
			_EditMode = EditMode;
			_DataTypeList.Items.AddRange(TagDataType.BaseDataTypeNames);
			foreach (TagDataType dataType in tagFile.DataTypes)
				if (!_DataTypeList.Items.Contains(dataType.Name)) _DataTypeList.Items.Add(dataType.Name);
			foreach (ScopeInfo scope in tagFile.Scopes) _ScopeList.Items.Add(scope.Name);
			if (EditMode && tagInfo != null)
			{
				_TagNameTxt.Text = tagInfo.Name;
				_DataTypeList.SelectedItem = tagInfo.TypeName;
				_ScopeList.SelectedItem = tagInfo.ScopeName;
			}
			else
			{
				_DataTypeList.SelectedIndex = 0;
				_ScopeList.SelectedIndex = 0;
			}
			UpdateAdditionalInfo();
		}

		protected virtual uint IsValidateAdditionalItem(TagInfo tagInfo, object addressInfo) { return 0; }
		protected virtual bool SetAdditionalInfo(TagInfo Info) { return true; }
		public virtual object GetAddressInfo(TagInfo Info) { return null; }
		protected virtual void UpdateAdditionalInfo() { }
		protected virtual uint AddTag(TagInfo tagInfo, object addressInfo) { return _TagFile.AddTagInfo(tagInfo, addressInfo); }

		private void ShowError(uint code)
		{
			string name = code == (uint)EditDriverCtrl.TagErrorID.TAG_ERROR_NAME ? "MSG_TAG_NAME_INVALID"
				: code == (uint)EditDriverCtrl.TagErrorID.TAG_ERROR_SPACE ? "MSG_TAG_SCOPE_INVALID" : "MSG_ERROR_INVALID_ADDRESS";
			MessageBox.Show(FindForm(), TagDef.GetString(name), FindForm().Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
		}

		/// <summary>Stores the tag as the fields give it; false (with a message) leaves everything as it was.</summary>
		internal bool Apply()
		{
			TagInfo info = _TagFile.NewTagInfoHelper();
			info.Name = _TagNameTxt.Text;
			info.TypeName = _DataTypeList.Text;
			info.ScopeName = _ScopeList.Text;
			object addressInfo = GetAddressInfo(info);
			uint ret = IsValidateAdditionalItem(info, addressInfo);
			if (ret != (uint)DriverControl.ErrorCode.SERR_NONE) { ShowError(ret); return false; }
			SetAdditionalInfo(info);
			object oldAddressInfo = null;
			if (_EditMode && _OldTagInfo != null)
			{
				info.SetUsingFlag(_OldTagInfo.GetUsingFlag());
				oldAddressInfo = _TagFile.GetAddressInfo(_OldTagInfo);
				_TagFile.DeleteTagInfo(_OldTagInfo);
			}
			ret = AddTag(info, addressInfo);
			if (ret == (uint)EditDriverCtrl.TagErrorID.TAG_ERROR_NO) return true;
			if (oldAddressInfo != null) _TagFile.AddTagInfo(_OldTagInfo, oldAddressInfo);
			ShowError(ret);
			return false;
		}
	}
}

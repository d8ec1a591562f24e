/*
 * Provides this driver's tag list panel on top of TagMainInfoControl. It supplies its own list
 * view, edit form and import form through the factory overrides. It turns stored byte-array
 * addresses into text through the tag file, and it deletes tags with a confirmation step for tags
 * that are in use. The series information given to the constructor is only handed on to each new
 * edit form. Scope and data type editing are turned off by returning false from those overrides.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using BradeVel.UI.Control;
using BradeVel.BaseClasses.EditDriver.TagData;
using BradeVel.BaseClasses.EditDriver.TagData.Form;
using BradeVel.BaseClasses.EditDriver.TagData.Control.VirtualMode;
using BradeVel.BaseClasses.EditDriver;
using BradeVel.Drivers.LS_XGTE.TagData.Form;

namespace BradeVel.Drivers.LS_XGTE.TagData.Control
{
	/// <summary>
	/// Summary description for LS_XGTE_TagMainInfoControl.
	/// </summary>
	public class LS_XGTE_TagMainInfoControl :
		TagMainInfoControl
	{
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Series information given to every LS_XGTE_EditTagForm that NewEditTagForm creates; it is
		/// not read anywhere else here.
		/// </summary>
		private ISeriesInformation m_iLS_XGTESeries = null;
		///// LS_XGTE_TagMainInfoControl 及 ISeriesInformation
		public LS_XGTE_TagMainInfoControl(ISeriesInformation LS_XGTESeries)
		{
			InitializeComponent();
			this.m_iLS_XGTESeries = LS_XGTESeries;
		}

		/// <summary> 
		/// 清除任何使用中的資源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary> 
		/// 此為設計工具支援所必須的方法 - 請勿使用程式碼編輯器
		/// 修改這個方法的內容。
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LS_XGTE_TagMainInfoControl));
			this._TagDataNamePanel.SuspendLayout();
			this._ButtonSetPanel.SuspendLayout();
			this._MainListGroup.SuspendLayout();
			this.SuspendLayout();
			// 
			// _FilterUsage
			// 
			resources.ApplyResources(this._FilterUsage, "_FilterUsage");
			// 
			// _FilterDataType
			// 
			resources.ApplyResources(this._FilterDataType, "_FilterDataType");
			// 
			// _TagDataNameTitle
			// 
			resources.ApplyResources(this._TagDataNameTitle, "_TagDataNameTitle");
			// 
			// LS_XGTE_TagMainInfoControl
			// 
			this.Name = "LS_XGTE_TagMainInfoControl";
			this._TagDataNamePanel.ResumeLayout(false);
			this._TagDataNamePanel.PerformLayout();
			this._ButtonSetPanel.ResumeLayout(false);
			this._MainListGroup.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		public override void Initialize(IDriverProperty dp, DriverTagData DrvTagData, TagFile File, UsingTagInfomation usingTagInfo)
		{
			base.Initialize(dp, DrvTagData, File, usingTagInfo);
			// Runs after base initialization so the list view exists, then sorts the tag list
			// ascending on column 0, the same sub-item DeleteTag reads as the tag name.
			_TagListView.TagViewComparer = new TreeListViewItemComparer[] {new TreeListViewItemComparer(SortOrder.Ascending, 0)};
		}

		#region 虛擬方法

		protected override TagListViewControl NewTagListViewControl()
		{
			return new LS_XGTE_TagListViewControl();
		}

		protected override EditTagForm NewEditTagForm()
		{			
			return new LS_XGTE_EditTagForm(m_iLS_XGTESeries);
		}

		protected override void UpdateButtonEnabled()
		{
			base.UpdateButtonEnabled();
			// Base rules are applied first and then adjusted for the visible page. On the tag
			// page, Add is enabled unless the control is in view mode, and Edit, Delete and Update
			// keep the base state. On any other page all four buttons are disabled.
			TAGLISTVIEW_PAGE_INFO.KIND kind = _TagListView.GetCurrentPage();

			if (kind == TAGLISTVIEW_PAGE_INFO.KIND.TAG)
			{
				if (!base.ViewMode)
				{
					_AddButton.Enabled = true;
				}
			}
			else
			{
				_AddButton.Enabled = false;
				_EditButton.Enabled = false;
				_DeleteButton.Enabled = false;
				_UpdateButton.Enabled = false;
			}
		}

		protected override object AddressInfoToTagView(TagInfo tagInfo, object addressInfo)
		{
			// addressInfo is the byte array stored for the tag. A null entry, or a nonzero return
			// from TAGAddressInfoToString, returns null and leaves the address cell empty.
			if(addressInfo == null) return null;
			byte[] AddrInfoByte = (byte[])addressInfo;
			LS_XGTE_TagFile lstagfile = (LS_XGTE_TagFile)_TagFile;
			// A Bit tag is shown in bit form, matching the bit flag used when parsing on import.
			Boolean IsBitAddress = tagInfo.Type == (uint)TagDataType.TypeID.Bit;
			string strAddressInfoTag;
			if (lstagfile.TAGAddressInfoToString(_TagFile.Model, AddrInfoByte, out strAddressInfoTag, IsBitAddress) !=0) //#19770-99 
			{
				return null;
			}
			
			return strAddressInfoTag;
		}

		protected override bool EditDataType()			//不需要實作
		{
			return false;
		}

		protected override bool DeleteDataType()		//不需要實作
		{
			return false;
		}
		
		protected override bool DeleteTag()
		{
			SelectedTreeListViewItemCollection tagViewTags = _TagListView.SelectedTagInfo();
			if (tagViewTags.Count == 0)
				return false;

			if (MessageBox.Show(FindForm(), LS_XGTE_TAG_Def.GetString("MSG_DELETE_TAG_FILE"), ParentForm.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
			{
				return false;
			}

			TagDataConfirmForm.TagDataDialogResult dialogResult = TagDataConfirmForm.TagDataDialogResult.UNDEFINED;
			// Becomes true once any tag is actually deleted; it is returned to tell the caller
			// that the file changed.
			bool selected = false;

			TreeListView view = _TagListView.GetTreeListView(TAGLISTVIEW_PAGE_INFO.KIND.TAG);
			// List view events stay suspended while tags are removed one by one, and the finally
			// block resumes them even if a deletion throws.
			view.SuspendEvent();
			try
			{
				foreach (TreeListViewItem tagViewTag in tagViewTags)
				{
					TreeListViewItem scopeItem = tagViewTag.Parent;
					string scopeName = string.Empty;

					// With scope support, a selected item without a parent is a scope row rather
					// than a tag, so it is skipped. Without scope support, the empty scope name is
					// looked up instead.
					if (_TagFile.IsSuportScopeInfo && scopeItem == null)
						continue;

					if (scopeItem != null)
					{
						scopeName = scopeItem.SubItems[0].ToString();
					}
					ushort scopeIndex = (ushort)_TagFile.GetScopeIndex(scopeName);
					TagInfo tagInfo = _TagFile.GetTagInfo(scopeIndex, tagViewTag.SubItems[0].ToString());
                    if(tagInfo != null)
                    {
                        if (tagInfo.GetUsingFlag())
                        {
                            // dialogResult is kept across loop iterations, so the answer given for
                            // one in-use tag is also passed to NeedConfirmDelete and CanDeleteTag
                            // for the tags that follow.
                            if (NeedConfirmDelete(dialogResult))
                            {
                                string message = string.Format(LS_XGTE_TAG_Def.GetString("MSG_DELETE_USING_TAG_FILE"), tagInfo.Name);
                                TagDataConfirmForm confirmdlg = new TagDataConfirmForm(ParentForm.Text, message, SystemIcons.Exclamation);
                                try
                                {
                                    // Events are resumed while the modal dialog is open and
                                    // suspended again once it closes.
                                    view.ResumeEvent();
                                    confirmdlg.ShowDialog(FindForm());
                                    view.SuspendEvent();
                                    dialogResult = confirmdlg.DlgResult;
                                }
                                finally
                                {
                                    if (confirmdlg != null)
                                        confirmdlg.Dispose();
                                }
                            }
                            if (!CanDeleteTag(dialogResult))
                            {
                                continue;	// 不能刪除就繼續下個標籤
                            }

                            // Before an in-use tag is deleted, _UsingTagInfo is given a null tag
                            // name for it.
                            _UsingTagInfo.SetTagName(_TagFile.Model, tagInfo, null);
                        }

                        if (base.DeleteTagInfo(tagInfo))
                        {
                            selected = true;
                        }
                    }
				}
			}
			finally
			{
				view.ResumeEvent();
			}

			return selected;	// 是否有修改過
		}

		protected override BradeVel.BaseClasses.EditDriver.TagData.Form.TagImportForm NewTagImportForm()
		{
			return new LS_XGTE_TagImportForm();
		}

		protected override bool AddScope()
		{
			return false;
		}
		
		protected override bool EditScope()
		{
			return false;
		}

		protected override bool DeleteScope()
		{
			return false;
		}
		#endregion
	}
}

/*
 * Adds two extra columns, address and comment, to the tag list view control inherited from the
 * virtual-mode base, for the LS_XGTE driver. InitializeComponent appends both column headers to
 * the tag view, and TagInfoToAdditionalViewItem fills their text for each tag. The four-argument
 * Initialize runs the base setup, then switches to the tag page.
 */
using System;
using System.Collections.Generic;
using BradeVel.BaseClasses.EditDriver;
using BradeVel.BaseClasses.EditDriver.TagData;
using BradeVel.BaseClasses.EditDriver.TagData.Control;
using System.Windows.Forms;

namespace BradeVel.Drivers.LS_XGTE.TagData.Control
{
	public class LS_XGTE_TagListViewControl : BradeVel.BaseClasses.EditDriver.TagData.Control.VirtualMode.TagListViewControl
	{
		#region ______ Component Designer generated code _____________________________________________

		private System.Windows.Forms.ColumnHeader _CommentCHeaderInTag;
		private System.Windows.Forms.ColumnHeader _AddressCHeaderInTag;
		private System.ComponentModel.Container components;

		public LS_XGTE_TagListViewControl()
		{
			InitializeComponent();
		}

		//Component overrides dispose to clean up the component list.
		protected override void Dispose( bool disposing )
		{
			if (disposing)
			{
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LS_XGTE_TagListViewControl));
			this._CommentCHeaderInTag = new System.Windows.Forms.ColumnHeader();
			this._AddressCHeaderInTag = new System.Windows.Forms.ColumnHeader();
			this._TagListViewTab.SuspendLayout();
			this._TagPage.SuspendLayout();
			this._DataTypePage.SuspendLayout();
			this._ScopePage.SuspendLayout();
			this.SuspendLayout();
			// 
			// _TagPage
			// 
			resources.ApplyResources(this._TagPage, "_TagPage");
			this._TagPage.UseVisualStyleBackColor = true;
			// 
			// _DataTypePage
			// 
			this._DataTypePage.UseVisualStyleBackColor = true;
			// 
			// _ScopePage
			// 
			this._ScopePage.UseVisualStyleBackColor = true;
			// 
			// _TagView
			// 
			this._TagView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this._AddressCHeaderInTag,
            this._CommentCHeaderInTag});
			// 
			// _DataTypeCHeaderInTag
			// 
			resources.ApplyResources(this._DataTypeCHeaderInTag, "_DataTypeCHeaderInTag");
			// 
			// _CommentCHeaderInTag
			// 
			resources.ApplyResources(this._CommentCHeaderInTag, "_CommentCHeaderInTag");
			// 
			// _AddressCHeaderInTag
			// 
			resources.ApplyResources(this._AddressCHeaderInTag, "_AddressCHeaderInTag");
			// 
			// LS_XGTE_TagListViewControl
			// 
			this.Name = "LS_XGTE_TagListViewControl";
			this._TagListViewTab.ResumeLayout(false);
			this._TagPage.ResumeLayout(false);
			this._DataTypePage.ResumeLayout(false);
			this._ScopePage.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region ______ BaseClasses on TagListViewControl functions ___________________________________
	
		//___________________________________________________________________________________________
		protected override string[] TagInfoToAdditionalViewItem(BradeVel.BaseClasses.EditDriver.TagData.TagInfo tagInfo, object addressInfo)
		{
			string address = addressInfo as string;	// can return 'NULL' when the type casting fails
			// When addressInfo is not a string, no extra cell text is produced and null is
			// returned.
			if (address == null)
			{
				return null;
			}
			
			// Cell order must follow the column order appended in InitializeComponent, which is
			// address first, then comment.
			string[] strAdditionalViewItem = {
												 address,
												 tagInfo.Comment
											 };
			return strAdditionalViewItem;
		}

		//___________________________________________________________________________________________
		public override void Initialize(BradeVel.BaseClasses.EditDriver.IDriverAPIs DrvAPIs, UInt16 model)
		{
			// This overload only forwards to the base and leaves the selected tab unchanged.
			base.Initialize(DrvAPIs, model);
		}

		public override void Initialize(BradeVel.BaseClasses.EditDriver.IDriverAPIs DrvAPIs, UInt16 model, bool[] isCheckedView, bool[] isSelectFamilyItems)
		{
			base.Initialize(DrvAPIs, model, isCheckedView, isSelectFamilyItems);
			// The tag page is always selected here, whatever view and family flags were passed in.
			_TagListViewTab.SelectedTab = GetTabPage(BradeVel.BaseClasses.EditDriver.TagData.Control.VirtualMode.TAGLISTVIEW_PAGE_INFO.KIND.eTAGPAGE);
		}
		#endregion
	}
}

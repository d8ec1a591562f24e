/*
 * Provides the tag selection control for this driver: the base control calls the overridden
 * factory methods to build a tag list control and an edit form, both bound to the shared
 * LS_XGTESeries instance. It also proposes an unused name for a new tag file. UseTag mirrors the
 * _UseTagData check box.
 */
using System;
using System.Data;

using System.Windows.Forms;

using BradeVel.BaseClasses.EditDriver;
using BradeVel.BaseClasses.EditDriver.TagData;

using BradeVel.Drivers.LS_XGTE;
using BradeVel.Drivers.LS_XGTE.TagData;
using BradeVel.Drivers.LS_XGTE.TagData.Control;
using BradeVel.Drivers.LS_XGTE.TagData.Form;

using BradeVel.BaseClasses.EditDriver.TagData.Control;
using BradeVel.BaseClasses.EditDriver.TagData.Form;

namespace BradeVel.Drivers.LS_XGTE
{
	public class LS_XGTE_SelectTagControl : BradeVel.BaseClasses.EditDriver.SelectTagControl
	{
		private System.ComponentModel.IContainer components;	

		public System.Windows.Forms.Label lblTagFile;
		/// <summary>
		/// 사용할 자원들을 정리합니다.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Designer components are released only on an explicit dispose; the base control is
			// disposed in either case.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// 디자이너 지원에 필요한 메서드입니다. 
		/// 이 메서드의 내용을 코드 편집기로 수정하지 마십시오.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LS_XGTE_SelectTagControl));
            this._TagDataGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // _SelectedTagDataList
            // 
            resources.ApplyResources(this._SelectedTagDataList, "_SelectedTagDataList");
            // 
            // _NewButton
            // 
            resources.ApplyResources(this._NewButton, "_NewButton");
            // 
            // _EditButton
            // 
            resources.ApplyResources(this._EditButton, "_EditButton");
            // 
            // _TagDataGroupBox
            // 
            resources.ApplyResources(this._TagDataGroupBox, "_TagDataGroupBox");
            // 
            // _UseTagData
            // 
            resources.ApplyResources(this._UseTagData, "_UseTagData");
            // 
            // LS_XGTE_SelectTagControl
            // 
            this.Name = "LS_XGTE_SelectTagControl";
            resources.ApplyResources(this, "$this");
            this._TagDataGroupBox.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

		#region 생성 / 소멸 처리

		public delegate void TagDialogClosedDelegate(object sender, EventArgs e);

		public LS_XGTE_SelectTagControl():
			base()
		{
			//
			// Windows Form 디자이너 지원에 필요합니다.
			//
			InitializeComponent();
		}

		#endregion


		#region 컨트롤 프로퍼티 정의 

		/// <summary>
		/// Setting this changes the check box state directly.
		/// </summary>
		public	bool	UseTag
		{
			get
			{
				return	_UseTagData.Checked;
			}
			set
			{
				_UseTagData.Checked = value;
			}
		}
		#endregion

		#region 가상 함수 재 정의

		// 태그 리스트 PLC 전용 컨트롤 생성
		protected	override	TagMainInfoControl	NewTagMainListContol()
		{
            return new LS_XGTE_TagMainInfoControl(LS_XGTESeries.Instance);
		}
		
		// 태그 편집 다이얼로그 생성
		protected	override	TagMainInfoForm NewTagMainInfoForm()
		{
			return	new	LS_XGTE_TagMainInfoForm(	LS_XGTESeries.Instance	);
		}

		protected	override	string	CreateNewTagDataName()
		{
			// Tries indices 1 through _MaxTagCount in order. If names for 1 and 2 already exist,
			// the name for 3 is returned.
			for (int i = 1; i <= _MaxTagCount; i++)
			{
				string strName = string.Format(TagDef.GetString("TAGDATA_NAME_CANDIDATE"), i);
				bool bExists = false;
				foreach(TagFile tagFile in _DrvTagData.TagFiles.Values)
				{
					// Both sides are upper-cased, so names differing only in case count as taken.
					if (tagFile.Name.ToUpper() == strName.ToUpper())
					{
						bExists = true;
						break;
					}
				}
				if (!bExists)
					return	strName;
			}
			// Reached when every candidate is taken or _MaxTagCount is below 1.
			return	string.Empty;
		}

		#endregion
	}
}

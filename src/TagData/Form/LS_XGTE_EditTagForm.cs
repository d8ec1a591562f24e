/*
 * Supplies this driver's tag edit dialog. The base EditTagForm does the dialog work; this subclass
 * keeps the series information from its constructor and passes it to the LS_XGTE_EditTagControl it
 * creates in NewEditTagControl.
 */
using System.Windows.Forms;
using System.ComponentModel;
using System.Resources;

using BradeVel.BaseClasses.EditDriver;
using BradeVel.UI.Control;
using BradeVel.BaseClasses.EditDriver.TagData;
using BradeVel.BaseClasses.EditDriver.TagData.Form;
using BradeVel.BaseClasses.EditDriver.TagData.Control;
using BradeVel.Drivers.LS_XGTE.TagData.Control;

namespace BradeVel.Drivers.LS_XGTE.TagData.Form
{
	/// <summary>
	/// Summary description for LS_XGTE_EditTagForm.
	/// </summary>
	public class LS_XGTE_EditTagForm : EditTagForm
	{
		/// <summary> 
		/// 設計工具所需的變數。
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		private ISeriesInformation m_iLS_XGTESeries;

		// 當指定 LS_XGTE_EditTagForm 及 SeriesInformation 時
		public LS_XGTE_EditTagForm(ISeriesInformation iLS_XGTESeries)
		{
			//
			// Windows Form 設計工具支援的必要項
			//
			InitializeComponent();
			
			this.m_iLS_XGTESeries = iLS_XGTESeries;
		}

		/// <summary>
		/// 清除任何使用中的資源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows Form 設計工具產生的程式碼
		/// <summary>
		/// 此為設計工具支援必須的方法 - 請勿使用程式碼編輯器修改
		/// 這個方法的內容。
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
		#endregion

		/// <summary>
		/// Each call builds a new editing control that carries the series information stored by the
		/// constructor.
		/// </summary>
		protected override EditTagControl NewEditTagControl()
		{
			return new LS_XGTE_EditTagControl(m_iLS_XGTESeries);
		}
	}
}

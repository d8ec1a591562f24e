/*
 * Tag main-info form that keeps the series information given to its constructor and builds its
 * main-info control from it.
 */
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;

using BradeVel.BaseClasses.EditDriver.TagData;
using BradeVel.BaseClasses.EditDriver.TagData.Control;
using BradeVel.BaseClasses.EditDriver.TagData.Form;
using BradeVel.Drivers.LS_XGTE.TagData.Control;
 
namespace BradeVel.Drivers.LS_XGTE.TagData.Form
{
	public class LS_XGTE_TagMainInfoForm : TagMainInfoForm
	{
		private System.ComponentModel.IContainer components;
        private ISeriesInformation m_iLS_XGTESeries;
		
		protected override void Dispose( bool disposing )
		{
			if(disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LS_XGTE_TagMainInfoForm));
			this._pnlOKCancel.SuspendLayout();
			this.SuspendLayout();
			// 
			// LS_XGTE_TagMainInfoForm
			// 
			resources.ApplyResources(this, "$this");
			this.Name = "LS_XGTE_TagMainInfoForm";
			this._pnlOKCancel.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		public LS_XGTE_TagMainInfoForm(ISeriesInformation iLS_XGTESeries) : base()
		{
			InitializeComponent();
            m_iLS_XGTESeries = iLS_XGTESeries;
		}

        /// <summary>
        /// The base form calls this factory, so the control it shows is the series-aware LS_XGTE
        /// one.
        /// </summary>
        protected override TagMainInfoControl NewTagMainInfoControl()
		{
            return new LS_XGTE_TagMainInfoControl(m_iLS_XGTESeries);
		}
	}
}

/*
 * Edits one Ethernet PLC node: the IP address, one of four series chosen by radio button, and for
 * some series a label file picked through an embedded select-tag control. The radio handlers set
 * _SelectModel, the series that the tag callbacks and saving compare against. Model codes keep the
 * label-file index in bits 8 and up, the 0x0080 tag flag, and the series in the low seven bits.
 * DoDataExchange(false) must run before a save, because loading reads the stored model and
 * initializes the tag control with the PLC code and driver property kept by the constructor.
 */
using System;
using System.Text;
using System.Windows.Forms;
using BradeVel.BaseClasses.EditDriver;
using System.Resources;
using System.Reflection;
using BradeVel.Drivers.LS_XGTE.TagData;
using BradeVel.Drivers.LS_XGTE.TagData.Control;


namespace BradeVel.Drivers.LS_XGTE
{
    public class MachineLANControl_TAG : DriverControl
    {
        public Button bnDefault;
        private System.Windows.Forms.Label lbDestIpAddress;
        private IPControl ipControl;
        
        // XGT 시리즈
        private System.Windows.Forms.Label lbDestSeries;
        private RadioButton rdXGK;
        private RadioButton rdXGIXGR;
        private RadioButton rdXBMXBC;
        private RadioButton rdXEC;
        private Label label1;

		/// <summary>
		/// Series codes stored in the node's model setting; values 0 to 3 match the radio codes,
		/// and LS_XGTE_SERIES_MAX equals XEC, so it is the last valid code, not a count.
		/// </summary>
		public enum PLC_SERIES : short
		{
            LS_XGTE_SERIES_XGK,
            LS_XGTE_SERIES_XGI_XGR,
            LS_XGTE_SERIES_XBM_XBC,
            LS_XGTE_SERIES_XEC,
            LS_XGTE_SERIES_MAX = LS_XGTE_SERIES_XEC,
		};

        //!/ 각 시리즈별 라벨파일 갯수를 Setting 하기위한 상수
        protected const uint LS_XGTE_LABEL_FILE_COUNT_MAX = 32;

        /// <summary>
        /// _MyPlcCode and _DrvProp are kept here and passed to the tag control when the model is
        /// loaded.
        /// </summary>
        private uint _MyPlcCode;          
		/// <summary>
		/// Follows the checked radio button and is the series used for every comparison and for
		/// each new tag model.
		/// </summary>
		protected PLC_SERIES _SelectModel; 
        /// <summary>
        /// Holds the full model code read on load; on save it is compared with the chosen model to
        /// decide whether the tag control's change status is stored instead.
        /// </summary>
        protected ushort _InitModel;      
        protected ushort _CurrentModel;
        private IDriverProperty _DrvProp;

        //!/ LS_XGTE_TAG_SUPPORT_MASK는 이전 버전의 라벨 파일을 구분하기 위한 상수
        public const int LS_XGTE_TAG_SUPPORT_MASK = 0x0080;
        /// <summary>
        /// Keeps the low seven series bits of a model code: 0x0181 gives 0x01.
        /// </summary>
        public const int LS_XGTE_TAG_SERIES_MASK = 0x007F;

        private LS_XGTE_SelectTagControl _SelectTagControl;

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Labels get their text from resources in InitializeComponent, so the title table entries
        /// must be read after it runs.
        /// </summary>
        public MachineLANControl_TAG(IDriverProperty DrvProp, uint MyPlcCode)
            : base()
        {
            InitializeComponent();
            Group = "guimachinelan";
            m_TitleTbl[string.Format("[node],{0}", "model")] = lbDestSeries.Text;
            m_TitleTbl[string.Format("[node],{0}", "ipaddress")] = lbDestIpAddress.Text;

            // The tag control calls back here to get the model for a new label file and to ask
            // whether editing is allowed.
            _SelectTagControl.NewClicked += new EventHandler(NewClicked);
            _SelectTagControl.CanEditTagData = new SelectTagControl.DelegateCanEditTagData(CanEditTagData);

            _DrvProp = DrvProp;
            _MyPlcCode = MyPlcCode;
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
            // The closed notification is raised after base disposal, on both the disposing and the
            // finalizer path.
            base.PerformClosed(this, new EventArgs());
        }
        #region Windows 폼 디자이너에서 생성한 코드

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MachineLANControl_TAG));
            this.lbDestIpAddress = new System.Windows.Forms.Label();
            this.bnDefault = new System.Windows.Forms.Button();
            this.lbDestSeries = new System.Windows.Forms.Label();
            this.rdXGK = new System.Windows.Forms.RadioButton();
            this.rdXGIXGR = new System.Windows.Forms.RadioButton();
            this.rdXBMXBC = new System.Windows.Forms.RadioButton();
            this.rdXEC = new System.Windows.Forms.RadioButton();
            this.label1 = new System.Windows.Forms.Label();
            this._SelectTagControl = new BradeVel.Drivers.LS_XGTE.LS_XGTE_SelectTagControl();
            this.ipControl = new BradeVel.BaseClasses.EditDriver.IPControl();
            this.SuspendLayout();
            // 
            // bnDefault
            // 
            resources.ApplyResources(this.bnDefault, "bnDefault");
            this.bnDefault.Name = "bnDefault";
            this.bnDefault.Click += new System.EventHandler(this.bnDefault_Click);
            // 
            // lbDestIpAddress
            // 
            resources.ApplyResources(this.lbDestIpAddress, "lbDestIpAddress");
            this.lbDestIpAddress.Name = "lbDestIpAddress";
            // 
            // lbDestSeries
            // 
            resources.ApplyResources(this.lbDestSeries, "lbDestSeries");
            this.lbDestSeries.Name = "lbDestSeries";
            // 
            // rdXGK
            // 
            resources.ApplyResources(this.rdXGK, "rdXGK");
            this.rdXGK.Name = "rdXGK";
            this.rdXGK.CheckedChanged += new System.EventHandler(this.rdXGK_CheckedChanged);
            // 
            // rdXGIXGR
            // 
            resources.ApplyResources(this.rdXGIXGR, "rdXGIXGR");
            this.rdXGIXGR.Name = "rdXGIXGR";
            this.rdXGIXGR.CheckedChanged += new System.EventHandler(this.rdXGIXGR_CheckedChanged);
            // 
            // rdXBMXBC
            // 

            resources.ApplyResources(this.rdXBMXBC, "rdXBMXBC");
            this.rdXBMXBC.Name = "rdXBMXBC";
            this.rdXBMXBC.CheckedChanged += new System.EventHandler(this.rdXBMXBC_CheckedChanged);
            // 
            // rdXEC
            // 
            resources.ApplyResources(this.rdXEC, "rdXEC");
            this.rdXEC.Name = "rdXEC";
            this.rdXEC.CheckedChanged += new System.EventHandler(this.rdXEC_CheckedChanged);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // _SelectTagControl
            // 
            this._SelectTagControl.CanEditTagData = null;
            this._SelectTagControl.EditClicked = null;
            resources.ApplyResources(this._SelectTagControl, "_SelectTagControl");
            this._SelectTagControl.Name = "_SelectTagControl";
            this._SelectTagControl.NewClicked = null;
            this._SelectTagControl.SelectedTagDataListSelectedIndexChange = null;
            this._SelectTagControl.UseTag = false;
            this._SelectTagControl.UseTagDataCheckedChange = null;
            this._SelectTagControl.ViewMode = false;
            // 
            // ipControl
            // 
            resources.ApplyResources(this.ipControl, "ipControl");
            this.ipControl.Name = "ipControl";
            // 
            // MachineLANControl_TAG
            // 
            this.Controls.Add(this._SelectTagControl);
            this.Controls.Add(this.rdXGK);
            this.Controls.Add(this.ipControl);
            this.Controls.Add(this.lbDestIpAddress);
            this.Controls.Add(this.bnDefault);
            this.Controls.Add(this.lbDestSeries);
            this.Controls.Add(this.rdXGIXGR);
            this.Controls.Add(this.rdXBMXBC);
            this.Controls.Add(this.rdXEC);
            this.Controls.Add(this.label1);
            resources.ApplyResources(this, "$this");
            this.Name = "MachineLANControl";
            this.ResumeLayout(false);

        }
		#endregion

        //////////////////////////////////// Dialog Data exchange function ///////////////////////////
        public override uint DoDataExchange(bool bSave)
        {
            // The IP address is exchanged first, so it has already moved when a failed tag
            // exchange returns SERR_DATAEXCHANGE_FAIL.
            DDX_Text(bSave, ipControl, string.Format("[node],{0}", "ipaddress"));
            if (DDX_SelectedTag(bSave) == false)
            {
                return (uint)DriverControl.ErrorCode.SERR_DATAEXCHANGE_FAIL;
            }
            return (uint)ErrorCode.SERR_NONE;
        }
        private void bnDefault_Click(object sender, System.EventArgs e)
        {
            SetDefaultValue(true);
        }

        #region TagData Process
        private void NewClicked(object sender, EventArgs e)
        {//!/ '새로 만들기' Button 클릭 
            _SelectTagControl.NewModel = GetNewTagModel();   
		}

        /// <summary>
        /// Editing is allowed only when a label file is selected and its series nibble matches the
        /// current series; a mismatch also shows the warning from IsSamePLCType.
        /// </summary>
        private bool CanEditTagData()
        {//!/ '수정' button 가능성 검사
            if (_SelectTagControl.UseTagData)
            {
                //!/ 라벨 파일 선택 상태에서는 선택된 라벨 파일의 모델을 조사한다.
                ushort TagDataModel = _SelectTagControl.GetSelectedTagModel();
                ushort thisModel = GetPlcTypeModel();
                return IsSamePLCType(TagDataModel, thisModel);
            }
            return false;
        }

        private ushort GetNewTagModel()
        {//!/ 새로 만들 라벨 프로젝트의 모델을 계산
            ushort newTagModel = 0;
            ushort thisModel = GetPlcTypeModel();

            // For XGI/XGR (1), index 1 gives 0x0100 + 1 + 0x80 = 0x0181; if the tag control
            // already has that model, index 2 gives 0x0281, and so on up to index 32.
            for (ushort i = 0x1; i <= LS_XGTE_LABEL_FILE_COUNT_MAX; i++)
            {
                newTagModel = (ushort)((i << 8)
                               + thisModel
                               + LS_XGTE_TAG_SUPPORT_MASK);
                if (_SelectTagControl.ContainsModel(newTagModel) == false)
                {//!/ 동일 모델이 없으면 새로운 모델로 채택
                    return newTagModel;
                }
            }
            // When all 32 indexes are taken, the bare series code comes back without the tag flag.
            return thisModel;
        }
        #endregion

        #region PLC Selection		   
        /// <summary>
        /// Lets through digits (codes 48 to 57), '.' and backspace (8); any other key is marked
        /// handled, so it is dropped.
        /// </summary>
        private void txDestIpAddress_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            if (((int)e.KeyChar >= 48) && ((int)e.KeyChar <= 57))
            {
                //Do nothing
            }
            else if (e.KeyChar == '.' || e.KeyChar == (char)8)
            {
                //Do nothing
            }
            else
            {
                e.Handled = true;
            }
        }
        /// <summary>
        /// XGK and XBM/XBC switch label files off and disable the tag control; XGI/XGR and XEC only
        /// enable it and leave UseTag as it was.
        /// </summary>
        private void rdXGK_CheckedChanged(object sender, System.EventArgs e)
        {
            if (rdXGK.Checked == true)
            {
                _SelectTagControl.UseTag = false;
                _SelectTagControl.Enabled = false;
                _SelectModel = PLC_SERIES.LS_XGTE_SERIES_XGK;
            }
        }
        private void rdXBMXBC_CheckedChanged(object sender, System.EventArgs e)
        {
            if (rdXBMXBC.Checked == true)
            {
                _SelectTagControl.UseTag = false;
                _SelectTagControl.Enabled = false;
                _SelectModel = PLC_SERIES.LS_XGTE_SERIES_XBM_XBC;
            }
        }

        private void rdXEC_CheckedChanged(object sender, System.EventArgs e)
        {
            if (rdXEC.Checked == true)
            {
                _SelectModel = PLC_SERIES.LS_XGTE_SERIES_XEC;
                _SelectTagControl.Enabled = true;
            }
        }
        private void rdXGIXGR_CheckedChanged(object sender, System.EventArgs e)
        {
            if (rdXGIXGR.Checked == true)
            {
                _SelectModel = PLC_SERIES.LS_XGTE_SERIES_XGI_XGR;
                _SelectTagControl.Enabled = true;
            }
        }
	
        /// <summary>
        /// Besides returning the series, it pushes it into the shared LS_XGTESeries instance, so
        /// each caller also updates that global selection.
        /// </summary>
        private ushort GetPlcTypeModel()
        {
            LS_XGTESeries.Instance.SetModel((ushort)_SelectModel);
            return ((ushort)_SelectModel);
        }

        private void SetPlcTypeModel(ushort model)
        {
            LS_XGTESeries.Instance.SetModel(model);
        }
        #endregion

        #region DDX/DDV
        private bool DDX_SelectedTag(bool bSave)
        {
            if (bSave)
            {
				// With a label file, the stored model becomes the file's full code; without one,
				// only the series radio code is written.
				ushort saveModel = (ushort)_SelectModel;
				if (_SelectTagControl.UseTag)
				{//!/ 라벨 파일 사용
                    if (_SelectTagControl.UseTagData)
                    {
                        ushort TagModel = _SelectTagControl.GetSelectedTagModel();

                        if (IsSamePLCType(TagModel, saveModel) == false)
                        {
                            return false;
                        }
						saveModel = TagModel;
					}
					else
					{
						// Label use with no selected file is rejected: the message is shown, focus
						// moves to the tag control and the save fails.
						string msg = LS_XGTE_TAG_Def.GetString("MSG_ERROR_LABELFILE_EMPTY");
						MessageBox.Show(FindForm(), msg, ParentForm.Text,
						MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						_SelectTagControl.Focus();
						return false;
					}
					_SelectTagControl.RemoveUnuseTagData();
					int nChangeStatus = _SelectTagControl.GetChangeStatus();
					// When the model is unchanged since load but the tag control reports changes,
					// the status number is stored under the model key; otherwise the model is
					// stored as four digits, 385 as "0385".
					if (_InitModel == saveModel && nChangeStatus != 0)
					{
						m_api[string.Format("[node],{0}", "model")] = nChangeStatus;
					}
					else if (_SelectTagControl.UseTagData)
					{
						m_api[string.Format("[node],{0}", "model")] = string.Format("{0:0000}", saveModel);
					}
					_SelectTagControl.SaveTagFile();
				}
				else
				{//!/ 라벨 파일 사용하지 않음
					// Unused tag data is still pruned and saved; then the checked radio writes its
					// code, "0000" to "0003".
					_SelectTagControl.RemoveUnuseTagData();
					_SelectTagControl.SaveTagFile();

					// XGK 시리즈
					DDX_Radio(bSave, rdXGK, string.Format("[node],{0}", "model"), "0000");
					DDX_Radio(bSave, rdXGIXGR, string.Format("[node],{0}", "model"), "0001");
					// XBM/XBC 시리즈
					DDX_Radio(bSave, rdXBMXBC, string.Format("[node],{0}", "model"), "0002");
					DDX_Radio(bSave, rdXEC, string.Format("[node],{0}", "model"), "0003");

				}
            }
            else
            {
                ushort model = 0x0;
                try
                {
                    // A missing or non-numeric value falls back to 0, which loads as XGK.
                    model = ushort.Parse((string)m_api[string.Format("[node],{0}", "model")]);
                }
                catch
                {
                    model = 0x0;
                }
                _InitModel = model;
                _CurrentModel = model;
                _SelectTagControl.InitModel = _InitModel;
                _SelectTagControl.NewModel = _CurrentModel; 
                // The tag control receives the loaded code as both its initial and its new model
                // before Initialize.
                _SelectTagControl.Initialize(_MyPlcCode, LS_XGTE_LABEL_FILE_COUNT_MAX, _DrvProp);
                
                if (model != 0)
                {
                    m_api[string.Format("[node],{0}", "model")] = model;
                }
				
				// For the radio exchange the setting briefly holds only the series bits, so "0385"
				// becomes 1 and checks XGI/XGR; the full code is written back as four digits after
				// the radios.
				m_api[string.Format("[node],{0}", "model")] = (model & LS_XGTE_TAG_SERIES_MASK);

				// XGK
				DDX_Radio(bSave, rdXGK, string.Format("[node],{0}", "model"), "0");
				DDX_Radio(bSave, rdXGIXGR, string.Format("[node],{0}", "model"), "1");
				// XBM/XBC
				DDX_Radio(bSave, rdXBMXBC, string.Format("[node],{0}", "model"), "2");
				DDX_Radio(bSave, rdXEC, string.Format("[node],{0}", "model"), "3");
				
				m_api[string.Format("[node],{0}", "model")] = string.Format("{0:0000}", model);
				// The shared series instance gets only the series bits, not the full code.
				SetPlcTypeModel((ushort)(model & LS_XGTE_TAG_SERIES_MASK));
            }
            // In summary mode, the selected label file is listed only while the tag control is
            // visible.
            if (m_IsSummary && _SelectTagControl.Visible)
            {
                AddSummary(_SelectTagControl.TagDataTitleName, _SelectTagControl.SelectTagName);
            }
            return true;
        }
		/// <summary>
		/// Only the low four bits are compared, so 0x0181 and 1 match; on mismatch a warning from
		/// the "&lt;namespace&gt;.String" resources is shown and false returned.
		/// </summary>
		private bool IsSamePLCType(ushort TagDataModel, ushort SelectedTypeModel)
        {
            if ((TagDataModel & 0x000f) != (SelectedTypeModel & 0x000f))
            {
		        string strBaseName = string.Format("{0}.String", this.GetType().Namespace);
                ResourceManager resManager = new ResourceManager(strBaseName, Assembly.GetExecutingAssembly());
                string strWarning = resManager.GetString("PLCTypeCollisionWarning");

                MessageBox.Show(FindForm(), strWarning, resManager.GetString("Title")
                    , MessageBoxButtons.OK, MessageBoxIcon.Warning);

                return false;
            }
            return true;
        }

		#endregion

        public override bool NeedObtainAddressName()
        {
            return true;
        }

        public override uint NotifyUsingAddressName(string plcName, AddressInformation[] informations)
        {
            // Address names reach the tag control through a new tag-data helper from the driver
            // property; the result is SERR_NOT_SAVE.
            _SelectTagControl.SetUsingTagInfo(new UsingTagInfomation(_DrvProp.NewDriverTagDataHelper(), plcName, informations));
            return (uint)ErrorCode.SERR_NOT_SAVE;
        }
    }
}

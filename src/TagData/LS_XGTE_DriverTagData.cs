/*
 * Driver tag data whose tag files are created with the series information given at construction.
 */
using System.Windows.Forms;
using BradeVel.BaseClasses.EditDriver.TagData;
using BradeVel.BaseClasses.EditDriver;
using BradeVel.Drivers.LS_XGTE.TagData.Form;

namespace BradeVel.Drivers.LS_XGTE.TagData
{
    public class LS_XGTE_DriverTagData : DriverTagData
    {
        private ISeriesInformation m_iLS_XGTESeries;
        public LS_XGTE_DriverTagData(uint MyPlcCode, bool UseUnicode, DriverProperty dp, ISeriesInformation iLS_XGTESeries) : base(MyPlcCode, UseUnicode, dp)
        {
            m_iLS_XGTESeries = iLS_XGTESeries;
        }
        /// <summary>
        /// Each new tag file gets the Unicode setting and the same series instance.
        /// </summary>
        public override TagFile NewTagFileHelper()
        {
            return new LS_XGTE_TagFile(_UseUnicode, m_iLS_XGTESeries);
        }
    }
}

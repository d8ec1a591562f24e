/*
 * Maps a selected PLC series to the device-name prefixes available for a tag data width. One
 * shared LS_XGTESeries object holds the current series. Callers set it with SetModel and then call
 * GetDeviceInfo. For two series that call hands off to a nested DeviceInformation class; for the
 * rest it returns false. The nested class fills an output array with ten prefix strings and writes
 * the same prefixes into a caller-supplied Hashtable under fixed integer keys. Because the series
 * is stored on the shared object, a SetModel call changes the result of every later GetDeviceInfo
 * call made through Instance.
 */
using System;
using System.Collections;
using BradeVel.BaseClasses;
using BradeVel.BaseClasses.EditDriver.TagData;

namespace BradeVel.Drivers.LS_XGTE
{
    /// <summary>
    /// Implements ISeriesInformation as a single shared object reached through Instance; the
    /// private constructor means no other instance can be created from outside the class.
    /// </summary>
    public class LS_XGTESeries : ISeriesInformation
    {
        /// <summary>
        /// Holds the shared instance; it stays null until Instance is first read, and is reused for
        /// all later reads.
        /// </summary>
        private static LS_XGTESeries m_pInstance;
        /// <summary>
        /// Series codes numbered 0 to 3 in declaration order; SetModel stores them and
        /// GetDeviceInfo switches on them.
        /// </summary>
        public enum PLC_SERIES : ushort
        {
            LS_XGTE_SERIES_XGK = 0,
            LS_XGTE_SERIES_XGI_XGR,
            LS_XGTE_SERIES_XBM_XBC,
            LS_XGTE_SERIES_XEC,
            /// <summary>
            /// Has the same value as LS_XGTE_SERIES_XEC (3), so it marks the highest code rather
            /// than a fourth series.
            /// </summary>
            LS_XGTE_SERIES_MAX = LS_XGTE_SERIES_XEC
        };
        /// <summary>
        /// Starts at 0, which is LS_XGTE_SERIES_XGK, until SetModel is called; with that value
        /// GetDeviceInfo returns false.
        /// </summary>
        protected PLC_SERIES _Series;

        private LS_XGTESeries()
        {
        }
        public static LS_XGTESeries Instance
        {
            get
            {
                if (m_pInstance == null)
                {
                    m_pInstance = new LS_XGTESeries();
                }
                return m_pInstance;
            }
        }
        public PLC_SERIES Series
        {
            get { return _Series; }
        }
        public ISeriesInformation SetModel(ushort usModel)
        {
            // Only the low four bits are kept, so 0x12 (18) becomes 2, LS_XGTE_SERIES_XBM_XBC;
            // results 4 to 15 are stored as enum values with no named member and fall to the
            // default branch in GetDeviceInfo.
            _Series = (PLC_SERIES)(usModel & 15);
            // Returns the same shared object so calls can be chained, for example
            // Instance.SetModel(m).GetDeviceInfo(...).
            return (this);
        }
        public ushort GetModel()
        {
            // Returns the masked value, so GetModel after SetModel(0x12) gives 2, not 18.
            return (ushort)_Series;
        }
        public bool GetDeviceInfo(TagDataType.TypeGroup Group, Hashtable DevTable, out string[] aDeviceNames)
        {
            aDeviceNames = null;
            DeviceInformation deviceInformation;
            // Chooses the prefix table from the stored series; only XGI_XGR and XEC have one.
            switch (_Series)
            {
                case PLC_SERIES.LS_XGTE_SERIES_XGI_XGR:
                    // A new helper is created on each call; the helpers keep no fields, so nothing
                    // carries over between calls.
                    deviceInformation = new LS_XGTE_XGI_XGR();
                    break;
                case PLC_SERIES.LS_XGTE_SERIES_XEC:
                    deviceInformation = new LS_XGTE_XEC();
                    break;
                // XBM_XBC, XGK and any unnamed value land here; the method returns false, leaves
                // aDeviceNames null and does not touch DevTable.
                case PLC_SERIES.LS_XGTE_SERIES_XBM_XBC:
                default:
                    return false;
            }
            // The helper assigns aDeviceNames and fills DevTable for the requested group.
            return deviceInformation.GetDeviceInfo(Group, DevTable, out aDeviceNames);
        }

        #region Internal Class
        /// <summary>
        /// Prefix tables for the XGI_XGR series; the prefix letters are the same for every group
        /// and only the final letter changes with the width.
        /// </summary>
        class LS_XGTE_XGI_XGR : DeviceInformation
        {
            #region DeviceInformation 멤버

            public bool GetDeviceInfo(TagDataType.TypeGroup Group, Hashtable DevTable, out string[] aDeviceNames)
            {
                // The final letter of each prefix follows the group: X for Bit, B for Byte, D for
                // DoubleWord, L for LongWord, and W for any other group.
                switch (Group)
                {
                    case TagDataType.TypeGroup.Bit:
                        {
                            // The array order (I, Q, M, W, F, K, L, R, A, U) differs from the key
                            // order used in DevTable below, so an array index cannot be used as a
                            // DevTable key.
                            aDeviceNames = new string[] {
                                "%IX", "%QX", "%MX", 
                                "%WX", "%FX", "%KX", 
                                "%LX", "%RX", 
                                "%AX", "%UX" };
                            // Keys 0 to 6 and 128 to 130 are written; an entry already at one of
                            // these keys is overwritten and all other keys are left as they are.
                            // The keys are boxed int values, so lookups must use int keys; a
                            // ushort or byte key would not match.
                            DevTable[0] = "%MX";
                            DevTable[1] = "%AX";
                            DevTable[2] = "%RX";
                            DevTable[3] = "%WX";
                            DevTable[4] = "%FX";
                            DevTable[5] = "%KX";
                            DevTable[6] = "%LX";
                            DevTable[128] = "%IX";
                            DevTable[129] = "%QX";
                            DevTable[130] = "%UX";
                        }
                        break;
                    case TagDataType.TypeGroup.Byte:
                        {
                            aDeviceNames = new string[] {
                                "%IB", "%QB", "%MB", 
                                "%WB", "%FB", "%KB", 
                                "%LB", "%RB", 
                                "%AB", "%UB" };
                            DevTable[0] = "%MB";
                            DevTable[1] = "%AB";
                            DevTable[2] = "%RB";
                            DevTable[3] = "%WB";
                            DevTable[4] = "%FB";
                            DevTable[5] = "%KB";
                            DevTable[6] = "%LB";
                            DevTable[128] = "%IB";
                            DevTable[129] = "%QB";
                            DevTable[130] = "%UB";
                        }
                        break;
                    case TagDataType.TypeGroup.DoubleWord:
                        {
                            aDeviceNames = new string[] {
                                "%ID", "%QD", "%MD", 
                                "%WD", "%FD", "%KD", 
                                "%LD", "%RD", 
                                "%AD", "%UD" };
                            DevTable[0] = "%MD";
                            DevTable[1] = "%AD";
                            DevTable[2] = "%RD";
                            DevTable[3] = "%WD";
                            DevTable[4] = "%FD";
                            DevTable[5] = "%KD";
                            DevTable[6] = "%LD";
                            DevTable[128] = "%ID";
                            DevTable[129] = "%QD";
                            DevTable[130] = "%UD";
                        }
                        break;
                    case TagDataType.TypeGroup.LongWord:
                        {
                            aDeviceNames = new string[] {
                                "%IL", "%QL", "%ML", 
                                "%WL", "%FL", "%KL", 
                                "%LL", "%RL", 
                                "%AL", "%UL" };
                            DevTable[0] = "%ML";
                            DevTable[1] = "%AL";
                            DevTable[2] = "%RL";
                            DevTable[3] = "%WL";
                            DevTable[4] = "%FL";
                            DevTable[5] = "%KL";
                            DevTable[6] = "%LL";
                            DevTable[128] = "%IL";
                            DevTable[129] = "%QL";
                            DevTable[130] = "%UL";
                        }
                        break;
                    // Catches every group not listed above, so an unlisted group gets the
                    // W-suffixed names instead of an error.
                    default:
                        {
                            aDeviceNames = new string[] {
                                "%IW", "%QW", "%MW", 
                                "%WW", "%FW", "%KW", 
                                "%LW", "%RW", 
                                "%AW", "%UW" };
                            DevTable[0] = "%MW";
                            DevTable[1] = "%AW";
                            DevTable[2] = "%RW";
                            DevTable[3] = "%WW";
                            DevTable[4] = "%FW";
                            DevTable[5] = "%KW";
                            DevTable[6] = "%LW";
                            DevTable[128] = "%IW";
                            DevTable[129] = "%QW";
                            DevTable[130] = "%UW";
                        }
                        break;
                }
                // Returns true for every group, because each branch assigns both outputs.
                return (true);
            }
            #endregion
        }
        /// <summary>
        /// Prefix tables for the XEC series; every group gives the same names and keys as
        /// LS_XGTE_XGI_XGR.
        /// </summary>
        class LS_XGTE_XEC : DeviceInformation
        {
            #region DeviceInformation 멤버

            public bool GetDeviceInfo(TagDataType.TypeGroup Group, Hashtable DevTable, out string[] aDeviceNames)
            {
                // Same group-to-suffix choice as in LS_XGTE_XGI_XGR: X, B, D, L, and W as the
                // fallback.
                switch (Group)
                {
                    case TagDataType.TypeGroup.Bit:
                        {
                            aDeviceNames = new string[] {
                                "%IX", "%QX", "%MX", 
                                "%WX", "%FX", "%KX", 
                                "%LX", "%RX", 
                                "%AX", "%UX" };
                            // Writes the same ten keys as the XGI_XGR table, so switching between
                            // these two series leaves DevTable with identical contents for a given
                            // group.
                            DevTable[0] = "%MX";
                            DevTable[1] = "%AX";
                            DevTable[2] = "%RX";
                            DevTable[3] = "%WX";
                            DevTable[4] = "%FX";
                            DevTable[5] = "%KX";
                            DevTable[6] = "%LX";
                            DevTable[128] = "%IX";
                            DevTable[129] = "%QX";
                            DevTable[130] = "%UX";
                        }
                        break;
                    case TagDataType.TypeGroup.Byte:
                        {
                            aDeviceNames = new string[] {
                                "%IB", "%QB", "%MB",
                                "%WB", "%FB", "%KB", 
                                "%LB", "%RB", 
                                "%AB", "%UB" };
                            DevTable[0] = "%MB";
                            DevTable[1] = "%AB";
                            DevTable[2] = "%RB";
                            DevTable[3] = "%WB";
                            DevTable[4] = "%FB";
                            DevTable[5] = "%KB";
                            DevTable[6] = "%LB";
                            DevTable[128] = "%IB";
                            DevTable[129] = "%QB";
                            DevTable[130] = "%UB";
                        }
                        break;
                    case TagDataType.TypeGroup.DoubleWord:
                        {
                            aDeviceNames = new string[] {
                                "%ID", "%QD", "%MD",
                                "%WD", "%FD", "%KD", 
                                "%LD", "%RD", 
                                "%AD", "%UD" };
                            DevTable[0] = "%MD";
                            DevTable[1] = "%AD";
                            DevTable[2] = "%RD";
                            DevTable[3] = "%WD";
                            DevTable[4] = "%FD";
                            DevTable[5] = "%KD";
                            DevTable[6] = "%LD";
                            DevTable[128] = "%ID";
                            DevTable[129] = "%QD";
                            DevTable[130] = "%UD";
                        }
                        break;
                    case TagDataType.TypeGroup.LongWord:
                        {
                            aDeviceNames = new string[] {
                                "%IL", "%QL", "%ML",
                                "%WL", "%FL", "%KL", 
                                "%LL", "%RL", 
                                "%AL", "%UL" };
                            DevTable[0] = "%ML";
                            DevTable[1] = "%AL";
                            DevTable[2] = "%RL";
                            DevTable[3] = "%WL";
                            DevTable[4] = "%FL";
                            DevTable[5] = "%KL";
                            DevTable[6] = "%LL";
                            DevTable[128] = "%IL";
                            DevTable[129] = "%QL";
                            DevTable[130] = "%UL";
                        }
                        break;
                    default:
                        {
                            aDeviceNames = new string[] {
                                "%IW", "%QW", "%MW",
                                "%WW", "%FW", "%KW", 
                                "%LW", "%RW", 
                                "%AW", "%UW" };
                            DevTable[0] = "%MW";
                            DevTable[1] = "%AW";
                            DevTable[2] = "%RW";
                            DevTable[3] = "%WW";
                            DevTable[4] = "%FW";
                            DevTable[5] = "%KW";
                            DevTable[6] = "%LW";
                            DevTable[128] = "%IW";
                            DevTable[129] = "%QW";
                            DevTable[130] = "%UW";
                        }
                        break;
                }
                // Always true, as in LS_XGTE_XGI_XGR.
                return true;
            }

            #endregion
        }
        #endregion        
    }
    #region ISeriesInformation
    /// <summary>
    /// Implemented by each nested per-series table class; the outer class picks one implementation
    /// from the stored series.
    /// </summary>
    public interface DeviceInformation
    {
        /// <summary>
        /// Implementations must assign aDeviceNames on every path, as the out parameter requires,
        /// and write the matching prefixes into DevTable.
        /// </summary>
        bool GetDeviceInfo(TagDataType.TypeGroup Group, Hashtable DevTable, out string[] aDeviceNames);
    }
    /// <summary>
    /// Series selection contract; SetModel returns the same object so a call to GetDeviceInfo can
    /// follow directly.
    /// </summary>
    public interface ISeriesInformation
    {
        /// <summary>
        /// The implementation here keeps only the low four bits of usModel.
        /// </summary>
        ISeriesInformation SetModel(ushort usModel);
        ushort GetModel();
        /// <summary>
        /// Returns false when the stored series has no prefix table; callers should check the
        /// result before using aDeviceNames.
        /// </summary>
        bool GetDeviceInfo(TagDataType.TypeGroup Group, Hashtable DevTable, out string[] aDeviceNames);
    }
    #endregion
}

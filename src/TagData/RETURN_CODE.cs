/*
 * Integer result codes for tag-file operations; callers compare against SUCCESS, which is zero.
 */
namespace BradeVel.Drivers.LS_XGTE.TagData
{
    public class RETURN_CODE
    {
        public const int SUCCESS = 0;
        public const int CANCEL = 1;
        public const int ERROR = -1;
        public const int DLL_NOT_FOUND = -2;
        public RETURN_CODE() { }
    }
}

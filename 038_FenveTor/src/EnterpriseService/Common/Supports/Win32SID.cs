/*
 * Plain data holder for a name, a SID string and a group flag.
 */
namespace FenveTor.EnterpriseService.Common.Supports
{
    public class Win32SID
    {
        public string Name { get; set; }
        public string Sid { get; set; }
        public bool IsGroup { get; set; }

        public Win32SID()
        {
        }
    }
}

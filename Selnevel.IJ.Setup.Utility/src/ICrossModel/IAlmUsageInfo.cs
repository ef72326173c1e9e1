/*
 * Extends IUsageInfo with a boolean IsAlmTagName check decided by the implementer.
 */
namespace Selnevel.IJ.Common.Utility.ICrossModel
{
    public interface IAlmUsageInfo :IUsageInfo
    {
        bool IsAlmTagName();
    }
}

/*
 * Update operations on a usage value: set it directly, compute it by function, or compute it only
 * once.
 */
namespace Selnevel.IJ.Common.Utility.ICrossModel
{
    public interface IUsageInfo
    {
        void UpdateByValue(object updateValue);
        void UpdateByFunc(object arg);
        void UpdateByFuncOnlyFirstTime(object arg);
    }
}

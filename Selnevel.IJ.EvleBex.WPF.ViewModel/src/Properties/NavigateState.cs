/*
 * Direction of a page visit; ActivityRegistrant records OnNext or OnBack, and Empty is the zero
 * default.
 */
namespace Selnevel.IJ.Common.ViewModel.Properties
{
    public enum NavigateState
    {
        Empty = 0,

        OnBack,

        OnNext
    }
}

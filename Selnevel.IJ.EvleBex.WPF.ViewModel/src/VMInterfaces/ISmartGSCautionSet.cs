/*
 * Contract for a caution made of message text and an image path.
 */
namespace Selnevel.IJ.EvleBex.WPF.ViewModel.VMInterfaces
{
    public interface ISmartGSCautionSet
    {
        string Message { get; set; }

        string ImagePath { get; set; }
    }
}

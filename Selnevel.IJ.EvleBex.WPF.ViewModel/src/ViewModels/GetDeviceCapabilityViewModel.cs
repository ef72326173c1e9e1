using System.Threading.Tasks;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.EvleBex.WPF.ViewModel.AppModelInterfaces;

namespace Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels
{
	/// <summary>
	/// GetDeviceCapability ViewModel
	/// </summary>
	public class GetDeviceCapabilityViewModel : EvleBexViewModelBase
	{
		/// <summary>The MS InitialSetup Use case</summary>
		private readonly IMSetupInitialSetupUseCase msInitialSetupUseCase;

		/// <summary>
		/// Contructor
		/// </summary>
		/// <param name="objectArgs">Vindow info data</param>
		public GetDeviceCapabilityViewModel(object[] objectArgs)
			: base(objectArgs)
		{
			this.msInitialSetupUseCase = this.ExtractAppUseCase<IMSetupInitialSetupUseCase>();

			this.StartupProcess = () => {
				// Capability is read first because the SmartGS support check below depends on it.
				// An unknown result is treated as unsupported.
				this.msInitialSetupUseCase.GetPrinterCapability();
				return this.msInitialSetupUseCase.IsSupportAppSmartGS() ?? false;
			};
		}

		/// <summary>
		/// Run When Navigated the View
		/// </summary>
		/// <returns>task object</returns>
		public override async Task OnNavigatedAsync()
		{
			await base.OnNavigatedAsync().ConfigureAwait(false);
			// Navigation continues automatically based on the startup result.
			this.AutoNavigateCommand.Execute();
		}
	}
}

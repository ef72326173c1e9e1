using System.Threading.Tasks;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.EvleBex.WPF.ViewModel.AppModelInterfaces;
using Selnevel.IJ.EvleBex.WPF.ViewModel.Properties;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.Common.Utility;

namespace Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels
{
	/// <summary>
	/// Apply EISR decision View Model
	/// </summary>
	public class InstallEISRDecisionViewModel : EvleBexViewModelBase
	{
		// Addon preparation usecase
		private readonly IMSetupAddonPreparationUseCase msAddonPreparationUseCase;

		/// <summary>
		/// EISR decision view model constructor
		/// </summary>
		/// <param name="objectArgs">object parameters</param>
		public InstallEISRDecisionViewModel(object[] objectArgs)
			: base(objectArgs)
		{
			// Extract the specific use case
			this.msAddonPreparationUseCase = this.ExtractAppUseCase<IMSetupAddonPreparationUseCase>();

			// Indicate that the function will be executed when page load
			this.StartupProcess = () => {
				// The result is also returned as the startup outcome that steers the following
				// navigation. The analytics event is sent only when no install is needed.
				var result = this.msAddonPreparationUseCase.IsNeedEIRInstall();
				if (!result)
				{
					CrossModelHandler.CollectAndSendGaEvent(ViewModelConstants.Eventname_eir_install);
				}

				return result;
			};
		}

		/// <summary>
		/// Execute this function when Navigate to this page.
		/// </summary>
		/// <returns>Task</returns>
		public override async Task OnNavigatedAsync()
		{
			// Declarative condition can jump when the returned value is false
			await base.OnNavigatedAsync().ConfigureAwait(false);
			this.AutoNavigateCommand.Execute();
		}
	}
}

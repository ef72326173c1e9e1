/*
 * Base for finish-screen view models. The constructor takes the add-on preparation use case from
 * the injected list. CreateShortcut later uses it to place one desktop shortcut and three
 * start-menu shortcuts, with display names from ViewModelResources.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Selnevel.IJ.EvleBex.WPF.ViewModel.AppModelInterfaces;
using Selnevel.IJ.EvleBex.WPF.ViewModel.Properties;

namespace Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels {
    /// <summary>
    /// 終了センターのViewModel基底クラス
    /// </summary>
    public abstract class FinishViewModelBase : ViewModelBase {

        /// <summary>
        /// 終了センターのViewModel基底クラスコンストラクタ
        /// </summary>
        /// <param name="windowHandler"></param>
        /// <param name="evlebexUseCaseList"></param>
        /// <param name="caller"></param>
        public FinishViewModelBase(object windowHandler, IEnumerable<object> evlebexUseCaseList, 
                                   [CallerFilePath] string caller = null)
            : base(windowHandler, evlebexUseCaseList, caller) {
            // Resolved once here, so every derived finish screen shares this one use case;
            // CreateShortcut calls into it directly, so it must have been found.
            MsUseCase = ExtractEvleBexUseCase<IMSetupAddonPreparationUseCase>();
        }

        /// <summary>
        /// ドメインオブジェクトの間に取り持つ役目のIMSetupUseCase
        /// </summary>
        protected IMSetupAddonPreparationUseCase MsUseCase { get; }

        /// <summary>
        /// ショートカットを作る
        /// </summary>
        public void CreateShortcut() {
            MsUseCase.CreateDesktopShortcut(ViewModelResources.DesktopShortString);

            // The web manual and learn-more entries share the manual folder name from
            // ViewModelResources.
            MsUseCase.CreateStartmenuShortcut(WebManualType.WEB_StartMenuManual,
                ViewModelResources.StartMenuManualFolderString,
                ViewModelResources.StartMenuWebManualString);

            MsUseCase.CreateStartmenuShortcut(WebManualType.WEB_StartMenuLearnMorePrinter,
                ViewModelResources.StartMenuManualFolderString,
                ViewModelResources.StartMenuLearnMorePrinterString);

            // Unlike the other entries, this folder name is a fixed literal, so changing
            // ViewModelResources does not affect it.
            MsUseCase.CreateStartmenuShortcut(WebManualType.WEB_StartMenuAppDL,
                "Selnevel Utilities",
                ViewModelResources.StartMenuAppDLString);
        }
    }
}

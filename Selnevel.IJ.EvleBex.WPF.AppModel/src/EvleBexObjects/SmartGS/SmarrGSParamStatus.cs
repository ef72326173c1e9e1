/*
 * Builds a printer status snapshot from a status parameter plus two lookup lists, turning a null
 * parameter into zeros and empty strings. Each ink entry is matched by color name against the
 * color list for its display name and image, and by status name against the status list for a
 * fallback image. The resulting ink list keeps the parameter's ink order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Selnevel.IJ.EvleBex.WPF.ViewModel.AppModelInterfaces.SmartGS;
using Selnevel.IJ.Setup.Core.ICoreHandlers.IIvecHandler;
using Selnevel.IJ.Setup.Core.ICoreObjects;
using Selnevel.IJ.Setup.Core.ICoreObjects.IXMLInfos.ISmartGS.IContentXMLData;

namespace Selnevel.IJ.EvleBex.WPF.AppModel.EvleBexObjects.SmartGS {
    internal class SmarrGSParamStatus : ISmartGSParamStatus {
        public double ProcessingMinuteString {
            get;
        }

        public int ProcessingRemainTime {
            get;
        }

        public int ProcessingTotalTime {
            get;
        }

        public string PrinterStatus { get; set; } = string.Empty;

        public string CurrentSupportCode { get; set; } = string.Empty;

        public List<ISmartGSInkInfoData> InkInfos { get; set; } = new List<ISmartGSInkInfoData>();

        public SmarrGSParamStatus(IParamSmartGsStatus parameter, List<IInkColorData> inkColorDataList, List<IInkStatusData> inkStatusDataList) {
            int time = parameter?.ProcessingRemain ?? 0;
            // Dividing by 60d keeps the fraction so Ceiling rounds up: 125 gives 2.08, then 3;
            // integer division would give 2; 0 stays 0.
            ProcessingMinuteString = Math.Ceiling(time/60d);
            ProcessingRemainTime = parameter?.ProcessingRemain ?? 0;
            ProcessingTotalTime = parameter?.ProcessingTotal ?? 0;
            PrinterStatus = parameter?.PrinterStatus ?? string.Empty;
            CurrentSupportCode = parameter?.CurrentSupportCode ?? string.Empty;

            foreach (var inkInfo in parameter?.InkInfo ?? Enumerable.Empty<IInkInfoData>()) {
                // A null color list stops the loop before any entry is added, so InkInfos stays
                // empty even when the status list is present.
                if (inkColorDataList == null) { 
                    break;
                }

                string imageStr = null;
                string imagePath = null;

                var inkColorData = inkColorDataList?.FirstOrDefault(data => inkInfo.InkColorName == data.InkName);

                if (inkColorData != null) {
                    imageStr = inkColorData?.InkShowName;

                    // Only the "set_ok" status takes the color's own image; any other status
                    // leaves imagePath null for the status lookup below.
                    if (inkInfo.InkStatus == "set_ok") {
                        imagePath = inkColorData.ImagePath;
                    }
                }

                // The ?? keeps a color image if one was set; otherwise the status list supplies
                // it, and with no match imagePath stays null, which SmartGSInkInfoData stores as
                // an empty string.
                imagePath = imagePath ?? inkStatusDataList?.FirstOrDefault(data => inkInfo.InkStatus == data.StatusName)?.ImagePath;

                InkInfos.Add(new SmartGSInkInfoData(inkInfo, imageStr, imagePath));
            }
        }
    }
}

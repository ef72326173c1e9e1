/*
 * Host-implemented analytics sender driven by CrossModelHandler: consent is set, then events are
 * sent, each with an optional parameter dictionary.
 */
using System.Collections.Generic;

namespace Selnevel.IJ.Common.Utility.ICrossModel
{
    public interface IAppAnalyzeHandler
    {
		#region GA

		bool IsCollectAvailable { get; }

		bool IsSendingAvailable { get; }

		void SetAppAnalyzeAgreement(bool isAgree);

        string GetUserLocaleCountryCode();

        void CollectAndSendEvent(string eventType);

        void CollectAndSendEvent(string eventType, Dictionary<string, object> eventParamDictionary);

        bool IsActive();

        #endregion
    }
}

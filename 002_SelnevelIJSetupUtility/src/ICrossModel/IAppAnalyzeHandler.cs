/*
 * Host-implemented analytics sender driven by CrossModelHandler: consent and a device-name
 * function are set, then screens and events are sent, each with an optional extra string.
 */
using System;

namespace Selnevel.IJ.Setup.Utility.ICrossModel
{
    public interface IAppAnalyzeHandler
    {
		#region GA

		void SetAppAnalyzeAgreement(bool isAgree);

        void SetTargetDeviceFunc(Func<string> func);

		void CollectAndSendScreen(string screen);

		void CollectAndSendScreen(string screen, string optStr);

        void CollectAndSendEvent(string eventType);

        void CollectAndSendEvent(string eventType, string optStr);

        #endregion
    }
}

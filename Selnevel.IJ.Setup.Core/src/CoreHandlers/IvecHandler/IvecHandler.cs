/*
 * Exchanges IVEC XML commands with one printer over the network route (ICnmpu2Wrapper, target is
 * an IP address) or the USB route (ICnmpu3Wrapper, target is a port name), chosen by T, and reads
 * reply values by tag path through ICnclxmlWrapper. Written after IvecCommunicationHandler: the
 * same control URL, request documents and open/write/read sequence, but the tags to read are
 * passed in (paths below param_set, see CoreConstants) and the try count, retry wait and the time
 * to re-read an empty reply come from IIvecSettingInfo. Each target in the list is tried in turn
 * until one answers.
 */
namespace Selnevel.IJ.Setup.Core.CoreHandlers.IvecHandler
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Globalization;
    using System.Linq;
    using System.Security;
    using System.Text;
    using System.Threading;
    using Selnevel.IJ.Common.Utility;
    using Selnevel.IJ.Setup.Core.ICoreHandlers.IIvecHandler;
    using Selnevel.IJ.Setup.Core.IDllWrappers;

    /// <summary>
    /// IVEC通信ハンドラ
    /// </summary>
    /// <typeparam name="T">ICnmpu2Wrapper または ICnmpu3Wrapper</typeparam>
    public class IvecHandler<T> : IIvecHandler where T : class
    {
        /// <summary>
        /// Both routes set this URL on every new handle before writing, so every request goes to
        /// the same endpoint.
        /// </summary>
        private const string CnmpuUrlControl = "/selnevel/ij/command2/port1";
        /// <summary>
        /// The service type fills the servicetype attribute of param_set in the request and is also
        /// part of the read path in Communicate, so a request and its read path always use the same
        /// value.
        /// </summary>
        private const string ServiceTypeDevice = "device";
        private const string ServiceTypePrint = "print";
        /// <summary>
        /// Bound to the ivec and vcn prefixes in IvecFormat; tag names in requests and in read
        /// paths carry these prefixes.
        /// </summary>
        private const string XmlnsIvec = "http://www.selnevel.com/ns/cmd/2008/07/common/";
        private const string XmlnsVcn = "http://www.selnevel.com/ns/cmd/2008/07/selnevel/";

        /// <summary>要求XML ({0}:operation, {1}:servicetype, {2}:param_set の中身)</summary>
        private const string IvecFormat =
            "<?xml version=\"1.0\" encoding=\"utf-8\" ?>" +
            "<cmd xmlns:ivec=\"" + XmlnsIvec + "\" xmlns:vcn=\"" + XmlnsVcn + "\">" +
            "<ivec:contents>" +
            "<ivec:operation>{0}</ivec:operation>" +
            "<ivec:param_set servicetype=\"{1}\">{2}</ivec:param_set>" +
            "</ivec:contents>" +
            "</cmd>";

        /// <summary>
        /// When this is null, IvecDataParse finds no tags, so every reply yields an empty
        /// dictionary.
        /// </summary>
        private readonly ICnclxmlWrapper cnclxmlWrapper;
        /// <summary>
        /// Exchange uses this field when it is set and only otherwise falls back to cnmpu3Wrapper.
        /// If the wrapper implements neither interface, every exchange fails.
        /// </summary>
        private readonly ICnmpu2Wrapper cnmpu2Wrapper;
        private readonly ICnmpu3Wrapper cnmpu3Wrapper;
        /// <summary>
        /// Tried in list order within each round. With an empty list, no round has a target, and
        /// Communicate returns false after all its tries and waits.
        /// </summary>
        private readonly List<string> targets;
        /// <summary>
        /// When null: one try, no wait, and a single read with no re-reading.
        /// </summary>
        private readonly IPrinterCommInfo commInfo;

        /// <summary>
        /// Initializes a new instance of the <see cref="IvecHandler{T}"/> class.
        /// </summary>
        /// <param name="cnclxmlWrapper">IVEC応答の解析ラッパー</param>
        /// <param name="cnmpuWrapper">通信ラッパー</param>
        /// <param name="targets">通信先 (IPアドレスまたはポート名)</param>
        /// <param name="ivecSettingInfo">通信設定</param>
        public IvecHandler(ICnclxmlWrapper cnclxmlWrapper, T cnmpuWrapper, List<string> targets, IIvecSettingInfo ivecSettingInfo)
        {
            this.cnclxmlWrapper = cnclxmlWrapper;
            this.targets = targets ?? new List<string>();
            // The as casts leave the field of the other route null.
            this.cnmpu2Wrapper = cnmpuWrapper as ICnmpu2Wrapper;
            this.cnmpu3Wrapper = cnmpuWrapper as ICnmpu3Wrapper;
            // Chosen by the declared type argument, not by the wrapper's runtime type. A concrete
            // class used as T gets the PU2 settings even if it implements ICnmpu3Wrapper.
            this.commInfo = typeof(T) == typeof(ICnmpu3Wrapper) ? ivecSettingInfo?.PU3IvecSettingInfo : ivecSettingInfo?.PU2IvecSettingInfo;
        }

        /// <inheritdoc/>
        public bool GetDeviceServiceStatus(List<string> ivecTagList, out Dictionary<string, List<string>> readDataListWithIvecTag, Predicate<Dictionary<string, List<string>>> filter = null)
        {
            // Get operations send an empty param_set. The tags are then read from the reply under
            // param_set servicetype="device".
            return this.GetValues("GetStatus", ServiceTypeDevice, ivecTagList, out readDataListWithIvecTag, filter);
        }

        /// <inheritdoc/>
        public bool GetPrintServiceStatus(List<string> ivecTagList, out Dictionary<string, List<string>> readDataListWithIvecTag, Predicate<Dictionary<string, List<string>>> filter = null)
        {
            // Same request as GetDeviceServiceStatus, but the print service type changes both the
            // request attribute and the read path.
            return this.GetValues("GetStatus", ServiceTypePrint, ivecTagList, out readDataListWithIvecTag, filter);
        }

        /// <inheritdoc/>
        public bool GetDeviceServiceConfiguration(List<string> ivecTagList, out Dictionary<string, List<string>> readDataListWithIvecTag, Predicate<Dictionary<string, List<string>>> filter = null)
        {
            return this.GetValues("GetConfiguration", ServiceTypeDevice, ivecTagList, out readDataListWithIvecTag, filter);
        }

        /// <inheritdoc/>
        public bool SetDeviceServiceConfiguration(string ivecTag, string value)
        {
            // No request is sent for a null or empty tag.
            if (string.IsNullOrEmpty(ivecTag))
            {
                return false;
            }

            // The tag path becomes nested elements: "vcn:a/vcn:b" with value v gives
            // <vcn:a><vcn:b>v</vcn:b></vcn:a>.
            var elements = ivecTag.Split('/');
            var body = new StringBuilder();
            foreach (var element in elements)
            {
                body.Append('<').Append(element).Append('>');
            }

            // Only the value is escaped. Element names are appended as given, so each part of the
            // tag path must already be a valid element name.
            body.Append(SecurityElement.Escape(value ?? string.Empty));
            // Closing tags in reverse order so the innermost element is closed first.
            foreach (var element in elements.Reverse())
            {
                body.Append("</").Append(element).Append('>');
            }

            var request = string.Format(CultureInfo.InvariantCulture, IvecFormat, "SetConfiguration", ServiceTypeDevice, body);
            // Read at cmd/ivec:contents/ivec:param_set servicetype="device"/ivec:response. Only a
            // first value of exactly "OK" passes; any other reply makes Communicate move on to the
            // next target or round.
            var responseTag = "ivec:response";
            return this.Communicate(
                request,
                ServiceTypeDevice,
                new List<string> { responseTag },
                data => data.TryGetValue(responseTag, out var response) && response.FirstOrDefault() == "OK",
                out _);
        }

        /// <inheritdoc/>
        public bool GetDeviceServiceCapability(List<string> ivecTagList, out Dictionary<string, bool> capabilityWithIvecTag)
        {
            // Created before communicating, so the caller gets an empty dictionary, not null, on
            // failure.
            capabilityWithIvecTag = new Dictionary<string, bool>();
            // With no filter, the first reply from any target is accepted, even one that lacks
            // every tag.
            if (!this.GetValues("GetCapability", ServiceTypeDevice, ivecTagList, out var readData, null))
            {
                return false;
            }

            // A tag the reply mentions is supported; one it leaves out is not.
            foreach (var tag in ivecTagList ?? new List<string>())
            {
                // Example: with tags ["vcn:a", "vcn:b"] and a reply holding only vcn:a, the result
                // is {vcn:a: true, vcn:b: false}. A null tag list gives an empty result, and the
                // method still returns true.
                capabilityWithIvecTag[tag] = readData.ContainsKey(tag);
            }

            return true;
        }

        /// <inheritdoc/>
        public bool SetConfigurationWithoutStartJob(string printerStatusName, string sendParam, string currentSupportCode, Predicate<Dictionary<string, List<string>>> filter)
        {
            // Null arguments become empty elements. Each value is escaped so markup characters
            // keep the XML well formed.
            var body = "<vcn:ijoperation>SetConfigurationWithoutStartJob</vcn:ijoperation>" +
                "<vcn:printer_setup>" +
                "<vcn:main_status>" + SecurityElement.Escape(printerStatusName ?? string.Empty) + "</vcn:main_status>" +
                "<vcn:support_param>" + SecurityElement.Escape(sendParam ?? string.Empty) + "</vcn:support_param>" +
                "<ivec:current_support_code>" + SecurityElement.Escape(currentSupportCode ?? string.Empty) + "</ivec:current_support_code>" +
                "</vcn:printer_setup>";
            var request = string.Format(CultureInfo.InvariantCulture, IvecFormat, "VendorCmd", ServiceTypeDevice, body);

            // The printer acknowledges with ijoperation SetConfigurationWithoutStartJobResponse and
            // ijresponse OK, as IvecCommunicationHandler checks.
            var operationTag = "vcn:ijoperation";
            var responseTag = "vcn:ijresponse";
            // The caller's filter runs only after both fixed checks pass. The read values are
            // discarded, so the caller learns only true or false.
            return this.Communicate(
                request,
                ServiceTypeDevice,
                new List<string> { operationTag, responseTag },
                data => data.TryGetValue(operationTag, out var operation) && operation.FirstOrDefault() == "SetConfigurationWithoutStartJobResponse"
                    && data.TryGetValue(responseTag, out var response) && response.FirstOrDefault() == "OK"
                    && (filter == null || filter(data)),
                out _);
        }

        /// <summary>
        /// 指定のタグの値を取得する
        /// </summary>
        private bool GetValues(string operation, string serviceType, List<string> ivecTagList, out Dictionary<string, List<string>> readDataListWithIvecTag, Predicate<Dictionary<string, List<string>>> filter)
        {
            var request = string.Format(CultureInfo.InvariantCulture, IvecFormat, operation, serviceType, string.Empty);
            // With a null tag list nothing is read, so the result depends only on the filter
            // seeing an empty dictionary.
            return this.Communicate(request, serviceType, ivecTagList ?? new List<string>(), filter, out readDataListWithIvecTag);
        }

        /// <summary>
        /// 要求を送り、応答からタグの値を取り出す。通信失敗や filter を満たさない応答は設定の回数まで再試行する。
        /// </summary>
        private bool Communicate(string request, string serviceType, List<string> ivecTagList, Predicate<Dictionary<string, List<string>>> filter, out Dictionary<string, List<string>> readDataListWithIvecTag)
        {
            // Assigned first, so every false return leaves an empty dictionary.
            readDataListWithIvecTag = new Dictionary<string, List<string>>();
            // Example: a try count of 3 with a wait of 500 gives up to 3 rounds through every
            // target, with two 500 ms sleeps. A count of 0 or less still gives one round.
            var tryCount = Math.Max(1, this.commInfo?.PuConnectionTryCount ?? 1);
            var retryWait = Math.Max(0, this.commInfo?.PuConnectionRetryWaitTime ?? 0);

            for (var i = 0; i < tryCount; i++)
            {
                // The wait comes between rounds only, never between targets within a round.
                if (i != 0)
                {
                    Thread.Sleep(retryWait);
                }

                foreach (var target in this.targets)
                {
                    // A target whose exchange fails is skipped in favour of the next one.
                    if (!this.Exchange(target, request, out var reply))
                    {
                        continue;
                    }

                    var readData = new Dictionary<string, List<string>>();
                    foreach (var tag in ivecTagList)
                    {
                        // Example: serviceType "device" and tag "vcn:ijoperation" give
                        // cmd/ivec:contents/ivec:param_set servicetype="device"/vcn:ijoperation.
                        var path = "cmd/ivec:contents/ivec:param_set servicetype=\"" + serviceType + "\"/" + tag;
                        // Tags the reply lacks are left out rather than stored with an empty list;
                        // GetDeviceServiceCapability relies on this through ContainsKey.
                        if (this.IvecDataParse(reply, path, out var values))
                        {
                            readData[tag] = values;
                        }
                    }

                    // A reply the filter rejects counts as no answer: the next target is tried,
                    // then the next round.
                    if (filter == null || filter(readData))
                    {
                        readDataListWithIvecTag = readData;
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// 1回の書き込み・読み込み。空の応答は PuConnectionTimeout の間読み直す。
        /// </summary>
        private bool Exchange(string target, string request, out string reply)
        {
            reply = null;
            // Bounds only the re-reading of empty replies. At 0 or with no settings, the do-while
            // still reads once.
            var noContentTimeout = this.commInfo?.PuConnectionTimeout ?? 0;
            if (this.cnmpu2Wrapper != null)
            {
                // A new handle for each exchange, closed in the finally block.
                var handle = this.cnmpu2Wrapper.Pu2Open();
                // The return comes before the try, so a zero handle is never passed to close.
                if (handle == IntPtr.Zero)
                {
                    return false;
                }

                try
                {
                    // The steps run in order and stop at the first failure; the finally block
                    // still closes the handle.
                    if (this.cnmpu2Wrapper.Pu2SetIF(handle, Cnmpu2IfType.CNMPU2_IFTYPE_HTTP) != Cnmpu2Error.CNMPU2_ERR_SUCCESS
                        || this.cnmpu2Wrapper.Pu2SetIP(handle, target) != Cnmpu2Error.CNMPU2_ERR_SUCCESS
                        || this.cnmpu2Wrapper.Pu2SetUrl(handle, CnmpuUrlControl) != Cnmpu2Error.CNMPU2_ERR_SUCCESS
                        || this.cnmpu2Wrapper.Pu2Write(handle, request) != Cnmpu2Error.CNMPU2_ERR_SUCCESS)
                    {
                        return false;
                    }

                    // Example: a timeout of 1000 gives about ten reads, each about 100 ms apart.
                    var watch = Stopwatch.StartNew();
                    do
                    {
                        // A failed read ends the exchange at once, without re-reading.
                        if (this.cnmpu2Wrapper.Pu2Read(handle, out reply, false) != Cnmpu2Error.CNMPU2_ERR_SUCCESS)
                        {
                            return false;
                        }

                        // Any non-empty text counts; its content is checked only later, in
                        // Communicate.
                        if (!string.IsNullOrEmpty(reply))
                        {
                            return true;
                        }

                        Thread.Sleep(100);
                    }
                    while (watch.ElapsedMilliseconds < noContentTimeout);

                    // Only empty replies until the timeout, so this target counts as not
                    // answering.
                    return false;
                }
                finally
                {
                    this.cnmpu2Wrapper.Pu2Close(handle);
                }
            }

            if (this.cnmpu3Wrapper != null)
            {
                var handle = this.cnmpu3Wrapper.Pu3Open();
                if (handle == IntPtr.Zero)
                {
                    return false;
                }

                try
                {
                    // The USB route has no interface-type step; the target is used as a port name
                    // instead of an IP address.
                    if (this.cnmpu3Wrapper.Pu3SetPortName(handle, target) != Cnmpu3Error.CNMPU3_ERR_SUCCESS
                        || this.cnmpu3Wrapper.Pu3SetUrl(handle, CnmpuUrlControl) != Cnmpu3Error.CNMPU3_ERR_SUCCESS
                        || this.cnmpu3Wrapper.Pu3Write(handle, request) != Cnmpu3Error.CNMPU3_ERR_SUCCESS)
                    {
                        return false;
                    }

                    var watch = Stopwatch.StartNew();
                    do
                    {
                        if (this.cnmpu3Wrapper.Pu3Read(handle, out reply, false) != Cnmpu3Error.CNMPU3_ERR_SUCCESS)
                        {
                            return false;
                        }

                        if (!string.IsNullOrEmpty(reply))
                        {
                            return true;
                        }

                        Thread.Sleep(100);
                    }
                    while (watch.ElapsedMilliseconds < noContentTimeout);

                    return false;
                }
                finally
                {
                    this.cnmpu3Wrapper.Pu3Close(handle);
                }
            }

            // Reached only when neither wrapper is set.
            return false;
        }

        /// <summary>
        /// IVEC応答からタグパスの値を取り出す
        /// </summary>
        private bool IvecDataParse(string ivecData, string target, out List<string> parseStringList)
        {
            parseStringList = new List<string>();
            if (this.cnclxmlWrapper == null || ivecData == null)
            {
                return false;
            }

            // Both strings go in as UTF-8 bytes. A false result or an empty list counts as the
            // path not found.
            if (!this.cnclxmlWrapper.IvecXmlParse(Encoding.UTF8.GetBytes(ivecData), Encoding.UTF8.GetBytes(target), out var parseByteArrayList) || parseByteArrayList == null || parseByteArrayList.Count == 0)
            {
                return false;
            }

            foreach (var parseByteArray in parseByteArrayList)
            {
                // Each returned byte array becomes one string. A null array becomes an empty
                // string, so the count of values is kept.
                parseStringList.Add(Encoding.UTF8.GetString(parseByteArray ?? new byte[0]));
            }

            CrossModelHandler.TraceLog(string.Format(CultureInfo.InvariantCulture, "IvecDataParse {0}: {1}", target, string.Join(",", parseStringList)));
            return true;
        }
    }
}

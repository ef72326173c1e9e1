/*
 * Merges the detections of one printer, whether over CLS, wired or wireless infrastructure, direct
 * or USB, into one object for the view model. Each instance registers itself in a static list that
 * all instances share. CreateOrUpdate searches that list with IsSamePrinter and either folds a new
 * detection into a match or builds a new instance; ClearInnerPrinters empties the list. Connection
 * flags, per-connection objects and DeviceID are recomputed from PrintersDetectedAsSame on every
 * read, while address and serial values are copied as detections arrive.
 */
using Selnevel.IJ.EvleBex.WPF.ViewModel.AppModelInterfaces;
using Selnevel.IJ.EvleBex.WPF.ViewModel.Properties;
using System;
using System.Collections.Generic;
using System.Linq;
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.Setup.Core.ICoreObjects.IPrinters;
using Selnevel.IJ.EvleBex.WPF.AppModel.Properties;

namespace Selnevel.IJ.EvleBex.WPF.AppModel.EvleBexObjects
{
    /// <summary>
    /// MSetupのプリンター（外部プリンター含む）
    /// </summary>
    public class EvleBexPrinter : IMSetupPrinter, IPrinter
    {
        // プリンターリストのインスタンス
        private static readonly List<EvleBexPrinter> InnerPrinterList = new List<EvleBexPrinter>();

        /// <summary>
        /// プリンター初期化
        /// </summary>
        /// <param name="printer">Printerインタフェース</param>
        public EvleBexPrinter(IPrinter printer)
        {
            if (printer == null)
            {
                throw new ArgumentNullException(nameof(printer));
            }

            // These values come from the first detection; later detections of the same printer
            // change them through the private Update.
            this.SerialNumber = printer.SerialNumber;

            this.Last5ofSerial = printer.Last5ofSerial;

            if (printer is IInfraPrinter infraPrinter)
            {
                this.MacAddress = infraPrinter.MacAddress;

                // Only one IP property is set, chosen by address family. A null IPAddress leaves
                // both at NoItemString.
                if (infraPrinter.IPAddress?.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)
                {
                    this.IPv4Address = infraPrinter.IPAddress.ToString();
                }
                else if (infraPrinter.IPAddress?.AddressFamily == System.Net.Sockets.AddressFamily.InterNetworkV6)
                {
                    this.IPv6Address = infraPrinter.IPAddress.ToString();
                }
            }

            // Checked after the infrastructure case, so if a detection were both kinds, the CLS
            // MAC address would win.
            if (printer is IClsPrinter clsPrinter)
            {
                this.MacAddress = clsPrinter.MacAddress;
            }

            // This becomes the first entry of PrintersDetectedAsSame, the list every lookup
            // property below searches.
            this.PrintersDetectedAsSame.Add(printer);

            // Unsupported printers are still created and registered; the only difference is the
            // IsUnsupported flag.
            if (!this.CheckIsSupportModel(printer))
            {
                CrossModelHandler.TraceLog($"{printer.DeviceID} is UnSupportedDevice!");

                this.IsUnsupported = true;
            }
            else
            {
                CrossModelHandler.TraceLog($"{printer.DeviceID} is SupportedDevice!");
            }

            // Registering in the static list here is what lets CreateOrUpdate find this printer
            // later; instances created directly with new are registered too.
            InnerPrinterList.Add(this);
        }

        /// <summary>
        /// 製品名
        /// </summary>
        public virtual string DeviceID
        {
            get
            {
                // Prefers any detection whose DeviceID already contains a space, whatever
                // connection type it came from.
                var deviceID = this.PrintersDetectedAsSame.FirstOrDefault(p => p.DeviceID?.Contains(" ") == true)?.DeviceID;

                if (deviceID == null)
                {
                    // Otherwise the first detection's ID is used, with a space inserted before
                    // each "series", so "ABC100series" becomes "ABC100 series". With no detection,
                    // or a null ID, the result is an empty string.
                    deviceID = this.PrintersDetectedAsSame.FirstOrDefault()?.DeviceID;

                    // DeviceIDに空白が入っていない機種のために空白を入れるように変換
                    deviceID = deviceID?.Replace("series", " series") ?? string.Empty;
                }

                return deviceID ?? string.Empty;
            }
        }

        /// <summary>
        /// シリアル番号
        /// </summary>
        public string SerialNumber
        {
            get; private set;
        }

        /// <summary>
        /// シリアル番号 下５桁
        /// </summary>
        public string Last5ofSerial
        {
            get;
        }

        /// <summary>
        /// 表示用シリアル番号
        /// </summary>
        public string SerialNumberForView
        {
            get
            {
                // The view shows a fixed prefix followed by the last five digits, or NoItemString
                // when the digits are missing.
                if (string.IsNullOrEmpty(this.Last5ofSerial))
                {
                    return ViewModelConstants.NoItemString;
                }

                return ViewModelConstants.Upper4ofSerial + this.Last5ofSerial;
            }
        }
        /// <summary>
        /// PDR情報
        /// </summary>
        /// <remarks>
        /// PDR認証はインフラのみ、クラスの場合はnull
        /// </remarks>
        public string Pdr
        {
            get;
            set;
        }

        /// <summary>
        /// 商流_対応コード情報を格納
        /// </summary>
        public string CurrentSupportCode
        {
            get;
            set;
        }

        /// <summary>
        /// スマートGS対応有無情報
        /// </summary>
        public bool? IsSupportAppSmartGS
        {
            get;
            set;
        }

        /// <summary>
        /// サブスクリプション対象有無情報
        /// </summary>
        public bool? IsSupportSubscription
        {
            get;
            set;
        }

        /// <summary>
        /// 自動アップデート対象有無情報
        /// </summary>
        public bool? IsSupportAutoRomUpdate
        {
            get;
            set;
        }

        /// <summary>
        /// Webタイプ
        /// </summary>
        public string GotoWebType
        {
            get;
            set;
        }

        /// <summary>
        /// Trueの場合は未サポート機種
        /// </summary>
        public bool IsUnsupported
        {
            get;
            set;
        }

        /// <summary>
        /// クラス検出
        /// </summary>
        public bool IsDetectedAsClsPrinter
        {
            get
            {
                // This flag and the connection flags below read PrintersDetectedAsSame on every
                // call, so they become true as soon as a detection of that kind is merged.
                return this.ClsPrinter != null;
            }
        }

        /// <summary>
        /// CLS接続
        /// null:不明、true:成功、false:失敗
        /// </summary>
        public bool? IsClsSuccess
        {
            get;
            set;
        }

        /// <summary>
        /// 有線インフラ接続
        /// </summary>
        public bool IsWiredLanConnected
        {
            get
            {
                return this.WiredInfraPrinter != null;
            }
        }

        /// <summary>
        /// 無線インフラ接続
        /// </summary>
        public bool IsWifiInfraConnected
        {
            get
            {
                return this.WifiInfraPrinter != null;
            }
        }

        /// <summary>
        /// 無線ダイレクト接続
        /// </summary>
        public bool IsDirectConnected
        {
            get
            {
                return this.DirectPrinter != null;
            }
        }

        /// <summary>
        /// USB接続
        /// </summary>
        public bool IsUsbConnected
        {
            get
            {
                return this.UsbPrinter != null;
            }
        }

        /// <summary>
        /// ダイレクトが使用可能
        /// </summary>
        /// <remarks>
        /// ※Dirctの情報
        /// インフラ・ダイレクトの優先順位やハードウェアが対応しているかは関係なく
        /// タイミング的にダイレクトの情報がポプリ可能ならTrueとする
        /// </remarks>
        public bool IsDirectAvailable
        {
            // True only when Direct appears anywhere in SupportWifiPriorityList and a direct
            // detection has been merged; its rank in the list does not matter.
            get { return this.SupportWifiPriorityList.Contains(SupportWifiIF.Direct) && this.IsDirectConnected; }
        }

        /// <summary>
        /// ダイレクトの優先順位が1番目か
        /// </summary>
        /// <remarks>
        /// ※Direactの情報
        /// サブスクリプションによって左右されることはなく優先順位が1番目ならTrue
        /// </remarks>
        public bool IsDirectPriority
        {
            // Only the first entry is checked, so a Direct entry in any later position gives
            // false.
            get { return this.SupportWifiPriorityList.FirstOrDefault() == SupportWifiIF.Direct; }
        }

        /// <summary>
        /// インターフェース優先順序
        /// </summary>
        public List<SupportIF> SupportIFPriorityList
        {
            get;
            set;
        } = new List<SupportIF>();

        /// <summary>
        /// 無線優先順序
        /// </summary>
        public List<SupportWifiIF> SupportWifiPriorityList
        {
            get;
            set;
        } = new List<SupportWifiIF>();

        /// <summary>
        /// MacAddress
        /// </summary>
        public string MacAddress
        {
            get;
            set;
        } = ViewModelConstants.NoItemString;

        /// <summary>
        /// IPv4 Address
        /// </summary>
        public string IPv4Address
        {
            get;
            set;
        } = ViewModelConstants.NoItemString;

        /// <summary>
        /// IPv6 Address
        /// </summary>
        public string IPv6Address
        {
            get;
            set;
        } = ViewModelConstants.NoItemString;

        /// <summary>
        /// 同じだと検出された複数のプリンター リンクローカル毎に作成
        /// </summary>
        private IList<IPrinter> PrintersDetectedAsSame
        {
            get;
            set;
        } = new List<IPrinter>();

        /// <summary>
        /// クラスプリンター
        /// </summary>
        public object ClsPrinter
        {
            get
            {
                // Returns the first matching detection, or null if none has been merged; the
                // result is typed as object.
                return this.PrintersDetectedAsSame.FirstOrDefault(p => p is IClsPrinter);
            }
        }

        /// <summary>
        /// 無線インフラプリンター
        /// </summary>
        public object WifiInfraPrinter
        {
            get
            {
                return this.PrintersDetectedAsSame.FirstOrDefault(p => p is IWifiInfraPrinter);
            }
        }

        /// <summary>
        /// 有線インフラプリンター
        /// </summary>
        public object WiredInfraPrinter
        {
            get
            {
                return this.PrintersDetectedAsSame.FirstOrDefault(p => p is IWiredInfraPrinter);
            }
        }

        /// <summary>
        /// 無線直接プリンター
        /// </summary>
        public object DirectPrinter
        {
            get
            {
                return this.PrintersDetectedAsSame.FirstOrDefault(p => p is IDirectPrinter);
            }
        }

        /// <summary>
        /// USブリンター
        /// </summary>
        public object UsbPrinter
        {
            get
            {
                return this.PrintersDetectedAsSame.FirstOrDefault(p => p is IUsbPrinter);
            }
        }

        /// <summary>
        /// 作成/取得
        /// </summary>
        /// <param name="printer">IPrinter</param>
        /// <returns>EvleBexPrinter</returns>
        public static EvleBexPrinter CreateOrUpdate(IPrinter printer)
        {
            if (printer == null)
            {
                throw new ArgumentNullException(nameof(printer));
            }

            // A linear search over all registered printers; the first one that reports a match
            // receives the detection.
            var found = InnerPrinterList.Find(mp => mp.IsSamePrinter(printer));

            if (found == null)
            {
                // The constructor adds the new instance to InnerPrinterList, so no separate add is
                // needed here.
                return new EvleBexPrinter(printer);
            }

            // Calls the private Update(IPrinter) directly, since IsSamePrinter has already been
            // checked by Find above.
            found.Update(printer);

            return found;
        }

        /// <summary>
        /// PrinterListのクリア
        /// </summary>
        public static void ClearInnerPrinters()
        {
            InnerPrinterList.Clear();
        }

        /// <summary>
        /// プリンターIDの判定
        /// </summary>
        /// <param name="printer"> 対象プリンター </param>
        /// <returns> 判定結果 </returns>
        public bool IsSamePrinter(IPrinter printer)
        {
            // The result is the last comparison made, not an OR of all of them: CLS entries are
            // passed over, and the loop stops at the first entry that is not CLS. With detections
            // [CLS, Wi-Fi] the Wi-Fi comparison decides, and with [Wi-Fi, CLS] the Wi-Fi one
            // decides too. With only CLS entries the last one decides, and with no entries the
            // result is false.
            var isSame = false;

            foreach (var item in this.PrintersDetectedAsSame)
            {
                isSame = item.IsSamePrinter(printer);

                if (item is IClsPrinter)
                {
                    // クラス検出の場合は結果によって、無線・有線の可能性があるため
                    // 連続して判定（のち詳細をアップデートしていく）
                    continue;
                }

                // インフラ検出の場合は同じプリンターのため
                // IPアドレス情報の判定はfalse
                break;
            }

            return isSame;
        }

        /// <summary>
        /// プリンターIDの比較判定
        /// </summary>
        /// <param name="evlebexPrinter">MSetupのプリンター</param>
        /// <returns>判定結果 True：同一/False：異なる</returns>
        public bool IsSamePrinter(IMSetupPrinter evlebexPrinter)
        {
            var isSame = false;

            // Walks the detections like the IPrinter overload but asks the other printer to
            // compare itself with each one. An argument that is not an IPrinter gives false.
            if (evlebexPrinter is IPrinter printer)
            {
                foreach (var item in this.PrintersDetectedAsSame)
                {
                    isSame = printer.IsSamePrinter(item);

                    if (item is IClsPrinter)
                    {
                        // クラス検出の場合は結果によって、無線・有線の可能性があるため
                        // 連続して判定（のち詳細をアップデートしていく）
                        continue;
                    }

                    // インフラ検出の場合は同じプリンターのため
                    // IPアドレス情報の判定はfalse
                    break;
                }
            }

            return isSame;
        }

        /// <summary>
        /// 詳細チェック
        /// </summary>
        /// <param name="printerObj">オブジェクト</param>
        /// <returns>True:更新する / False:更新しない</returns>
        public bool Update(object printerObj)
        {
            // Merges only an IPrinter that IsSamePrinter accepts; the return value tells the
            // caller whether anything was merged.
            if (printerObj is IPrinter printer)
            {
                if (this.IsSamePrinter(printer))
                {
                    this.Update(printer);
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// サポート機種？
        /// </summary>
        /// <param name="printer">IPrinter</param>
        /// <returns>True:サポート / False:未サポート</returns>
        protected virtual bool CheckIsSupportModel(IPrinter printer)
        {
            // Virtual so a subclass can change the rule. The comparison removes every space on
            // both sides, so "AB 100" and "AB100" count as the same model.
            var deviceId = printer?.DeviceID;

            // 判定する前にプリンター名称から空白を削除する
            foreach (var unsupported in AppModelConstants.UnsupportedDeviceIDList)
            {
                if (deviceId?.Replace(" ", string.Empty) == unsupported?.Replace(" ", string.Empty))
                {
                    // 除外対象
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// プリンター情報の更新
        /// </summary>
        /// <remarks>
        /// 詳細情報更新用
        /// </remarks>
        /// <param name="printer">プリンター情報</param>
        private void Update(IPrinter printer)
        {
            if (printer == null)
            {
                throw new ArgumentNullException(nameof(printer));
            }

            // A CLS detection keeps the current serial number; any other detection replaces it.
            if (!(printer is IClsPrinter))
            {
                this.SerialNumber = printer.SerialNumber;
            }

            if (printer is IInfraPrinter infraPrinter)
            {
                // ダイレクトをMac登録禁止でゼロ埋めされるのを防ぐ
                if (string.IsNullOrEmpty(this.MacAddress) || !(infraPrinter is IDirectPrinter))
                {
                    this.MacAddress = infraPrinter.MacAddress;
                }

                if (infraPrinter.IPAddress?.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)
                {
                    if (string.IsNullOrEmpty(this.IPv4Address) || !(infraPrinter is IDirectPrinter))
                    {
                        this.IPv4Address = infraPrinter.IPAddress.ToString();
                    }
                }
                else if (infraPrinter.IPAddress?.AddressFamily == System.Net.Sockets.AddressFamily.InterNetworkV6)
                {
                    if (string.IsNullOrEmpty(this.IPv6Address) || !(infraPrinter is IDirectPrinter))
                    {
                        this.IPv6Address = infraPrinter.IPAddress.ToString();
                    }
                }
            }

            if (printer is IClsPrinter clsPrinter)
            {
                // A CLS detection always overwrites the MAC address, whatever was set before.
                this.MacAddress = clsPrinter.MacAddress;
            }

            // Appended last, so the connection flags and DeviceID see this detection from now on.
            this.PrintersDetectedAsSame.Add(printer);
        }
    }
}

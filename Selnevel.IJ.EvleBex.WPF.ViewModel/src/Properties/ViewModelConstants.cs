namespace Selnevel.IJ.EvleBex.WPF.ViewModel.Properties
{
    /// <summary>
    /// ViewModelで使用する定数情報を提供するクラス
    /// DI構成の特殊性のため、このクラスは定数に関係しないプロパティを参照しないこと。
    /// </summary>
    public static class ViewModelConstants
    {
        /// <summary>
        /// Gets or sets 定数情報
        /// </summary>
        public static IViewModelConstants Constants { get; set; }

        /// <summary>
        /// Gets 定数「-」
        /// </summary>
        public static string NoItemString
        {
            get
            {
                // When no Constants instance is assigned, each property falls back to its built-in
                // literal, so callers never get null from these getters unless the assigned
                // instance itself returns null.
                return Constants?.NoItemString ?? "-";
            }
        }

        /// <summary>
        /// Gets  定数「****」
        /// </summary>
        public static string Upper4ofSerial
        {
            get
            {
                return Constants?.Upper4ofSerial ?? "****";
            }
        }

        /// <summary> Gets 定数「page_view」　 </summary>
        /// <value> イベント名 </value>
        public static string Eventname_pageview => Constants?.Eventname_pageview ?? "page_view";

        /// <summary> Gets 定数「popup_view」　 </summary>
        /// <value> イベント名 </value>
        public static string Eventname_popupview => Constants?.Eventname_popupview ?? "popup_view";

        /// <summary> Gets 定数「dialog_view」　 </summary>
        /// <value> イベント名 </value>
        public static string Eventname_dialogview => Constants?.Eventname_dialogview ?? "dialog_view";

        /// <summary> Gets 定数「setup_begin」　 </summary>
        /// <value> イベント名 </value>
        public static string Eventname_setupbegin => Constants?.Eventname_setupbegin ?? "setup_begin";

        /// <summary> Gets 定数「setup_success」　 </summary>
        /// <value> イベント名 </value>
        public static string Eventname_setupsuccess => Constants?.Eventname_setupsuccess ?? "setup_success";

        /// <summary> Gets 定数「setup_end」　 </summary>
        /// <value> イベント名 </value>
        public static string Eventname_setupend => Constants?.Eventname_setupend ?? "setup_end";

        /// <summary> Gets 定数「cls_start」　 </summary>
        /// <value> イベント名 </value>
        public static string Eventname_cls_start => Constants?.Eventname_cls_start ?? "cls_start";

        /// <summary> Gets 定数「cls_success」　 </summary>
        /// <value> イベント名 </value>
        public static string Eventname_cls_success => Constants?.Eventname_cls_success ?? "cls_success";

        /// <summary> Gets 定数「cls_ssidselect」　 </summary>
        /// <value> イベント名 </value>
        public static string Eventname_cls_ssidselect => Constants?.Eventname_cls_ssidselect ?? "cls_ssidselect";

        /// <summary> Gets 定数「cls_ssidselectskip」　 </summary>
        /// <value> イベント名 </value>
        /// 本来なら「cls_ssidselect_Skip」だが、DBの持ち方の都合で変換してある
        public static string Eventname_cls_ssidselectskip => Constants?.Eventname_cls_ssidselectskip ?? "cls_ssidselectskip";

        /// <summary> Gets 定数「cls_failed」　 </summary>
        /// <value> イベント名 </value>
        public static string Eventname_cls_failed => Constants?.Eventname_cls_failed ?? "cls_failed";
        
        /// <summary> Gets 定数「eir_install」　 </summary>
        /// <value> イベント名 </value>
        public static string Eventname_eir_install => Constants?.Eventname_eir_install ?? "eir_install";

        /// <summary> Gets 定数「error_log1」　 </summary>
        /// <value> イベント名 </value>
        public static string Eventname_error_log1 => Constants?.Eventname_error_log1 ?? "error_log1";

        /// <summary> Gets 定数「sgs_check」　 </summary>
        /// <value> イベント名 </value>
        public static string Eventname_sgs_check => Constants?.Eventname_sgs_check ?? "sgs_target_check";

        /// <summary> Gets 定数「sgs_excute」　 </summary>
        /// <value> イベント名 </value>
        public static string Eventname_sgs_execute => Constants?.Eventname_sgs_execute ?? "sgs_execute";

        /// <summary> Gets 定数「sgs_start」　 </summary>
        /// <value> イベント名 </value>
        public static string Eventname_sgs_start => Constants?.Eventname_sgs_start ?? "sgs_start";

        /// <summary> Gets 定数「sgs_complete」　 </summary>
        /// <value> イベント名 </value>
        public static string Eventname_sgs_complete => Constants?.Eventname_sgs_complete ?? "sgs_complete";

        /// <summary> Gets 定数「sgs_appclose」　 </summary>
        /// <value> イベント名 </value>
        public static string Eventname_sgs_appclose => Constants?.Eventname_sgs_appclose ?? "sgs_appclose";

        /// <summary> Gets 定数「sgs_error_with_contents」　 </summary>
        /// <value> イベント名 </value>
        public static string Eventname_sgs_error_with_contents => Constants?.Eventname_sgs_error_with_contents ?? "sgs_error_with_contents";

        /// <summary> Gets 定数「sgs_error_without_contents」　 </summary>
        /// <value> イベント名 </value>
        public static string Eventname_sgs_error_without_contents => Constants?.Eventname_sgs_error_without_contents ?? "sgs_error_without_contents";

        /// <summary> Gets 定数「sgs_web_manual_show」　 </summary>
        /// <value> イベント名 </value>
        public static string Eventname_sgs_web_manual_show => Constants?.Eventname_sgs_web_manual_show ?? "sgs_web_manual_show";

        /// <summary> Gets 定数「sgs_connection_error_show」　 </summary>
        /// <value> イベント名 </value>
        public static string Eventname_sgs_connection_error_show => Constants?.Eventname_sgs_connection_error_show ?? "sgs_connection_error_show";

        /// <summary> Gets 定数「sgs_web_gs_show」　 </summary>
        /// <value> イベント名 </value>
        public static string Eventname_sgs_web_gs_show => Constants?.Eventname_sgs_web_gs_show ?? "sgs_web_gs_show";

        /// <summary> Gets 定数「sgs_error_contents_download」　 </summary>
        /// <value> イベント名 </value>
        public static string Eventname_sgs_error_contents_download => Constants?.Eventname_sgs_error_contents_download ?? "sgs_error_contents_download";

        /// <summary> Gets 定数「sgs_status」　 </summary>
        /// <value> イベント名 </value>
        public static string Eventname_sgs_status => Constants?.Eventname_sgs_status ?? "sgs_status";

        /// <summary> Gets 定数「cls_change_ssid_start」　 </summary>
        /// <value> イベント名 </value>
        public static string Eventname_cls_change_ssid_start => Constants?.Eventname_cls_change_ssid_start ?? "cls_change_ssid_start";

        /// <summary> Gets 定数「cls_auto_pw_connect_check」　 </summary>
        /// <value> イベント名 </value>
        public static string Eventname_cls_auto_pw_connect_check => Constants?.Eventname_cls_auto_pw_connect_check ?? "cls_auto_pw_connect_check";

        /// <summary> Gets 定数「ep_printer_detect」　 </summary>
        /// <value> イベント名 </value>
        public static string Eventname_ep_printer_detect => Constants?.Eventname_ep_printer_detect ?? "ep_printer_detect";

        /// <summary> Gets 定数「location_access_denied」　 </summary>
        /// <value> イベント名 </value>
        public static string Eventname_location_access_denied => Constants?.Eventname_location_access_denied ?? "location_access_denied";

        /// <summary> Gets 定数「wireless_nic_state」　 </summary>
        /// <value> イベント名 </value>
        public static string Eventname_wireless_nic_state => Constants?.Eventname_wireless_nic_state ?? "wireless_nic_state";

        /// <summary> Gets 定数「cls_select_ssid_check」　 </summary>
        /// <value> イベント名 </value>
        public static string Eventname_cls_select_ssid_check => Constants?.Eventname_cls_select_ssid_check ?? "cls_select_ssid_check";

        /// <summary> Gets 定数「driver_install_nw」　 </summary>
        /// <value> イベント名 </value>
        public static string Eventname_driver_install_nw => Constants?.Eventname_driver_install_nw ?? "driver_install_nw";

        /// <summary> Gets 定数「driver_install_usb」　 </summary>
        /// <value> イベント名 </value>
        public static string Eventname_driver_install_usb => Constants?.Eventname_driver_install_usb ?? "driver_install_usb";

        /// <summary> Gets 定数「driver_install_error」　 </summary>
        /// <value> イベント名 </value>
        public static string Eventname_driver_install_error => Constants?.Eventname_driver_install_error ?? "driver_install_error";

        /// <summary> Gets 定数「sub_activation_status」　 </summary>
        /// <value> イベント名 </value>
        public static string Eventname_sub_activation_status => Constants?.Eventname_sub_activation_status ?? "sub_activation_status";

        /// <summary> Gets 定数「download_failed」　 </summary>
        /// <value> イベント名 </value>
        public static string Eventname_download_failed => Constants?.Eventname_download_failed ?? "download_failed";

        /// <summary> Gets 定数「cls_ap_search_by_printer」　 </summary>
        /// <value> イベント名 </value>
        public static string Eventname_cls_ap_search_by_printer => Constants?.Eventname_cls_ap_search_by_printer ?? "cls_ap_search_by_printer";

        /// <summary> Gets 定数「cls_get_password_from_profile」　 </summary>
        /// <value> イベント名 </value>
        public static string Eventname_cls_get_password_from_profile => Constants?.Eventname_cls_get_password_from_profile ?? "cls_get_password_from_profile";

        /// <summary> Gets 定数「printer_search_result」　 </summary>
        /// <value> イベント名 </value>
        public static string Eventname_printer_search_result => Constants?.Eventname_printer_search_result ?? "printer_search_result";

        // Event名_Parameter名
        /// <summary> Gets 定数「result」　 </summary>
        /// <value> イベントパラメータ名 </value>
        public static string EventParam_result => Constants?.EventParam_result ?? "result";

        /// <summary> Gets 定数「detail」　 </summary>
        /// <value> イベントパラメータ名 </value>
        public static string EventParam_detail => Constants?.EventParam_detail ?? "detail";
    }

    /// <summary>
    /// ViewModelで使用する辞書情報を取得するクラス。
    /// DI構成の特殊性のため、このクラスは辞書情報に関係しないプロパティを参照しないこと。
    /// </summary>
    public static class ViewModelDictionaries
    {
        /// <summary>
        /// Gets or sets 辞書情報を取得するクラスのインスタンスを設定するプロパティ。
        /// </summary>
        public static IViewModelDictionaries Dictionaries { get; set; }

        /// <summary>
        /// Gets 全ての画面機能のIdと画面名の辞書情報を返却する。
        /// </summary>
        internal static System.Collections.Generic.IReadOnlyDictionary<string, string> AllScreenIdDictionary
        {
            get
            {
                // Unlike the constants, this has no fallback. It returns null until Dictionaries
                // is assigned, so callers must handle null.
                return Dictionaries?.AllScreenIdDictionary;
            }
        }
    }
}

namespace Selnevel.IJ.EvleBex.WPF.ViewModel.Properties
{
    /// <summary>
    /// ViewModel用　固定値
    /// </summary>
    public interface IViewModelConstants
    {
        /// <summary>
        /// プリンター名プリンター名の文字列が取れない場合の代替文字
        /// </summary>
        string NoItemString { get; }

        /// <summary>
        /// シリアルの末尾4文字
        /// </summary>
        string Upper4ofSerial { get; }

        #region ペイロードイベント名一覧
        //pageview
        string Eventname_pageview { get; }

        //popupview
        string Eventname_popupview { get; }
        //dialogview
        string Eventname_dialogview { get; }
        //setupbegin
        string Eventname_setupbegin { get; }
        //setupsuccess
        string Eventname_setupsuccess { get; }
        //setupend
        string Eventname_setupend { get; }
        //cls_start
        string Eventname_cls_start { get; }
        //cls_success
        string Eventname_cls_success { get; }
        //cls_ssidselect
        string Eventname_cls_ssidselect { get; }
        //cls_ssidselectskip
        string Eventname_cls_ssidselectskip { get; }
        //cls_failed
        string Eventname_cls_failed { get; }
        //eir_install
        string Eventname_eir_install { get; }
        //error_log1
        string Eventname_error_log1 { get; }
        //sgs_check
        string Eventname_sgs_check { get; }
        //sgs_execute
        string Eventname_sgs_execute { get; }
        //sgs_start
        string Eventname_sgs_start { get; }
        //sgs_complete
        string Eventname_sgs_complete { get; }
        //sgs_appclose
        string Eventname_sgs_appclose { get; }
        //sgs_error_with_contents
        string Eventname_sgs_error_with_contents { get; }
        //sgs_error_without_contents
        string Eventname_sgs_error_without_contents { get; }
        //sgs_web_manual_show
        string Eventname_sgs_web_manual_show { get; }
        //sgs_connection_error_show
        string Eventname_sgs_connection_error_show { get; }
        //sgs_web_gs_show
        string Eventname_sgs_web_gs_show { get; }
        //sgs_error_contents_download
        string Eventname_sgs_error_contents_download { get; }
        //sgs_status
        string Eventname_sgs_status { get; }
        //cls_change_ssid_start
        string Eventname_cls_change_ssid_start { get; }
        //cls_auto_pw_connect_check
        string Eventname_cls_auto_pw_connect_check { get; }
        //ep_printer_detect
        string Eventname_ep_printer_detect { get; }
        //location_access_denied
        string Eventname_location_access_denied { get; }
        //wireless_nic_state
        string Eventname_wireless_nic_state { get; }
        //cls_select_ssid_check
        string Eventname_cls_select_ssid_check { get; }
        //driver_install_nw
        string Eventname_driver_install_nw { get; }
        //driver_install_usb
        string Eventname_driver_install_usb { get; }
        //driver_install_error
        string Eventname_driver_install_error { get; }
        //sub_activation_status
        string Eventname_sub_activation_status { get; }
        //download_failed
        string Eventname_download_failed { get; }
        //cls_ap_search_by_printer
        string Eventname_cls_ap_search_by_printer { get; }
        //cls_get_password_from_profile
        string Eventname_cls_get_password_from_profile { get; }
        //printer_search_result
        string Eventname_printer_search_result { get; }

        //result
        string EventParam_result { get; }

        //detail
        string EventParam_detail { get; }
        #endregion

    }
}

namespace Selnevel.IJ.EvleBex.WPF.App.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "16.10.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("VSCMD")]
        public string LogOutListner {
            get {
                return ((string)(this["LogOutListner"]));
            }
            set {
                this["LogOutListner"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("DEFAULT")]
        public string GASetting {
            get {
                return ((string)(this["GASetting"]));
            }
            set {
                this["GASetting"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("\\\\")]
        public string OnlineModePath_Out {
            get {
                return ((string)(this["OnlineModePath_Out"]));
            }
            set {
                this["OnlineModePath_Out"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("\\\\")]
        public string OfflineModePath {
            get {
                return ((string)(this["OfflineModePath"]));
            }
            set {
                this["OfflineModePath"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("C:\\Program Files\\Wireshark\\tshark.exe")]
        public string TsharkPath {
            get {
                return ((string)(this["TsharkPath"]));
            }
            set {
                this["TsharkPath"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Wi-Fi")]
        public string TsharkAdapterName {
            get {
                return ((string)(this["TsharkAdapterName"]));
            }
            set {
                this["TsharkAdapterName"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("-b filesize:10000")]
        public string TsharkArgs {
            get {
                return ((string)(this["TsharkArgs"]));
            }
            set {
                this["TsharkArgs"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("DEFAULT")]
        public string ALMSetting {
            get {
                return ((string)(this["ALMSetting"]));
            }
            set {
                this["ALMSetting"] = value;
            }
        }
    }
}

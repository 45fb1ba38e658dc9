namespace Ralsaza.RegistreraConfig.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "15.0.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool DoormanDFChecked {
            get {
                return ((bool)(this["DoormanDFChecked"]));
            }
            set {
                this["DoormanDFChecked"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool DoormanDFFIRSTChecked {
            get {
                return ((bool)(this["DoormanDFFIRSTChecked"]));
            }
            set {
                this["DoormanDFFIRSTChecked"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool DoormanDFSECONDChecked {
            get {
                return ((bool)(this["DoormanDFSECONDChecked"]));
            }
            set {
                this["DoormanDFSECONDChecked"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool DoormanDFTHIRDChecked {
            get {
                return ((bool)(this["DoormanDFTHIRDChecked"]));
            }
            set {
                this["DoormanDFTHIRDChecked"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool DoormanDFFORTHNotChecked {
            get {
                return ((bool)(this["DoormanDFFORTHNotChecked"]));
            }
            set {
                this["DoormanDFFORTHNotChecked"] = value;
            }
        }
    }
}

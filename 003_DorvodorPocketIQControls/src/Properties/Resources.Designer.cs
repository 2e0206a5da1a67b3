namespace Dorvodor.PocketIQ.Controls.Properties {
    
    
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Dorvodor.PocketIQ.Controls.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static System.Drawing.Bitmap Arrow_Right_HD {
            get {
                object obj = ResourceManager.GetObject("Arrow_Right_HD", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Arrow_Right_White_HD {
            get {
                object obj = ResourceManager.GetObject("Arrow_Right_White_HD", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap CheckBox {
            get {
                object obj = ResourceManager.GetObject("CheckBox", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap CheckBoxChecked {
            get {
                object obj = ResourceManager.GetObject("CheckBoxChecked", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap CheckBoxCheckedDisabled {
            get {
                object obj = ResourceManager.GetObject("CheckBoxCheckedDisabled", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap CheckBoxCheckedSelected {
            get {
                object obj = ResourceManager.GetObject("CheckBoxCheckedSelected", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap checkmark_hd {
            get {
                object obj = ResourceManager.GetObject("checkmark_hd", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap checkmark_white_hd {
            get {
                object obj = ResourceManager.GetObject("checkmark_white_hd", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Exclamation {
            get {
                object obj = ResourceManager.GetObject("Exclamation", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap favoriteshd {
            get {
                object obj = ResourceManager.GetObject("favoriteshd", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap favoriteshd_gray {
            get {
                object obj = ResourceManager.GetObject("favoriteshd_gray", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Help__Orange {
            get {
                object obj = ResourceManager.GetObject("Help__Orange", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Info__Blue {
            get {
                object obj = ResourceManager.GetObject("Info__Blue", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string Keyboard_English_UnitedStates_720x220 {
            get {
                return ResourceManager.GetString("Keyboard_English_UnitedStates_720x220", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap Lock {
            get {
                object obj = ResourceManager.GetObject("Lock", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap LockGrey {
            get {
                object obj = ResourceManager.GetObject("LockGrey", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap printer_hd {
            get {
                object obj = ResourceManager.GetObject("printer_hd", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap RadioButton {
            get {
                object obj = ResourceManager.GetObject("RadioButton", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap RadioButtonChecked {
            get {
                object obj = ResourceManager.GetObject("RadioButtonChecked", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap RadioButtonCheckedDisabled {
            get {
                object obj = ResourceManager.GetObject("RadioButtonCheckedDisabled", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap small_icon_flag {
            get {
                object obj = ResourceManager.GetObject("small_icon_flag", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap small_icon_progress_triangle {
            get {
                object obj = ResourceManager.GetObject("small_icon_progress_triangle", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Stop__Red {
            get {
                object obj = ResourceManager.GetObject("Stop__Red", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap TreeView_Arrow_Collapsed {
            get {
                object obj = ResourceManager.GetObject("TreeView_Arrow_Collapsed", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap TreeView_Arrow_Expanded {
            get {
                object obj = ResourceManager.GetObject("TreeView_Arrow_Expanded", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Waiting_1 {
            get {
                object obj = ResourceManager.GetObject("Waiting_1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Waiting_2 {
            get {
                object obj = ResourceManager.GetObject("Waiting_2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Waiting_3 {
            get {
                object obj = ResourceManager.GetObject("Waiting_3", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Waiting_4 {
            get {
                object obj = ResourceManager.GetObject("Waiting_4", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Waiting_5 {
            get {
                object obj = ResourceManager.GetObject("Waiting_5", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Waiting_6 {
            get {
                object obj = ResourceManager.GetObject("Waiting_6", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Waiting_7 {
            get {
                object obj = ResourceManager.GetObject("Waiting_7", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Waiting_8 {
            get {
                object obj = ResourceManager.GetObject("Waiting_8", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Warning__Yellow {
            get {
                object obj = ResourceManager.GetObject("Warning__Yellow", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap wifihd_security {
            get {
                object obj = ResourceManager.GetObject("wifihd_security", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap wifihd_security_white {
            get {
                object obj = ResourceManager.GetObject("wifihd_security_white", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap wifihd_signal_fair {
            get {
                object obj = ResourceManager.GetObject("wifihd_signal_fair", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap wifihd_signal_fair_white {
            get {
                object obj = ResourceManager.GetObject("wifihd_signal_fair_white", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap wifihd_signal_good {
            get {
                object obj = ResourceManager.GetObject("wifihd_signal_good", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap wifihd_signal_good_white {
            get {
                object obj = ResourceManager.GetObject("wifihd_signal_good_white", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap wifihd_signal_poor {
            get {
                object obj = ResourceManager.GetObject("wifihd_signal_poor", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap wifihd_signal_poor_white {
            get {
                object obj = ResourceManager.GetObject("wifihd_signal_poor_white", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}

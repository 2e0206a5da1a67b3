namespace Dorvodor.PocketIQ.Common {
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Strings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Strings() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((resourceMan == null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Dorvodor.PocketIQ.Common.Strings", typeof(Strings).Assembly);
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
        
        internal static string ActiveFaultCodes {
            get {
                return ResourceManager.GetString("ActiveFaultCodes", resourceCulture);
            }
        }
        
        internal static string Channel {
            get {
                return ResourceManager.GetString("Channel", resourceCulture);
            }
        }
        
        internal static string FaultDescription {
            get {
                return ResourceManager.GetString("FaultDescription", resourceCulture);
            }
        }
        
        internal static string FlashCode {
            get {
                return ResourceManager.GetString("FlashCode", resourceCulture);
            }
        }
        
        internal static string Fmi {
            get {
                return ResourceManager.GetString("Fmi", resourceCulture);
            }
        }
        
        internal static string FmiDescription {
            get {
                return ResourceManager.GetString("FmiDescription", resourceCulture);
            }
        }
        
        internal static string Ftb {
            get {
                return ResourceManager.GetString("Ftb", resourceCulture);
            }
        }
        
        internal static string FtbDescription {
            get {
                return ResourceManager.GetString("FtbDescription", resourceCulture);
            }
        }
        
        internal static string InactiveFaultCodes {
            get {
                return ResourceManager.GetString("InactiveFaultCodes", resourceCulture);
            }
        }
        
        internal static string NoInformationAvailable {
            get {
                return ResourceManager.GetString("NoInformationAvailable", resourceCulture);
            }
        }
        
        internal static string VehicleId {
            get {
                return ResourceManager.GetString("VehicleId", resourceCulture);
            }
        }
        
        internal static string Vin {
            get {
                return ResourceManager.GetString("Vin", resourceCulture);
            }
        }
    }
}

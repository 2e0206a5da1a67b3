/*
 * Holds string keys for three registries. Each presenter screen has a presenter key and a view key
 * built from one name with different prefixes, and a few flows have workflow keys. The prefixes
 * keep keys of the same name apart even where two kinds share RootWorkItem.Items. CommonWorkspaces
 * forwards to the shared workspace so that code here can reach it through its own Constants path.
 * All keys are const strings, fixed at compile time and usable in switch labels and attribute
 * arguments.
 */
namespace Dorvodor.PocketIQ.Main
{
    /// <summary>
    /// Keys under which NavigationService registers views, presenters and workflows in RootWorkItem.
    /// </summary>
    internal static class Constants
    {
        /// <summary>
        /// Keys of the presenters in RootWorkItem.Items.
        /// </summary>
        public static class Presenters
        {
            /// <summary>
            /// Each value is "presenter:" followed by the screen name, so the matching SmartParts
            /// key differs only in its prefix, as with presenter:Home and view:Home. Referring to
            /// keys through these constants lets the compiler catch a misspelt name, which a
            /// literal string would not.
            /// </summary>
            public const string About = "presenter:About";
            public const string AccountDetails = "presenter:AccountDetails";
            public const string ActivateApplications = "presenter:ActivateApplications";
            public const string ActivationCode = "presenter:ActivationCode";
            public const string AddPrinter = "presenter:AddPrinter";
            public const string AddWirelessNetwork = "presenter:AddWirelessNetwork";
            public const string Admin = "presenter:Admin";
            public const string AdvancedTools = "presenter:AdvancedTools";
            public const string BusDiagnostics = "presenter:BusDiagnostics";
            public const string Calibrations = "presenter:Calibrations";
            public const string CalibrationsFailed = "presenter:CalibrationsFailed";
            public const string ChangeSession = "presenter:ChangeSession";
            public const string Configure = "presenter:Configure";
            public const string ConfigureEthernetAdapter = "presenter:ConfigureEthernetAdapter";
            public const string ConfigureProxy = "presenter:ConfigureProxy";
            public const string ConfigureWirelessAdapter = "presenter:ConfigureWirelessAdapter";
            public const string ConnectWireless = "presenter:ConnectWireless";
            public const string Connections = "presenter:Connections";
            public const string CreateAccount = "presenter:CreateAccount";
            /// <summary>
            /// Date, DateTime, Time and TimeZone are four separate keys; nothing here relates them,
            /// so each is registered and looked up on its own.
            /// </summary>
            public const string Date = "presenter:Date";
            /// <summary>
            /// Within Presenters and SmartParts the simple name DateTime means this string, so code
            /// added inside these classes must write System.DateTime for the type.
            /// </summary>
            public const string DateTime = "presenter:DateTime";
            public const string DeviceNickname = "presenter:DeviceNickname";
            public const string FaultDetails = "presenter:FaultDetails";
            public const string Faults = "presenter:Faults";
            public const string FileDetails = "presenter:FileDetails";
            public const string ForgotPassword = "presenter:ForgotPassword";
            public const string FreezeFrame = "presenter:FreezeFrame";
            public const string GraphData = "presenter:GraphData";
            public const string HardwareProductKey = "presenter:HardwareProductKey";
            public const string Home = "presenter:Home";
            public const string InstallApplications = "presenter:InstallApplications";
            public const string Language = "presenter:Language";
            public const string LiveData = "presenter:LiveData";
            public const string LiveDataDetails = "presenter:LiveDataDetails";
            public const string Login = "presenter:Login";
            public const string ManageApplications = "presenter:ManageApplications";
            public const string ManageFiles = "presenter:ManageFiles";
            public const string Message = "presenter:Message";
            public const string MigrateToUrs = "presenter:MigrateToUrs";
            public const string Network = "presenter:Network";
            public const string PlayData = "presenter:PlayData";
            public const string PrintOrSave = "presenter:PrintOrSave";
            public const string Printers = "presenter:Printers";
            public const string ProductKey = "presenter:ProductKey";
            /// <summary>
            /// Shares its name with Workflows.RecordData. The prefixes "presenter:" and "workflow:"
            /// keep the two keys apart in Items.
            /// </summary>
            public const string RecordData = "presenter:RecordData";
            public const string RecordingFileDetails = "presenter:RecordingFileDetails";
            public const string RecordingSaved = "presenter:RecordingSaved";
            public const string RemoteAccess = "presenter:RemoteAccess";
            public const string SaveReport = "presenter:SaveReport";
            public const string Scan = "presenter:Scan";
            public const string ScanMenu = "presenter:ScanMenu";
            public const string ScreenBrightness = "presenter:ScreenBrightness";
            public const string SelectDefaultPrinter = "presenter:SelectDefaultPrinter";
            public const string SelectDrive = "presenter:SelectDrive";
            public const string SelectPrinter = "presenter:SelectPrinter";
            public const string SoftwareUpdate = "presenter:SoftwareUpdate";
            public const string SpecsTrip = "presenter:SpecsTrip";
            public const string StartRecording = "presenter:StartRecording";
            public const string Tests = "presenter:Tests";
            public const string Time = "presenter:Time";
            public const string TimeZone = "presenter:TimeZone";
            public const string Units = "presenter:Units";
            public const string UnuninstallApplications = "presenter:UninstallApplications";
            public const string VehicleId = "presenter:VehicleId";
            public const string VehicleSummary = "presenter:VehicleSummary";
            public const string WirelessNetworks = "presenter:WirelessNetworks";
            public const string WirelessOptions = "presenter:WirelessOptions";
        }

        /// <summary>
        /// Keys of the views in RootWorkItem.SmartParts.
        /// </summary>
        public static class SmartParts
        {
            /// <summary>
            /// Each value is "view:" plus the screen name. Every presenter key has a view key with
            /// the same text after the prefix.
            /// </summary>
            public const string About = "view:About";
            public const string AccountDetails = "view:AccountDetails";
            public const string ActivateApplications = "view:ActivateApplications";
            public const string ActivationCode = "view:ActivationCode";
            public const string AddPrinter = "view:AddPrinter";
            public const string AddWirelessNetwork = "view:AddWirelessNetwork";
            public const string Admin = "view:Admin";
            public const string AdvancedTools = "view:AdvancedTools";
            public const string BusDiagnostics = "view:BusDiagnostics";
            public const string Calibrations = "view:Calibrations";
            public const string CalibrationsFailed = "view:CalibrationsFailed";
            public const string ChangeSession = "view:ChangeSession";
            public const string Configure = "view:Configure";
            public const string ConfigureEthernetAdapter = "view:ConfigureEthernetAdapter";
            public const string ConfigureProxy = "view:ConfigureProxy";
            public const string ConfigureWirelessAdapter = "view:ConfigureWirelessAdapter";
            public const string ConnectWireless = "view:ConnectWireless";
            public const string Connections = "view:Connections";
            public const string CreateAccount = "view:CreateAccount";
            public const string Date = "view:Date";
            public const string DateTime = "view:DateTime";
            public const string DeviceNickname = "view:DeviceNickname";
            public const string FaultDetails = "view:FaultDetails";
            public const string Faults = "view:Faults";
            public const string FileDetails = "view:FileDetails";
            public const string ForgotPassword = "view:ForgotPassword";
            public const string FreezeFrame = "view:FreezeFrame";
            public const string GraphData = "view:GraphData";
            public const string HardwareProductKey = "view:HardwareProductKey";
            public const string Home = "view:Home";
            public const string InstallApplications = "view:InstallApplications";
            public const string Language = "view:Language";
            public const string LiveData = "view:LiveData";
            public const string LiveDataDetails = "view:LiveDataDetails";
            public const string Login = "view:Login";
            public const string ManageApplications = "view:ManageApplications";
            public const string ManageFiles = "view:ManageFiles";
            public const string Message = "view:Message";
            public const string MigrateToUrs = "view:MigrateToUrs";
            public const string Network = "view:Network";
            public const string PlayData = "view:PlayData";
            public const string PrintOrSave = "view:PrintOrSave";
            public const string Printers = "view:Printers";
            public const string ProductKey = "view:ProductKey";
            public const string RecordData = "view:RecordData";
            public const string RecordingFileDetails = "view:RecordingFileDetails";
            public const string RecordingSaved = "view:RecordingSaved";
            public const string RemoteAccess = "view:RemoteAccess";
            /// <summary>
            /// The only view key with no presenter key of the same name, and the only one whose
            /// name ends in View.
            /// </summary>
            public const string SafetyMessageView = "view:SafetyMessageView";
            public const string SaveReport = "view:SaveReport";
            public const string Scan = "view:Scan";
            public const string ScanMenu = "view:ScanMenu";
            public const string ScreenBrightness = "view:ScreenBrightness";
            public const string SelectDefaultPrinter = "view:SelectDefaultPrinter";
            public const string SelectDrive = "view:SelectDrive";
            public const string SelectPrinter = "view:SelectPrinter";
            public const string SoftwareUpdate = "view:SoftwareUpdate";
            public const string SpecsTrip = "view:SpecsTrip";
            public const string StartRecording = "view:StartRecording";
            public const string Tests = "view:Tests";
            public const string Time = "view:Time";
            public const string TimeZone = "view:TimeZone";
            public const string UninstallApplications = "view:UninstallApplications";
            public const string Units = "view:Units";
            public const string VehicleId = "view:VehicleId";
            public const string VehicleSummary = "view:VehicleSummary";
            public const string WirelessNetworks = "view:WirelessNetworks";
            /// <summary>
            /// With that extra view key, SmartParts holds 68 keys against the 67 in Presenters.
            /// </summary>
            public const string WirelessOptions = "view:WirelessOptions";
        }

        /// <summary>
        /// Keys of the workflows in RootWorkItem.Items.
        /// </summary>
        public static class Workflows
        {
            /// <summary>
            /// Five keys with the prefix "workflow:". ActivateApplications and RecordData match
            /// presenter and view names, while PrintSaveReport, RegisterDevice and SaveGraph have
            /// no screen key of the same name.
            /// </summary>
            public const string ActivateApplications = "workflow:ActivateApplications";
            public const string PrintSaveReport = "workflow:PrintSaveReport";
            /// <summary>
            /// The same name also appears as a presenter key and as a view key, so only the prefix
            /// tells the three registrations apart.
            /// </summary>
            public const string RecordData = "workflow:RecordData";
            public const string RegisterDevice = "workflow:RegisterDevice";
            public const string SaveGraph = "workflow:SaveGraph";
        }

        /// <summary>
        /// The workspaces MainForm creates (see Infrastructure.Constants.CommonWorkspaces).
        /// </summary>
        public static class CommonWorkspaces
        {
            /// <summary>
            /// Reads the shared workspace on every access without caching it, so it returns
            /// whatever that property holds at the time, including null when that is null.
            /// </summary>
            public static OpenNETCF.IoC.UI.DeckWorkspace Body
            {
                // global:: starts the lookup at the root namespace, so the path cannot bind to
                // this Constants class or any nearer name. A bare CommonWorkspaces.Body here would
                // call this same property and recurse.
                get { return global::Dorvodor.PocketIQ.Infrastructure.Constants.CommonWorkspaces.Body; }
            }
        }
    }
}

// Stand-in for the enums of Dorvodor.IQ.Xvds (the XVDS vehicle-link runtime). Names that the callers
// use as synonyms share one value. Protocol, AutoIdScanMode and CategoryType are written by name in
// files (LMTCFG.xml, Bypass.xml, the simulated-vehicle file).
using System;

namespace Dorvodor.IQ.Xvds
{
    public enum Protocol : short
    {
        UNDEFINED = 0,
        SAEJ1708 = 1,
        J1939 = 2,
        Volvo_86_111 = 3,
        Gen2_CAN608 = 4,
        CAN250 = 5,
        Jbus = 6,
        Can = 7,
        SpecialTable = 8,
        UseProtocolIdInEcuId = 9,
        UseSpecifiedProtocol = 10,
        Datalink = 11,
        CcdOrS_eJ1850 = 12,
        DlcOrDlpMpp2 = 13,
        HeavyDutyCan = 14,
        Obd2 = 15,
        Diesel = 16,
        Cjdd = 17,
        J1850_VPW = 18,
        ISO_14230_KWP = 19,
        ISO_14230_KWP71 = 20,
        J1850_PWM = 21,
        GM_MSCAN = 22,
        ISO_15765_CAN = 23
    }

    public enum AutoIdScanMode
    {
        None = 0,
        AutoIdSelection = None,
        Normal,
        NormalMode,
        SingleECU,
        tcpvnlance,
        PowertrainMode,
        DpfAutoScan,
        UserPreference,
        SpecificTest,
        ManualLoad,
        File,
        HeavyDutyAutoMode,
        HeavyDutyManualMode,
        Obd2ModeDynamicScan,
        HdrManualMode,
        ModuleConfigurationMode,
        AutoIdEcuByEcuMode,
        AID_SCAN_ALL
    }

    public enum CategoryType
    {
        Unknown = 0,
        DataList = 1,
        Datapoint = DataList,
        Datapoints = DataList,
        Record = DataList,
        Parameter = 2,
        Calibration = Parameter,
        ProgrammableParameters = Parameter,
        Test = 3,
        /// <summary>Stored values of a fault's freeze frame (reached through GetCategoryById).</summary>
        FreezeFrame = 4
    }

    [Flags]
    public enum DatapointAttributes
    {
        None = 0,
        Value = 0x1,
        ValueThis = Value,
        ReadValue = Value,
        UnitValueSymbolicValue = 0x2,
        EnglishValue = 0x4,
        MetricValue = 0x8,
        EnglishUnits = 0x10,
        MetricUnits = 0x20,
        Name = 0x40,
        ShortDescription = 0x80,
        LongDescription = 0x100,
        Descriptions = Name | ShortDescription | LongDescription,
        Displayed = 0x200,
        Writable = 0x400,
        WriteValue = Writable,
        ReadOnly = 0x800,
        IsReadOnly = ReadOnly,
        IsExternal = 0x1000,
        IsAscii = 0x2000,
        ValueHasBeenSet = 0x4000,
        CanBeUsedInReport = 0x8000,
        ValueFormatterAssigned = 0x10000,
        Render = 0x20000,
        All = 0xFFFF,
        Everything = 0x3FFFF
    }

    public enum UnitType
    {
        Metric = 0,
        Si = Metric,
        ImpEnc = 1,
        English = ImpEnc
    }

    public enum PowerSource
    {
        Battery = 0,
        BatteryPower = Battery,
        Ignition = 1
    }

    public enum ConnectionStatus
    {
        Disconnected = 0,
        Connected = 1,
        Lost = 2
    }

    /// <summary>Outcome of Module.Register (not the licence status).</summary>
    public enum RegistrationStatus
    {
        NotRegistered = 0,
        Success = 1,
        Failed = 2
    }

    public enum XvdsResult
    {
        Ok = 0,
        Success = Ok,
        Failed = 1,
        NotSupported = 2,
        HostSignallingNotSupported = 3
    }

    public enum VehicleAppCommand
    {
        EnterParameters,
        ExitParameters,
        UpdateStatus,
        StopStatus,
        BeginCalibration,
        EndCalibration,
        UpdatePendingParameters,
        UpdateTripValues,
        GetVin,
        StartApp,
        GetNumberOfPendingParameters,
        GetDataForDTC_FreezeFrame
    }

    /// <summary>Universal datapoint ids; other ids are cast from int (1 model year, 19 engine serial, ...).</summary>
    public enum Udi
    {
        GetEngineId = 10001,
        ModuleSystemName = 10002
    }

    public enum ReasonIdentifiers
    {
        None = 0,
        FlashingProgress = 1,
        HideProgress = 2
    }

    /// <summary>Machine group of a test message (field 0); equals the StartGxTest_2 test command.</summary>
    public enum MachineGroup
    {
        T3gCalibration = 1
    }

    /// <summary>Module ids of the light/medium-truck suite members.</summary>
    public enum AutoIdModuleCode
    {
        Ic = 1037,
        Eld = 1038
    }

    public enum LogAuthor
    {
        AutoIdScan = 1,
        Client = 2
    }

    [Flags]
    public enum LogFileOptions
    {
        None = 0,
        AppendData = 1
    }
}

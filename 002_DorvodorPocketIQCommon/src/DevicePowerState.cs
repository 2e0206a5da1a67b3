namespace Dorvodor.PocketIQ.Common
{
    /// <summary>
    /// Device power states as used by the power manager (CEDEVICE_POWER_STATE).
    /// </summary>
    public enum DevicePowerState
    {
        PwrDeviceUnspecified = -1,
        D0 = 0,
        D1 = 1,
        D2 = 2,
        D3 = 3,
        D4 = 4
    }
}

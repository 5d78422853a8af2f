/*
 * Battery states numbered 0 to 9 in declaration order, with Unknown set apart at 0xFF (255).
 */
namespace FenleRix.IPC.Types
{
    public enum BatteryStatus
    {
        Discharging = 0,
        Recharging,
        Charge,
        ChargeComplete,
        RechargingBelowOptimalSpeed,
        InvalidBatteryType,
        ThermalError,
        OtherChargingError,
        StartChargingAndDisconnectRF,
        Invalid,

        Unknown = 0xFF
    }
}

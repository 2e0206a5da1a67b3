/* Stand-in for the Windows CE coredll.dll power-manager calls of PowerManagement
   (002_DorvodorPocketIQCommon): this machine has no power manager, so the calls change nothing,
   report success and every device at full power (D0). Built by the Common project's build. */
#include <stdint.h>

void SetCleanRebootFlag(void) {}

uint32_t SetSystemPowerState(const void *state, uint32_t flags, uint32_t options) { return 0; }

void SystemIdleTimerReset(void) {}

uint32_t SetDevicePower(const void *device, uint32_t flags, int32_t state) { return 0; }

uint32_t GetDevicePower(const void *device, uint32_t flags, int32_t *state)
{
    *state = 0;
    return 0;
}

/* Stand-in for the Windows CE coredll.dll calls of PowerManagement (002_DorvodorPocketIQCommon)
   and SetDateTime (007_DorvodorPocketIQInfrastructure): this machine has no power manager, so the
   power calls change nothing, report success and every device at full power (D0); SetLocalTime
   accepts a valid local time and keeps it as the device clock (its distance from this machine's
   clock, which is left alone). Built by the Common project's build. */
#include <stddef.h>
#include <stdint.h>
#include <time.h>

typedef struct
{
    uint16_t wYear, wMonth, wDayOfWeek, wDay, wHour, wMinute, wSecond, wMilliseconds;
} SYSTEMTIME;

/* The device clock less this machine's clock, in seconds. */
static long long deviceClockOffset;

void SetCleanRebootFlag(void) {}

uint32_t SetSystemPowerState(const void *state, uint32_t flags, uint32_t options) { return 0; }

void SystemIdleTimerReset(void) {}

uint32_t SetDevicePower(const void *device, uint32_t flags, int32_t state) { return 0; }

uint32_t GetDevicePower(const void *device, uint32_t flags, int32_t *state)
{
    *state = 0;
    return 0;
}

/* Returns nonzero when the time is a valid date and time of day (years 1601-30827, as on the
   device) and is now the device clock; zero, leaving the clock as it was, otherwise. */
int32_t SetLocalTime(const SYSTEMTIME *time_)
{
    static const int days[] = { 31, 28, 31, 30, 31, 30, 31, 31, 30, 31, 30, 31 };
    if (time_ == NULL || time_->wYear < 1601 || time_->wYear > 30827 || time_->wMonth < 1 || time_->wMonth > 12 ||
        time_->wHour > 23 || time_->wMinute > 59 || time_->wSecond > 59 || time_->wMilliseconds > 999)
    {
        return 0;
    }
    int leap = (time_->wYear % 4 == 0 && time_->wYear % 100 != 0) || time_->wYear % 400 == 0;
    if (time_->wDay < 1 || time_->wDay > days[time_->wMonth - 1] + (time_->wMonth == 2 && leap))
    {
        return 0;
    }

    struct tm local = { 0 };
    local.tm_year = time_->wYear - 1900;
    local.tm_mon = time_->wMonth - 1;
    local.tm_mday = time_->wDay;
    local.tm_hour = time_->wHour;
    local.tm_min = time_->wMinute;
    local.tm_sec = time_->wSecond;
    local.tm_isdst = -1;
    deviceClockOffset = (long long)mktime(&local) - (long long)time(NULL);
    return 1;
}

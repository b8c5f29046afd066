/* Stand-in for the Windows Mobile OS library coredll.dll: the power, message-queue, idle-timer
   and special-folder calls that the program declares. Plain: every call succeeds, no power event
   ever comes, and WaitForSingleObject sleeps its timeout and answers WAIT_TIMEOUT. */
#include <stdint.h>
#include <string.h>
#include <unistd.h>

#define WAIT_TIMEOUT 0x102
static char handle;

void SystemIdleTimerReset(void) {}
int PowerPolicyNotify(int message, int data) { return 1; }
void *RequestPowerNotifications(void *queue, unsigned flags) { return &handle; }
int StopPowerNotifications(void *h) { return 1; }
unsigned WaitForSingleObject(void *h, int milliseconds)
{
    if (milliseconds > 0) usleep((useconds_t)milliseconds * 1000);
    return WAIT_TIMEOUT;
}
void *CreateMsgQueue(const char *name, void *options) { return &handle; }
int CloseMsgQueue(void *queue) { return 1; }
int ReadMsgQueue(void *queue, void *buffer, unsigned size, unsigned *read, int timeout, unsigned *flags)
{
    *read = 0;
    *flags = 0;
    return 0;
}
void *SetDevicePower(const char *device, unsigned flags, int state) { return 0; }
void *SetSystemPowerState(const char *state, unsigned flags, int options) { return 0; }
void *SetPowerRequirement(const char *device, int state, unsigned flags, const char *system, unsigned stateFlags) { return &handle; }
int ReleasePowerRequirement(void *request) { return 0; }
int SHGetSpecialFolderPath(void *owner, char *path, int folder, int create)
{
    strcpy(path, "\\Program Files");
    return 1;
}

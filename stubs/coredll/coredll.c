/*
 * Stand-in for Windows CE's coredll.dll, built into libcoredll.so beside each program so that
 * Mono finds it for DllImport("coredll.dll") (coredll.dll.config maps the other spellings the
 * code uses: CoreDll.dll, Coredll.dll, coredll.Dll, CoreDLL). This machine has no Windows CE: each
 * entry point the code calls returns a neutral value and changes nothing on the host.
 *
 * GetAsyncKeyState reports as held the virtual keys listed, in decimal and comma separated, in the
 * environment variable COREDLL_KEYS_DOWN; for example COREDLL_KEYS_DOWN=38 holds the up arrow, which
 * asks the instrument program for its service start.
 *
 * The power key signals the one named event the code waits on (the power button's): a press is a
 * file appearing at the path named in the environment variable COREDLL_POWER_KEY; for example, with
 * COREDLL_POWER_KEY=/tmp/power, `touch /tmp/power` presses the key. The wait takes the press (the
 * file is removed), as the device's event resets itself once a waiter is released.
 */
#include <stdint.h>
#include <stdlib.h>
#include <string.h>
#include <unistd.h>

#define WAIT_OBJECT_0 0
#define WAIT_TIMEOUT 0x102

/* Keys: a key listed in COREDLL_KEYS_DOWN is down (high bit set), any other is up. */
int16_t GetAsyncKeyState(int32_t virtualKey)
{
    const char *keys = getenv("COREDLL_KEYS_DOWN");
    while (keys != NULL && *keys != '\0')
    {
        char *end;
        long key = strtol(keys, &end, 10);
        if (end == keys)
            break;
        if (key == virtualKey)
            return (int16_t)0x8000;
        keys = (*end == ',') ? end + 1 : end;
    }
    return 0;
}

/* Cursor and windows: nothing to move, no message handled. */
int32_t SetCursorPos(int32_t x, int32_t y) { (void)x; (void)y; return 1; }
intptr_t SendMessage(intptr_t hWnd, int32_t msg, intptr_t wParam, intptr_t lParam)
{
    (void)hWnd; (void)msg; (void)wParam; (void)lParam;
    return 0;
}

/* Registry and locale: the managed registry is Mono's own; the locale is left as the host has it. */
int32_t RegFlushKey(intptr_t hKey) { (void)hKey; return 0; }
int32_t IsValidLocale(uint32_t locale, uint32_t flags) { (void)locale; (void)flags; return 1; }
int32_t SetUserDefaultLCID(uint32_t locale) { (void)locale; return 1; }
int32_t SetUserDefaultUILanguage(uint32_t locale) { (void)locale; return 1; }

/* Clock: the host clock is not set; FALSE tells so. */
uint32_t SetSystemTime(const void *systemTime) { (void)systemTime; return 0; }

/* Memory: the status carries its length only; the store/RAM division has a 4 KB page. */
void GlobalMemoryStatus(int32_t *status)
{
    int32_t length = status[0];
    memset(status, 0, 8 * sizeof(int32_t));
    status[0] = length;
}
int32_t GetSystemMemoryDivision(int32_t *storePages, int32_t *ramPages, int32_t *pageSize)
{
    *storePages = 0;
    *ramPages = 0;
    *pageSize = 4096;
    return 0;
}
int32_t SetSystemMemoryDivision(int32_t storePages) { (void)storePages; return 0; }

/* Sound: nothing to reload. */
void AudioUpdateFromRegistry(void) { }

/* Events: the power key's event, signalled by a press (see above); a wait polls for it every 50 ms
   until its timeout (INFINITE, -1: none). */
intptr_t CreateEvent(intptr_t attributes, int32_t manualReset, int32_t initialState, const void *name)
{
    (void)attributes; (void)manualReset; (void)initialState; (void)name;
    return 1;
}
int32_t WaitForSingleObject(intptr_t handle, int32_t timeout)
{
    const char *powerKey = getenv("COREDLL_POWER_KEY");
    int32_t waited = 0;
    (void)handle;
    for (;;)
    {
        if (powerKey != NULL && *powerKey != '\0' && unlink(powerKey) == 0)
            return WAIT_OBJECT_0;
        if (timeout >= 0 && waited >= timeout)
            return WAIT_TIMEOUT;
        usleep(50 * 1000);
        waited += 50;
    }
}

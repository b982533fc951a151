/*
 * Stand-in for the Windows functions (user32, shell32, kernel32) that the program calls, for
 * running it under Mono on Linux. Mono looks for "user32.dll" as libuser32.so (and "User32.dll"
 * as libUser32.so) and "shell32.dll" as libshell32.so; the Makefile builds this one file under
 * those names. "kernel32.dll" Mono maps to the symbols already loaded in the process, where this
 * library is once Mono has loaded it as user32 (its own text drawing does so in the first paint of
 * a window). There are no windows to command here:
 * the window functions answer "nothing done / no window", SHGetFileInfo hands out a blank 16x16
 * libgdiplus bitmap as the icon (under Mono an icon handle is a GpImage), and GlobalMemoryStatusEx
 * reports this machine's memory from sysinfo(2).
 */
#include <stdint.h>
#include <sys/stat.h>
#include <sys/sysinfo.h>

/* libgdiplus, which Mono's System.Drawing has already started. */
int GdipCreateBitmapFromScan0(int width, int height, int stride, int format, void *scan0, void **bitmap);
int GdipDisposeImage(void *image);
#define PixelFormat32bppARGB 0x0026200A

/* user32 */
int SetForegroundWindow(int32_t hwnd) { return 0; }
intptr_t SendMessage(void *hwnd, uint32_t msg, intptr_t wparam, intptr_t lparam) { return 0; }
uint32_t MapVirtualKey(uint32_t code, uint32_t mapType) { return 0; }
void *GetOpenClipboardWindow(void) { return 0; }
uint32_t GetWindowThreadProcessId(void *hwnd, uint32_t *processId)
{
    if (processId) *processId = 0;
    return 0;
}

int DestroyIcon(void *icon) { return icon && GdipDisposeImage(icon) == 0; }

/* shell32 */
#define SHGFI_ICON 0x100
typedef struct {
    void *hIcon;
    intptr_t iIcon;
    uint32_t dwAttributes;
    char szDisplayName[260];
    char szTypeName[80];
} SHFILEINFO;

intptr_t SHGetFileInfo(const char *path, uint32_t attributes, SHFILEINFO *info, uint32_t size, uint32_t flags)
{
    struct stat st;
    if (!path || stat(path, &st) != 0) return 0;
    if (flags & SHGFI_ICON) {
        info->hIcon = 0;
        if (GdipCreateBitmapFromScan0(16, 16, 0, PixelFormat32bppARGB, 0, &info->hIcon) != 0) return 0;
    }
    return 1;
}

/* kernel32 */
typedef struct {
    uint32_t dwLength;
    uint32_t dwMemoryLoad;
    uint64_t ullTotalPhys;
    uint64_t ullAvailPhys;
    uint64_t ullTotalPageFile;
    uint64_t ullAvailPageFile;
    uint64_t ullTotalVirtual;
    uint64_t ullAvailVirtual;
    uint64_t ullAvailExtendedVirtual;
} MEMORYSTATUSEX;

int GlobalMemoryStatusEx(MEMORYSTATUSEX *status)
{
    struct sysinfo si;
    if (!status || sysinfo(&si) != 0) return 0;
    status->ullTotalPhys = (uint64_t)si.totalram * si.mem_unit;
    status->ullAvailPhys = (uint64_t)si.freeram * si.mem_unit;
    status->ullTotalPageFile = status->ullTotalPhys + (uint64_t)si.totalswap * si.mem_unit;
    status->ullAvailPageFile = status->ullAvailPhys + (uint64_t)si.freeswap * si.mem_unit;
    status->ullTotalVirtual = status->ullTotalPageFile;
    status->ullAvailVirtual = status->ullAvailPageFile;
    status->ullAvailExtendedVirtual = 0;
    status->dwMemoryLoad = status->ullTotalPhys ? (uint32_t)(100 - status->ullAvailPhys * 100 / status->ullTotalPhys) : 0;
    return 1;
}

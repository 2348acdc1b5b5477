/* Stands in for Windows' user32.dll under Mono, which has none: the exe's config maps "user32.dll" to this
 * libuser32.so. It holds only the entry points the program calls. Keys follow a US layout. Messages, carets and
 * window styles belong to Mono's own windows, out of reach here: those calls change nothing and return 0.
 * mouse_event clicks through the X server's XTest extension, loaded when first needed. */
#include <dlfcn.h>
#include <stdint.h>
#include <string.h>

/* Virtual key and set-1 scan code pairs. Left/right keys come before the generic ones and the navigation keys
 * before the number pad, so a scan code finds them first. */
static const unsigned char keys[][2] = {
    {0x1B, 0x01}, {0x08, 0x0E}, {0x09, 0x0F}, {0x0D, 0x1C}, {0x20, 0x39}, {0x14, 0x3A},
    {0xA0, 0x2A}, {0xA1, 0x36}, {0xA2, 0x1D}, {0xA3, 0x1D}, {0xA4, 0x38}, {0xA5, 0x38},
    {0x10, 0x2A}, {0x11, 0x1D}, {0x12, 0x38}, {0x5B, 0x5B}, {0x5C, 0x5C}, {0x5D, 0x5D},
    {'1', 0x02}, {'2', 0x03}, {'3', 0x04}, {'4', 0x05}, {'5', 0x06}, {'6', 0x07}, {'7', 0x08}, {'8', 0x09},
    {'9', 0x0A}, {'0', 0x0B},
    {'Q', 0x10}, {'W', 0x11}, {'E', 0x12}, {'R', 0x13}, {'T', 0x14}, {'Y', 0x15}, {'U', 0x16}, {'I', 0x17},
    {'O', 0x18}, {'P', 0x19}, {'A', 0x1E}, {'S', 0x1F}, {'D', 0x20}, {'F', 0x21}, {'G', 0x22}, {'H', 0x23},
    {'J', 0x24}, {'K', 0x25}, {'L', 0x26}, {'Z', 0x2C}, {'X', 0x2D}, {'C', 0x2E}, {'V', 0x2F}, {'B', 0x30},
    {'N', 0x31}, {'M', 0x32},
    {0xBD, 0x0C}, {0xBB, 0x0D}, {0xDB, 0x1A}, {0xDD, 0x1B}, {0xBA, 0x27}, {0xDE, 0x28}, {0xC0, 0x29},
    {0xDC, 0x2B}, {0xBC, 0x33}, {0xBE, 0x34}, {0xBF, 0x35}, {0xE2, 0x56},
    {0x70, 0x3B}, {0x71, 0x3C}, {0x72, 0x3D}, {0x73, 0x3E}, {0x74, 0x3F}, {0x75, 0x40}, {0x76, 0x41},
    {0x77, 0x42}, {0x78, 0x43}, {0x79, 0x44}, {0x7A, 0x57}, {0x7B, 0x58}, {0x90, 0x45}, {0x91, 0x46},
    {0x24, 0x47}, {0x26, 0x48}, {0x21, 0x49}, {0x25, 0x4B}, {0x27, 0x4D}, {0x23, 0x4F}, {0x28, 0x50},
    {0x22, 0x51}, {0x2D, 0x52}, {0x2E, 0x53},
    {0x67, 0x47}, {0x68, 0x48}, {0x69, 0x49}, {0x6D, 0x4A}, {0x64, 0x4B}, {0x65, 0x4C}, {0x66, 0x4D},
    {0x6B, 0x4E}, {0x61, 0x4F}, {0x62, 0x50}, {0x63, 0x51}, {0x60, 0x52}, {0x6E, 0x53}, {0x6A, 0x37}, {0x6F, 0x35},
};

/* Punctuation keys: virtual key, plain and shifted character. */
static const char punctuation[][3] = {
    {(char)0xBD, '-', '_'}, {(char)0xBB, '=', '+'}, {(char)0xDB, '[', '{'}, {(char)0xDD, ']', '}'},
    {(char)0xBA, ';', ':'}, {(char)0xDE, '\'', '"'}, {(char)0xC0, '`', '~'}, {(char)0xDC, '\\', '|'},
    {(char)0xE2, '\\', '|'}, {(char)0xBC, ',', '<'}, {(char)0xBE, '.', '>'}, {(char)0xBF, '/', '?'},
};

static const char shifted_digits[] = ")!@#$%^&*(";

/* The character of a key with Shift up or down and Caps Lock off or on, 0 for none. */
static int key_char(unsigned int vk, int shift, int caps)
{
    if (vk >= 'A' && vk <= 'Z')
        return shift != caps ? (int)vk : (int)vk + 32;
    if (vk >= '0' && vk <= '9')
        return shift ? shifted_digits[vk - '0'] : (int)vk;
    if (vk >= 0x60 && vk <= 0x69)
        return '0' + (int)(vk - 0x60);
    for (size_t i = 0; i < sizeof punctuation / sizeof punctuation[0]; i++)
        if ((unsigned char)punctuation[i][0] == vk)
            return punctuation[i][shift ? 2 : 1];
    switch (vk) {
    case 0x20: return ' ';
    case 0x08: return '\b';
    case 0x09: return '\t';
    case 0x0D: return '\r';
    case 0x1B: return 0x1B;
    case 0x6A: return '*';
    case 0x6B: return '+';
    case 0x6D: return '-';
    case 0x6E: return '.';
    case 0x6F: return '/';
    }
    return 0;
}

/* uMapType: 0 virtual key to scan code, 1 scan code to virtual key (Shift, Ctrl, Alt not told apart),
 * 2 virtual key to unshifted character (letters in upper case), 3 scan code to virtual key with left and right
 * told apart. */
unsigned int MapVirtualKey(unsigned int uCode, unsigned int uMapType)
{
    size_t count = sizeof keys / sizeof keys[0];
    if (uMapType == 2)
        return (unsigned int)key_char(uCode, 0, 1);
    for (size_t i = 0; i < count; i++) {
        if (uMapType == 0 && keys[i][0] == uCode)
            return keys[i][1];
        if ((uMapType == 1 || uMapType == 3) && keys[i][1] == uCode) {
            unsigned int vk = keys[i][0];
            if (uMapType == 1 && vk >= 0xA0 && vk <= 0xA5)
                vk = 0x10 + (vk - 0xA0) / 2;
            return vk;
        }
    }
    return 0;
}

/* Writes the character the key gives with the key state (0x80: held, 0x01: toggled) and returns 1, or 0 for none.
 * Ctrl turns letters and [ \ ] into control characters; Ctrl with Alt gives nothing on a US layout. */
int ToUnicode(unsigned int wVirtKey, unsigned int wScanCode, const unsigned char *lpKeyState, uint16_t *pwszBuff,
              int cchBuff, unsigned int wFlags)
{
    int shift = (lpKeyState[0x10] & 0x80) != 0;
    int ctrl = (lpKeyState[0x11] & 0x80) != 0;
    int alt = (lpKeyState[0x12] & 0x80) != 0;
    int caps = (lpKeyState[0x14] & 0x01) != 0;
    int c = key_char(wVirtKey, shift, caps);
    (void)wScanCode;
    (void)wFlags;
    if (ctrl) {
        int plain = key_char(wVirtKey, 0, 0);
        if (alt)
            c = 0;
        else if ((plain >= 'a' && plain <= 'z') || plain == '[' || plain == '\\' || plain == ']')
            c = plain & 0x1F;
        else if (plain == '\b')
            c = 0x7F;
        else if (plain == '\r')
            c = '\n';
        else if (plain != ' ')
            c = 0;
    }
    if (c == 0 || cchBuff < 1)
        return 0;
    pwszBuff[0] = (uint16_t)c;
    if (cchBuff > 1)
        pwszBuff[1] = 0;
    return 1;
}

/* Win32 SCROLLINFO; every field is 4 bytes wide. */
typedef struct {
    uint32_t cbSize, fMask;
    int32_t nMin, nMax;
    uint32_t nPage;
    int32_t nPos, nTrackPos;
} SCROLLINFO;

enum { SIF_RANGE = 0x1, SIF_PAGE = 0x2, SIF_POS = 0x4, SIF_TRACKPOS = 0x10 };

/* One record per window and bar, since no real scroll bar is reachable from here. */
static struct {
    void *hwnd;
    int bar;
    SCROLLINFO info;
} scrolls[64];

static SCROLLINFO *scroll_record(void *hwnd, int bar)
{
    for (int i = 0; i < 64; i++) {
        if (scrolls[i].hwnd == hwnd && scrolls[i].bar == bar)
            return &scrolls[i].info;
        if (scrolls[i].hwnd == NULL) {
            scrolls[i].hwnd = hwnd;
            scrolls[i].bar = bar;
            return &scrolls[i].info;
        }
    }
    return &scrolls[63].info;
}

int GetScrollInfo(void *hwnd, int nBar, SCROLLINFO *lpsi)
{
    SCROLLINFO *record = scroll_record(hwnd, nBar);
    if (lpsi->fMask & SIF_RANGE) {
        lpsi->nMin = record->nMin;
        lpsi->nMax = record->nMax;
    }
    if (lpsi->fMask & SIF_PAGE)
        lpsi->nPage = record->nPage;
    if (lpsi->fMask & SIF_POS)
        lpsi->nPos = record->nPos;
    if (lpsi->fMask & SIF_TRACKPOS)
        lpsi->nTrackPos = record->nPos;
    return 1;
}

int SetScrollInfo(void *hwnd, int nBar, const SCROLLINFO *lpsi, int redraw)
{
    SCROLLINFO *record = scroll_record(hwnd, nBar);
    (void)redraw;
    if (lpsi->fMask & SIF_RANGE) {
        record->nMin = lpsi->nMin;
        record->nMax = lpsi->nMax;
    }
    if (lpsi->fMask & SIF_PAGE)
        record->nPage = lpsi->nPage;
    if (lpsi->fMask & SIF_POS)
        record->nPos = lpsi->nPos;
    return record->nPos;
}

unsigned int GetCaretBlinkTime(void)
{
    return 500;
}

int GetCaretPos(int32_t *lpPoint)
{
    lpPoint[0] = 0;
    lpPoint[1] = 0;
    return 0;
}

int ShowCaret(void *hwnd)
{
    (void)hwnd;
    return 0;
}

intptr_t SendMessage(void *hWnd, uint32_t msg, intptr_t wParam, intptr_t lParam)
{
    (void)hWnd;
    (void)msg;
    (void)wParam;
    (void)lParam;
    return 0;
}

int32_t GetWindowLong(void *hWnd, int nIndex)
{
    (void)hWnd;
    (void)nIndex;
    return 0;
}

intptr_t GetWindowLongPtr(void *hWnd, int nIndex)
{
    (void)hWnd;
    (void)nIndex;
    return 0;
}

int32_t SetWindowLong(void *hWnd, int nIndex, int32_t dwNewLong)
{
    (void)hWnd;
    (void)nIndex;
    (void)dwNewLong;
    return 0;
}

intptr_t SetWindowLongPtr(void *hWnd, int nIndex, intptr_t dwNewLong)
{
    (void)hWnd;
    (void)nIndex;
    (void)dwNewLong;
    return 0;
}

/* dwFlags: 0x02 left button down, 0x04 left button up; the click lands where the pointer is. */
void mouse_event(uint32_t dwFlags, uint32_t dx, uint32_t dy, uint32_t dwData, uintptr_t dwExtraInfo)
{
    static void *display;
    static int (*fake_button)(void *, unsigned int, int, unsigned long);
    static int (*flush)(void *);
    (void)dx;
    (void)dy;
    (void)dwData;
    (void)dwExtraInfo;
    if (display == NULL) {
        void *x11 = dlopen("libX11.so.6", RTLD_LAZY);
        void *xtst = dlopen("libXtst.so.6", RTLD_LAZY);
        void *(*open_display)(const char *);
        if (x11 == NULL || xtst == NULL)
            return;
        open_display = (void *(*)(const char *))dlsym(x11, "XOpenDisplay");
        flush = (int (*)(void *))dlsym(x11, "XFlush");
        fake_button = (int (*)(void *, unsigned int, int, unsigned long))dlsym(xtst, "XTestFakeButtonEvent");
        display = open_display(NULL);
        if (display == NULL)
            return;
    }
    if (dwFlags & 0x02)
        fake_button(display, 1, 1, 0);
    if (dwFlags & 0x04)
        fake_button(display, 1, 0, 0);
    flush(display);
}

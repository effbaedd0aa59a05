/* Stand-in for the window-system calls of Windows' user32 that ExWinFm imports. The window system
 * is the host, which is not rebuilt here: these only let the library's code run under Mono. Posted
 * and sent messages are dropped and nothing flashes. Built by the test project as libuser32.so
 * beside the test binaries. */
#include <stdint.h>

intptr_t PostMessage(intptr_t hWnd, uint32_t msg, intptr_t wParam, intptr_t lParam)
{
    (void)hWnd; (void)msg; (void)wParam; (void)lParam;
    return 0;
}

intptr_t SendMessage(intptr_t hWnd, uint32_t msg, intptr_t wParam, intptr_t lParam)
{
    (void)hWnd; (void)msg; (void)wParam; (void)lParam;
    return 0;
}

int FlashWindow(intptr_t hWnd, int flash)
{
    (void)hWnd; (void)flash;
    return 0;
}

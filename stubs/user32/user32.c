/* Stand-in for the Windows system library user32: the window calls that the project makes
   (035's GetForegroundWindow; 011's and 037's keybd_event and SendMessage). The host here draws
   no top-level window of its own and there is no Windows desktop, so no window is in the
   foreground: the handle is 0 (NULL), as Windows returns when no window is active. */
#include <stdint.h>

intptr_t GetForegroundWindow(void)
{
    return 0;
}

/* No keyboard here and no other program to receive a keystroke (011's practice-dimension window
   presses Esc when it closes): a key event goes nowhere. */
void keybd_event(unsigned char bVk, unsigned char bScan, int dwFlags, intptr_t dwExtraInfo)
{
}

/* No Windows message queue here (the windows hand the focus back to the host's window with
   WM_SETFOCUS/WM_ACTIVATE): no window receives the message, and 0 is returned, as for a message
   that no window procedure handles. */
intptr_t SendMessage(intptr_t hwnd, int wMsg, intptr_t wParam, intptr_t lParam)
{
    return 0;
}

intptr_t SendMessageA(intptr_t hwnd, int wMsg, intptr_t wParam, intptr_t lParam)
{
    return SendMessage(hwnd, wMsg, wParam, lParam);
}

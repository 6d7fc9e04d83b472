/* Stand-in for the Windows system library user32: the window calls that the project makes
   (035's GetForegroundWindow). The host here draws no top-level window of its own and there is
   no Windows desktop, so no window is in the foreground: the handle is 0 (NULL), as Windows
   returns when no window is active. */
#include <stdint.h>

intptr_t GetForegroundWindow(void)
{
    return 0;
}

/* 011's dimension commands and their windows hand the focus back to the host's window
   (WM_SETFOCUS/WM_ACTIVATE) through SendMessageA: there is no host window here to take it, so
   the message is not handled and the result is 0, as Windows gives for an unhandled message. */
intptr_t SendMessageA(intptr_t hwnd, unsigned int msg, intptr_t wparam, intptr_t lparam)
{
    return 0;
}

/* 011's practice-dimension window presses Esc (keybd_event) when it closes to end the host's
   pick: there is no keyboard input queue here, so the key goes nowhere. */
void keybd_event(unsigned char vk, unsigned char scan, unsigned int flags, uintptr_t extra)
{
}

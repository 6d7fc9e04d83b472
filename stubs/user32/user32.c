/* Stand-in for the Windows system library user32: the window calls that the project makes
   (035's GetForegroundWindow). The host here draws no top-level window of its own and there is
   no Windows desktop, so no window is in the foreground: the handle is 0 (NULL), as Windows
   returns when no window is active. */
#include <stdint.h>

intptr_t GetForegroundWindow(void)
{
    return 0;
}

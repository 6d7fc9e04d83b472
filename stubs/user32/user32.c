/* Stand-in for the Windows system library user32: SendMessageA, which the opening dialogs send to
   the host's main window after showing themselves beside it. The host stand-in has no window
   procedure, so no window processes the message and the result is 0, as SendMessage gives for a
   message that nothing handles. */
long SendMessageA(void *hwnd, unsigned int msg, void *wParam, void *lParam)
{
    (void)hwnd; (void)msg; (void)wParam; (void)lParam;
    return 0;
}

/* Stand-in for the Windows system library user32: the window calls that the project makes
   (035's GetForegroundWindow; 011's and 037's keybd_event, SendMessage and PostMessage; 022's ShowScrollBar). The host here draws
   no top-level window of its own and there is no Windows desktop, so no window is in the
   foreground: the handle is 0 (NULL), as Windows returns when no window is active. */
#include <stdint.h>

/* The Mono runtime that runs this process (its embedding interface, exported by the mono program). */
typedef struct _MonoObject MonoObject;
extern void *mono_image_loaded(const char *name);
extern void *mono_class_from_name(void *image, const char *name_space, const char *name);
extern void *mono_class_get_method_from_name(void *klass, const char *name, int param_count);
extern MonoObject *mono_runtime_invoke(void *method, void *obj, void **params, MonoObject **exc);
extern void *mono_object_unbox(MonoObject *obj);

intptr_t GetForegroundWindow(void)
{
    return 0;
}

/* No keyboard here and no other program to receive a keystroke (011's practice-dimension window
   presses Esc when it closes): a key event goes nowhere. */
void keybd_event(unsigned char bVk, unsigned char bScan, int dwFlags, intptr_t dwExtraInfo)
{
}

/* A message to a window of this process goes to its window procedure, as on Windows: Mono's
   Windows Forms keep the windows by handle (XplatUI), SendMessage calls the window procedure at
   once, PostMessage queues the message. No window loaded (no Windows Forms): 0, as for a message
   that no window procedure handles. */
static MonoObject *deliver(const char *call, intptr_t hwnd, int wMsg, intptr_t wParam, intptr_t lParam)
{
    void *image = mono_image_loaded("System.Windows.Forms"), *xplatui, *method;
    void *params[] = { &hwnd, &wMsg, &wParam, &lParam };
    MonoObject *exc = 0;
    if (!image || !(xplatui = mono_class_from_name(image, "System.Windows.Forms", "XplatUI"))) return 0;
    method = mono_class_get_method_from_name(xplatui, call, 4);
    return method ? mono_runtime_invoke(method, 0, params, &exc) : 0;
}

intptr_t SendMessage(intptr_t hwnd, int wMsg, intptr_t wParam, intptr_t lParam)
{
    MonoObject *result = deliver("SendMessage", hwnd, wMsg, wParam, lParam);
    return result ? *(intptr_t *)mono_object_unbox(result) : 0;
}

intptr_t SendMessageA(intptr_t hwnd, int wMsg, intptr_t wParam, intptr_t lParam)
{
    return SendMessage(hwnd, wMsg, wParam, lParam);
}

int PostMessage(intptr_t hwnd, int wMsg, intptr_t wParam, intptr_t lParam)
{
    MonoObject *result = deliver("PostMessage", hwnd, wMsg, wParam, lParam);
    return result ? *(unsigned char *)mono_object_unbox(result) : 0;
}

int PostMessageA(intptr_t hwnd, int wMsg, intptr_t wParam, intptr_t lParam)
{
    return PostMessage(hwnd, wMsg, wParam, lParam);
}

/* 022's detection lists hide their horizontal scroll bar on every message: the stand-in's lists
   are drawn by Mono's own toolkit, so there is no native scroll bar to hide; done. */
int ShowScrollBar(intptr_t hWnd, int wBar, int bShow)
{
    return 1;
}

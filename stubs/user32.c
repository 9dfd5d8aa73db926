/*
 * Stand-in for Windows' clipboard viewer chain (user32) on X11, built into libuser32.so for
 * DllImport("user32.dll"). A thread watches the CLIPBOARD owner with XFixes and sends
 * WM_DRAWCLIPBOARD to the chain's head; a message reaches a Mono Windows Forms window as an
 * _SWF_PostMessageAtom client message sent to the X window whose id is the control's handle.
 */
#include <stdint.h>
#include <pthread.h>
#include <X11/Xlib.h>
#include <X11/extensions/Xfixes.h>

#define WM_DRAWCLIPBOARD 0x0308
#define WM_CHANGECBCHAIN 0x030D

static pthread_mutex_t chainLock = PTHREAD_MUTEX_INITIALIZER;
static Display *watchDisplay;
static Display *sendDisplay;
static int fixesEventBase;
static intptr_t head;

/* Delivers the message to the window; it is posted, so the result is always zero. */
intptr_t SendMessage(intptr_t hwnd, int msg, intptr_t wParam, intptr_t lParam)
{
    XEvent event = { 0 };
    pthread_mutex_lock(&chainLock);
    if (sendDisplay == NULL)
    {
        sendDisplay = XOpenDisplay(NULL);
    }
    if (sendDisplay != NULL)
    {
        event.xclient.type = ClientMessage;
        event.xclient.window = (Window)hwnd;
        event.xclient.message_type = XInternAtom(sendDisplay, "_SWF_PostMessageAtom", False);
        event.xclient.format = 32;
        event.xclient.data.l[0] = hwnd;
        event.xclient.data.l[1] = msg;
        event.xclient.data.l[2] = wParam;
        event.xclient.data.l[3] = lParam;
        XSendEvent(sendDisplay, (Window)hwnd, False, 0, &event);
        XFlush(sendDisplay);
    }
    pthread_mutex_unlock(&chainLock);
    return 0;
}

/* Waits for new owners of the CLIPBOARD selection and tells the chain's head of each. */
static void *WatchClipboard(void *unused)
{
    XEvent event;
    intptr_t current;
    for (;;)
    {
        XNextEvent(watchDisplay, &event);
        if (event.type == fixesEventBase + XFixesSelectionNotify && ((XFixesSelectionNotifyEvent *)&event)->owner != None)
        {
            pthread_mutex_lock(&chainLock);
            current = head;
            pthread_mutex_unlock(&chainLock);
            if (current != 0)
            {
                SendMessage(current, WM_DRAWCLIPBOARD, 0, 0);
            }
        }
    }
    return unused;
}

/* Makes hwnd the head of the chain and returns the previous head. */
intptr_t SetClipboardViewer(intptr_t hwnd)
{
    intptr_t previous = 0;
    int errorBase;
    pthread_t thread;
    pthread_mutex_lock(&chainLock);
    if (watchDisplay == NULL && (watchDisplay = XOpenDisplay(NULL)) != NULL)
    {
        XFixesQueryExtension(watchDisplay, &fixesEventBase, &errorBase);
        XFixesSelectSelectionInput(watchDisplay, DefaultRootWindow(watchDisplay), XInternAtom(watchDisplay, "CLIPBOARD", False), XFixesSetSelectionOwnerNotifyMask);
        XSync(watchDisplay, False);
        pthread_create(&thread, NULL, WatchClipboard, NULL);
    }
    if (watchDisplay != NULL)
    {
        previous = head;
        head = hwnd;
    }
    pthread_mutex_unlock(&chainLock);
    return previous;
}

/* Takes hwnd out of the chain: the head is replaced by next, other viewers are told. */
int ChangeClipboardChain(intptr_t hwnd, intptr_t next)
{
    intptr_t current;
    pthread_mutex_lock(&chainLock);
    current = head;
    if (current == hwnd)
    {
        head = next;
    }
    pthread_mutex_unlock(&chainLock);
    if (current != hwnd && current != 0)
    {
        SendMessage(current, WM_CHANGECBCHAIN, hwnd, next);
    }
    return 1;
}

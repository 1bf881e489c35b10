/*
 * Stand-in for GetKeyboardState from Windows' user32.dll, which Mono does not have.
 * Mono maps user32.dll to this library (dllmap in App.config). It reads the X server's
 * keyboard with XQueryKeymap and sets the high bit (128) of the virtual keys 37 to 40
 * (left, up, right, down) while that arrow key is held; every other key reads as up.
 */
#include <string.h>
#include <X11/Xlib.h>
#include <X11/keysym.h>

static Display *display;

int GetKeyboardState(unsigned char *keystate)
{
	static const KeySym arrows[4] = { XK_Left, XK_Up, XK_Right, XK_Down };
	char keys[32];
	int i;

	memset(keystate, 0, 256);
	if (display == NULL)
		display = XOpenDisplay(NULL);
	if (display == NULL)
		return 0;
	XQueryKeymap(display, keys);
	for (i = 0; i < 4; i++)
	{
		KeyCode code = XKeysymToKeycode(display, arrows[i]);
		if (keys[code / 8] & (1 << (code % 8)))
			keystate[37 + i] = 128;
	}
	return 1;
}

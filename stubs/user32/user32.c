/*
 * Stand-in for Windows' user32.dll under Mono on Linux, built as libuser32.so beside the
 * program. View calls only HideCaret; Mono's controls draw no Win32 caret, so there is none
 * to hide and it reports success. On Windows the real user32 is used.
 */
int HideCaret(void *hWnd)
{
    (void)hWnd;
    return 1;
}

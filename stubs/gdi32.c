/* Stand-in for the Windows gdi32.dll BitBlt under Mono (built as libgdi32.so beside the assemblies).
   There is no Windows screen to copy from, so nothing is drawn; the call succeeds when both device
   contexts are given, as the callers expect. */
int BitBlt(void *dest, int x, int y, int w, int h, void *src, int sx, int sy, int rop)
{
    (void)x; (void)y; (void)w; (void)h; (void)sx; (void)sy; (void)rop;
    return dest != 0 && src != 0;
}

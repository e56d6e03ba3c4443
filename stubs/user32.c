/* Stand-in for the Windows user32.dll under Mono (built by the build as libuser32.so beside the assemblies).
   It keeps the scroll bar info and window longs that the controls set, per window, so their own
   arithmetic runs on what they stored. There is no Windows desktop: GetDC hands out a plain token. */
#include <stdint.h>
#include <string.h>

typedef struct { int size, mask, min, max, page, pos, trackpos; } SCROLLINFO;
enum { SIF_RANGE = 1, SIF_PAGE = 2, SIF_POS = 4, SIF_DISABLENOSCROLL = 8, SIF_TRACKPOS = 16 };

#define SLOTS 1024
static struct { void *hwnd; int bar; int used; int ranged; SCROLLINFO info; } bars[SLOTS];
static struct { void *hwnd; int index; int used; int32_t value; } longs[SLOTS];

static int bar_slot(void *hwnd, int bar, int create)
{
    int i, free_slot = -1;
    for (i = 0; i < SLOTS; i++) {
        if (bars[i].used && bars[i].hwnd == hwnd && bars[i].bar == bar) return i;
        if (!bars[i].used && free_slot < 0) free_slot = i;
    }
    if (!create) return -1;
    if (free_slot < 0) free_slot = (int)((uintptr_t)hwnd % SLOTS); /* table full: reuse a slot */
    bars[free_slot].used = 1; bars[free_slot].hwnd = hwnd; bars[free_slot].bar = bar;
    bars[free_slot].ranged = 0;
    memset(&bars[free_slot].info, 0, sizeof(SCROLLINFO));
    return free_slot;
}

/* Keeps the position inside the range that one page leaves, as Windows does. Mono's scroll bars
   never give this stand-in a range; until a caller sets one, only the minimum holds. */
static void clamp(SCROLLINFO *s, int ranged)
{
    int last = s->max - (s->page > 0 ? s->page - 1 : 0);
    if (ranged && s->pos > last) s->pos = last;
    if (s->pos < s->min) s->pos = s->min;
}

int SetScrollInfo(void *hwnd, int bar, SCROLLINFO *in, int redraw)
{
    int slot = bar_slot(hwnd, bar, 1);
    SCROLLINFO *s = &bars[slot].info;
    (void)redraw;
    if (in->mask & SIF_RANGE) { s->min = in->min; s->max = in->max; bars[slot].ranged = 1; }
    if (in->mask & SIF_PAGE) s->page = in->page;
    if (in->mask & SIF_POS) s->pos = in->pos;
    clamp(s, bars[slot].ranged);
    s->trackpos = s->pos;
    return s->pos;
}

int GetScrollInfo(void *hwnd, int bar, SCROLLINFO *out)
{
    int slot = bar_slot(hwnd, bar, 0);
    SCROLLINFO *s = slot < 0 ? NULL : &bars[slot].info;
    if (s == NULL) return 0;
    if (out->mask & SIF_RANGE) { out->min = s->min; out->max = s->max; }
    if (out->mask & SIF_PAGE) out->page = s->page;
    if (out->mask & SIF_POS) out->pos = s->pos;
    if (out->mask & SIF_TRACKPOS) out->trackpos = s->trackpos;
    return 1;
}

static int32_t *long_of(void *hwnd, int index)
{
    int i, free_slot = -1;
    for (i = 0; i < SLOTS; i++) {
        if (longs[i].used && longs[i].hwnd == hwnd && longs[i].index == index) return &longs[i].value;
        if (!longs[i].used && free_slot < 0) free_slot = i;
    }
    if (free_slot < 0) free_slot = (int)((uintptr_t)hwnd % SLOTS);
    longs[free_slot].used = 1; longs[free_slot].hwnd = hwnd; longs[free_slot].index = index;
    longs[free_slot].value = 0;
    return &longs[free_slot].value;
}

int32_t GetWindowLong(void *hwnd, int index) { return *long_of(hwnd, index); }
int32_t GetWindowLongW(void *hwnd, int index) { return GetWindowLong(hwnd, index); }

int32_t SetWindowLong(void *hwnd, int index, int32_t value)
{
    int32_t *slot = long_of(hwnd, index), old = *slot;
    *slot = value;
    return old;
}
int32_t SetWindowLongW(void *hwnd, int index, int32_t value) { return SetWindowLong(hwnd, index, value); }

/* No screen to read from: a device context is a token that names its window. */
void *GetDC(void *hwnd) { return hwnd ? hwnd : (void *)(uintptr_t)1; }
int ReleaseDC(void *hwnd, void *hdc) { (void)hwnd; return hdc != NULL; }

/* Stand-in for the Windows comctl32.dll image-list drag calls under Mono (built as libcomctl32.so).
   Mono draws no drag image; these keep the drag state that the callers start and end. */
static int dragging, shown;

int InitCommonControls(void) { return 1; }
int ImageList_BeginDrag(void *list, int image, int x, int y) { (void)image; (void)x; (void)y; dragging = list != 0; return dragging; }
int ImageList_DragMove(int x, int y) { (void)x; (void)y; return dragging; }
void ImageList_EndDrag(void) { dragging = 0; shown = 0; }
int ImageList_DragEnter(void *lock, int x, int y) { (void)lock; (void)x; (void)y; shown = dragging; return dragging; }
int ImageList_DragLeave(void *lock) { (void)lock; shown = 0; return 1; }
int ImageList_DragShowNolock(int show) { shown = dragging && show; return dragging; }
int ImageList_SetIconSize(void *list, int cx, int cy) { return list != 0 && cx > 0 && cy > 0; }

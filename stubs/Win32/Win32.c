/* stubs/Win32: a native stand-in, for Mono only, of the Windows DLL functions the program's start calls
   and that need real work done (Mono maps them here through the <dllmap> entries in Core.dll.config).
   Built by build/Dalbevik with gcc, linked to libgdiplus (Mono's System.Drawing), into out/libWin32.so.
   - SHGetStockIconInfo (shell32): gives a blank 32x32 icon for any stock icon. Under Mono an icon handle is a
     libgdiplus bitmap (Icon.FromHandle takes one), so the icon is a new transparent 32bpp ARGB bitmap.
   - DestroyIcon (user32): frees that bitmap.
   - CreateRectRgn, GetUpdateRgn, GetRegionData (gdi32/user32; 156's TimeSlider, 151's CanvasControl read a window's
     update region on WM_PAINT): Mono keeps no update region, so the region read back is the whole window (one rectangle
     as large as a window can be), which the callers clip to their client area and repaint.
   - SHGetFileInfo (shell32; 156's SystemImageList, which 064's batch runner shows its output files with): the shell's
     image list of file icons; here one list standing for it, in which every file's icon is the first (index 0).
   - ScrollWindowEx (user32; 151's CanvasControl): no pixels are moved; the whole clip rectangle is given back as the
     area to repaint.
   - GetDiskFreeSpaceEx (kernel32; 156's export wizard's period page): the free and total bytes of the file system that
     holds the directory (statvfs). */
#include <stdint.h>
#include <string.h>
#include <sys/statvfs.h>

extern int GdipCreateBitmapFromScan0(int width, int height, int stride, int format, unsigned char *scan0, void **bitmap);
extern int GdipDisposeImage(void *image);

#define PixelFormat32bppARGB 0x0026200A
#define S_OK 0
#define E_FAIL ((int32_t)0x80004005)
#define E_INVALIDARG ((int32_t)0x80070057)
#define SHGSI_ICON 0x100

/* the layout of Windows' SHSTOCKICONINFO (Unicode) */
typedef struct {
	uint32_t cbSize;
	void *hIcon;
	int32_t iSysIconIndex;
	int32_t iIcon;
	uint16_t szPath[260];
} SHSTOCKICONINFO;

int32_t SHGetStockIconInfo(int32_t siid, uint32_t uFlags, SHSTOCKICONINFO *psii)
{
	if (psii == NULL || psii->cbSize != sizeof(SHSTOCKICONINFO))
		return E_INVALIDARG;
	psii->hIcon = NULL;
	psii->iSysIconIndex = 0;
	psii->iIcon = siid;
	memset(psii->szPath, 0, sizeof(psii->szPath));
	if ((uFlags & SHGSI_ICON) && GdipCreateBitmapFromScan0(32, 32, 0, PixelFormat32bppARGB, NULL, &psii->hIcon) != 0)
		return E_FAIL;
	return S_OK;
}

int32_t DestroyIcon(void *hIcon)
{
	return hIcon != NULL && GdipDisposeImage(hIcon) == 0;
}

/* the layout of Windows' RECT and RGNDATAHEADER */
typedef struct { int32_t left, top, right, bottom; } RECT;
typedef struct { uint32_t dwSize, iType, nCount, nRgnSize; RECT rcBound; } RGNDATAHEADER;

static RECT whole_window = { 0, 0, 32767, 32767 };

void *CreateRectRgn(int32_t left, int32_t top, int32_t right, int32_t bottom)
{
	return &whole_window; /* every region handle stands for the whole window */
}

int32_t GetUpdateRgn(void *hWnd, void *hRgn, int32_t bErase)
{
	return 2; /* SIMPLEREGION */
}

uint32_t GetRegionData(void *hRgn, uint32_t nCount, void *lpRgnData)
{
	uint32_t size = sizeof(RGNDATAHEADER) + sizeof(RECT);
	if (lpRgnData != NULL && nCount >= size) {
		RGNDATAHEADER *header = (RGNDATAHEADER *)lpRgnData;
		header->dwSize = sizeof(RGNDATAHEADER);
		header->iType = 1; /* RDH_RECTANGLES */
		header->nCount = 1;
		header->nRgnSize = sizeof(RECT);
		header->rcBound = whole_window;
		*(RECT *)(header + 1) = whole_window;
	}
	return size;
}

int32_t ScrollWindowEx(void *hWnd, int32_t dx, int32_t dy, const RECT *prcScroll, const RECT *prcClip, void *hrgnUpdate, RECT *prcUpdate, uint32_t flags)
{
	if (prcUpdate != NULL && prcClip != NULL)
		*prcUpdate = *prcClip;
	return 2; /* SIMPLEREGION */
}

/* the head of Windows' SHFILEINFO (the names after it are not written) */
typedef struct { void *hIcon; int32_t iIcon; uint32_t dwAttributes; } SHFILEINFO_HEAD;

static int system_image_list; /* its address is the one image list handle */

void *SHGetFileInfo(const void *pszPath, uint32_t dwFileAttributes, SHFILEINFO_HEAD *psfi, uint32_t cbFileInfo, uint32_t uFlags)
{
	if (psfi != NULL) {
		psfi->hIcon = NULL;
		psfi->iIcon = 0;
		psfi->dwAttributes = 0;
	}
	return &system_image_list;
}

int32_t GetDiskFreeSpaceEx(const char *directory, uint64_t *freeBytesAvailable, uint64_t *totalBytes, uint64_t *totalFreeBytes)
{
	struct statvfs fs;
	if (directory == NULL || statvfs(directory, &fs) != 0)
		return 0;
	if (freeBytesAvailable != NULL) *freeBytesAvailable = (uint64_t)fs.f_bavail * fs.f_frsize;
	if (totalBytes != NULL) *totalBytes = (uint64_t)fs.f_blocks * fs.f_frsize;
	if (totalFreeBytes != NULL) *totalFreeBytes = (uint64_t)fs.f_bfree * fs.f_frsize;
	return 1;
}

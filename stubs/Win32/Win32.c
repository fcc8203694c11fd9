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
     holds the directory (statvfs).
   - SHFileOperation (shell32; 155's ShellFileOperation, which 154's attachments page adds and removes files with): the
     copy (one destination a source, FOF_MULTIDESTFILES, or one destination folder or file) and the delete of files; an
     existing destination is replaced only with FOF_NOCONFIRMATION (else it is kept and the operation counts as
     aborted, as a user who says no); a missing source or a failed write gives Windows' error code. Windows' progress
     window, its undo and the recycle bin are not rebuilt (a deleted file is gone). */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>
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

/* the layout of Windows' SHFILEOPSTRUCTW */
typedef struct {
	void *hwnd;
	uint32_t wFunc;
	const uint16_t *pFrom, *pTo;
	uint16_t fFlags;
	int32_t fAnyOperationsAborted;
	void *hNameMappings;
	const uint16_t *lpszProgressTitle;
} SHFILEOPSTRUCTW;

#define FO_COPY 2
#define FO_DELETE 3
#define FOF_MULTIDESTFILES 0x1
#define FOF_NOCONFIRMATION 0x10
#define ERROR_FILE_NOT_FOUND 2
#define ERROR_ACCESS_DENIED 5
#define ERROR_INVALID_PARAMETER 87

/* one name of a shell list (UTF-16, NUL-ended) as UTF-8 */
static void utf8(const uint16_t *w, char *out, size_t size)
{
	size_t n = 0;
	for (; *w && n + 4 < size; w++) {
		uint32_t c = *w;
		if (c >= 0xD800 && c < 0xDC00 && w[1] >= 0xDC00 && w[1] < 0xE000) { c = 0x10000 + ((c - 0xD800) << 10) + (w[1] - 0xDC00); w++; }
		if (c < 0x80) out[n++] = c;
		else if (c < 0x800) { out[n++] = 0xC0 | c >> 6; out[n++] = 0x80 | (c & 0x3F); }
		else if (c < 0x10000) { out[n++] = 0xE0 | c >> 12; out[n++] = 0x80 | (c >> 6 & 0x3F); out[n++] = 0x80 | (c & 0x3F); }
		else { out[n++] = 0xF0 | c >> 18; out[n++] = 0x80 | (c >> 12 & 0x3F); out[n++] = 0x80 | (c >> 6 & 0x3F); out[n++] = 0x80 | (c & 0x3F); }
	}
	out[n] = 0;
}

static const uint16_t *next_name(const uint16_t *w)
{
	while (*w) w++;
	return w + 1;
}

static int copy_file(const char *from, const char *to)
{
	char buffer[65536];
	size_t n;
	FILE *in = fopen(from, "rb"), *out;
	if (in == NULL) return ERROR_FILE_NOT_FOUND;
	out = fopen(to, "wb");
	if (out == NULL) { fclose(in); return ERROR_ACCESS_DENIED; }
	while ((n = fread(buffer, 1, sizeof buffer, in)) > 0)
		if (fwrite(buffer, 1, n, out) != n) { fclose(in); fclose(out); return ERROR_ACCESS_DENIED; }
	fclose(in);
	return fclose(out) == 0 ? 0 : ERROR_ACCESS_DENIED;
}

int32_t SHFileOperation(SHFILEOPSTRUCTW *op)
{
	char from[4096], to[4096];
	struct stat st;
	const uint16_t *source, *dest = op->pTo;
	if (op->wFunc != FO_COPY && op->wFunc != FO_DELETE) return ERROR_INVALID_PARAMETER;
	op->fAnyOperationsAborted = 0;
	for (source = op->pFrom; source != NULL && *source; source = next_name(source)) {
		utf8(source, from, sizeof from);
		if (stat(from, &st) != 0) return ERROR_FILE_NOT_FOUND;
		if (op->wFunc == FO_DELETE) {
			if (remove(from) != 0) return ERROR_ACCESS_DENIED;
			continue;
		}
		if (dest == NULL || !*dest) return ERROR_INVALID_PARAMETER;
		utf8(dest, to, sizeof to);
		if (op->fFlags & FOF_MULTIDESTFILES) dest = next_name(dest);
		else if (stat(to, &st) == 0 && S_ISDIR(st.st_mode)) {
			const char *name = strrchr(from, '/');
			snprintf(to + strlen(to), sizeof to - strlen(to), "/%s", name ? name + 1 : from);
		}
		if (!(op->fFlags & FOF_NOCONFIRMATION) && stat(to, &st) == 0) { op->fAnyOperationsAborted = 1; continue; }
		int result = copy_file(from, to);
		if (result != 0) return result;
	}
	return 0;
}

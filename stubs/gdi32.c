/*
 * Windows の GDI32.DLL の代替（スタブ）です。Linux の Mono 上で DeviceCaps.cs の
 * GetDeviceCaps を受けます。デバイスは１つだけで、300dpi の仮想 A4 プリンタ
 * （印刷できない余白なし）として答えます。
 * ビルド: gcc -shared -fPIC -o libGDI32.DLL.so gdi32.c
 */

#define HORZSIZE        4
#define VERTSIZE        6
#define HORZRES         8
#define VERTRES         10
#define PHYSICALWIDTH   110
#define PHYSICALHEIGHT  111
#define PHYSICALOFFSETX 112
#define PHYSICALOFFSETY 113

int GetDeviceCaps(void *hdc, int index)
{
	switch (index) {
	case HORZSIZE:
		return 210;			/* mm */
	case VERTSIZE:
		return 297;			/* mm */
	case HORZRES:
	case PHYSICALWIDTH:
		return 2480;		/* dot */
	case VERTRES:
	case PHYSICALHEIGHT:
		return 3508;		/* dot */
	default:
		return 0;			/* PHYSICALOFFSETX/Y など */
	}
}

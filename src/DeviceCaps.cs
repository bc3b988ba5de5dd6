/*
 * Reads device capabilities of the device behind a GDI+ Graphics object through the Win32
 * GetDeviceCaps call. Each property getter borrows the Graphics object's device context, queries
 * one DcIndex value and hands the context back before returning. Nothing is cached, so every read
 * reflects the Graphics object at that moment. The Graphics object must stay undisposed for as
 * long as properties are read.
 */
using System;
using System.Runtime.InteropServices;
using System.Drawing;

namespace garvadex
{
	/// <summary>
	/// Graphics オブジェクトの情報を取得するためのクラス
	/// </summary>
	public class DeviceCaps
	{
		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="g">Graphics オブジェクト</param>
		public DeviceCaps(Graphics g)
		{
			m_graphics = g;
		}

		/// <summary>
		/// 横サイズを取得
		/// </summary>
		public int HorzSize
		{
			// Between GetHdc and ReleaseHdc the Graphics object cannot run its own drawing calls,
			// so this getter, like the others, releases the context before it returns rather than
			// keeping it. The Win32 API reports HORZSIZE as the physical width in millimetres, not
			// pixels.
			get
			{
				IntPtr hDC = m_graphics.GetHdc();
				int ret = GetDeviceCaps(hDC, DcIndex.HORZSIZE);
				m_graphics.ReleaseHdc(hDC);
				return ret;
			}
		}

		/// <summary>
		/// 高さを取得
		/// </summary>
		public int VertSize
		{
			// VERTSIZE is also in millimetres, unlike VertRes, which counts pixels.
			get
			{
				IntPtr hDC = m_graphics.GetHdc();
				int ret = GetDeviceCaps(hDC, DcIndex.VERTSIZE);
				m_graphics.ReleaseHdc(hDC);
				return ret;
			}
		}

		/// <summary>
		/// 横幅（ピクセル）を取得
		/// </summary>
		public int HorzRes
		{
			get
			{
				IntPtr hDC = m_graphics.GetHdc();
				int ret = GetDeviceCaps(hDC, DcIndex.HORZRES);
				m_graphics.ReleaseHdc(hDC);
				return ret;
			}
		}

		/// <summary>
		/// 高さ（ピクセル）を取得
		/// </summary>
		public int VertRes
		{
			get
			{
				IntPtr hDC = m_graphics.GetHdc();
				int ret = GetDeviceCaps(hDC, DcIndex.VERTRES);
				m_graphics.ReleaseHdc(hDC);
				return ret;
			}
		}

		/// <summary>
		/// ページ横幅（ピクセル）を取得
		/// </summary>
		public int PhysicalWidth
		{
			get
			{
				IntPtr hDC = m_graphics.GetHdc();
				int ret = GetDeviceCaps(hDC, DcIndex.PHYSICALWIDTH);
				m_graphics.ReleaseHdc(hDC);
				return ret;
			}
		}

		/// <summary>
		/// ページ高さ（ピクセル）を取得
		/// </summary>
		public int PhysicalHeight
		{
			get
			{
				IntPtr hDC = m_graphics.GetHdc();
				int ret = GetDeviceCaps(hDC, DcIndex.PHYSICALHEIGHT);
				m_graphics.ReleaseHdc(hDC);
				return ret;
			}
		}

		/// <summary>
		/// ページ余白の横幅（ピクセル）を取得
		/// </summary>
		public int PhysicalOffsetX
		{
			// Gives the distance, in device units, from the left edge of the physical page to the
			// start of the printable area. A position measured from the paper edge minus this
			// value gives a position relative to the printable origin.
			get
			{
				IntPtr hDC = m_graphics.GetHdc();
				int ret = GetDeviceCaps(hDC, DcIndex.PHYSICALOFFSETX);
				m_graphics.ReleaseHdc(hDC);
				return ret;
			}
		}

		/// <summary>
		/// ページ余白の高さ（ピクセル）を取得
		/// </summary>
		public int PhysicalOffsetY
		{
			get
			{
				IntPtr hDC = m_graphics.GetHdc();
				int ret = GetDeviceCaps(hDC, DcIndex.PHYSICALOFFSETY);
				m_graphics.ReleaseHdc(hDC);
				return ret;
			}
		}

		/// <summary>
		/// GetDeviceCaps Windows API の呼び出し
		/// </summary>
		[DllImport("GDI32.DLL")]
		private static extern int GetDeviceCaps(IntPtr hDC, DcIndex index);

		/// <summary>
		/// GetDeviceCaps Windows API の第二引数を定義
		/// </summary>
		private enum DcIndex
		{
			/// <summary>
			/// The values are the numeric index codes the API expects and are passed through
			/// unchanged, so they must not be renumbered. Only the eight used by the properties
			/// above are read.
			/// </summary>
			DRIVERVERSION = 0,
			TECHNOLOGY    = 2,
			HORZSIZE      = 4,
			VERTSIZE      = 6,
			HORZRES       = 8,
			VERTRES       = 10,
			BITSPIXEL     = 12,
			PLANES        = 14,
			NUMBRUSHES    = 16,
			NUMPENS       = 18,
			NUMMARKERS    = 20,
			NUMFONTS      = 22,
			NUMCOLORS     = 24,
			PDEVICESIZE   = 26,
			CURVECAPS     = 28,
			LINECAPS      = 30,
			POLYGONALCAPS = 32,
			TEXTCAPS      = 34,
			CLIPCAPS      = 36,
			RASTERCAPS    = 38,
			ASPECTX       = 40,
			ASPECTY       = 42,
			ASPECTXY      = 44,
			LOGPIXELSX    = 88,
			LOGPIXELSY    = 90,
			SIZEPALETTE   = 104,
			NUMRESERVED   = 106,
			COLORRES      = 108,
			PHYSICALWIDTH   = 110,
			PHYSICALHEIGHT  = 111,
			PHYSICALOFFSETX = 112,
			PHYSICALOFFSETY = 113,
			SCALINGFACTORX  = 114,
			SCALINGFACTORY  = 115,
		}

		/// <summary>
		/// Every getter reuses this object, and this class never disposes it, so it stays owned by
		/// the caller.
		/// </summary>
		private Graphics m_graphics;
	}
}

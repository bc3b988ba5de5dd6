/*
 * Runs as a single-instance tray application that listens on a port through SvrListener for
 * line-based commands and prints vehicle-inspection estimates or replayed drawing statements on a
 * configured printer. Main reads settings files from a shared application-data folder, picks a
 * network interface and starts listenerThread2, which binds to that interface's IPv4 address and
 * rebinds whenever the network callbacks raise flgChangeNetwork. Received lines answer queries,
 * fill the static mitDoc field by field, or append drawing statements to printData, and print
 * commands build a PrintDocument through PrintInit or PrintInit2. The page handlers share pageCnt,
 * and the px/py grid helpers share mgnx and mgny, so every print must go through its init method,
 * which resets pageCnt. Text is first recorded into small metafiles so it can be measured, aligned
 * and squeezed into its box.
 */
using System;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Drawing.Printing;
using System.Drawing.Text;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.IO;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Threading;
using System.Reflection;
using System.Diagnostics;
using PrintMitListener;

namespace garvadex
{
	static class Program
	{
		/// <summary>
		/// Tray icon and its menu live for the whole run; UnloadNotifyIcon hides and disposes the
		/// icon, and Main calls it again after the message loop ends.
		/// </summary>
		static NotifyIcon notifyIcon1 = null;
		static ContextMenu contextMenu1 = null;
		static MenuItem menuItem1 = null;
		static MenuItem menuItem2 = null;

		//フォント作成用定数
		const int FW_DONTCARE = 0;
		/// <summary>
		/// GDI font-creation constants used to fill a LOGFONT; the values are passed through to
		/// CreateFontIndirect unchanged.
		/// </summary>
		const byte DEFAULT_CHARSET = 1,
				   OUT_DEFAULT_PRECIS = 0,
				   CLIP_DEFAULT_PRECIS = 0,
				   DEFAULT_QUALITY = 0,
				   FIXED_PITCH = 1,
				   FF_DONTCARE = 0 ;
		// ロゴフォント構造体
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
		public class LOGFONT
		{
			/// <summary>
			/// Mirrors the Win32 LOGFONT layout field by field in sequential order, so reordering
			/// or retyping any field breaks marshalling; the face name is marshalled as an inline
			/// buffer of LF_FACESIZE characters, and CharSet.Auto selects the wide-character form
			/// on Unicode Windows.
			/// </summary>
			public const int LF_FACESIZE = 32;
			public  int      lfHeight;
			public  int      lfWidth;
			public  int      lfEscapement;
			public  int      lfOrientation;
			public  int      lfWeight;
			public  byte     lfItalic;
			public  byte     lfUnderline;
			public  byte     lfStrikeOut;
			public  byte     lfCharSet;
			public  byte     lfOutPrecision;
			public  byte     lfClipPrecision;
			public  byte     lfQuality;
			public  byte     lfPitchAndFamily;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst=LF_FACESIZE)]
			public  string   lfFaceName;
		}
		//フォント作成用関数
		[DllImport("gdi32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
		public static extern IntPtr CreateFontIndirect([In,MarshalAs(UnmanagedType.LPStruct)] LOGFONT lplf);
		/// <summary>
		/// Releases a GDI object handle such as the font handle returned by CreateFontIndirect; GDI
		/// handles are not reclaimed by the garbage collector, so each created handle needs its own
		/// DeleteObject call.
		/// </summary>
		[DllImport("gdi32.dll")]
		public static extern bool DeleteObject(IntPtr handle);

		/// <summary>
		/// Single cached settings window; null means the next ShowForm1 builds a fresh Form1.
		/// </summary>
		static Form form1 = null;
		/// <summary>
		/// Shared between the UI thread and the listener thread: th2 is the running listener,
		/// ipAddress is the address it last resolved, flgChangeNetwork is raised by the network
		/// callbacks and cleared by the listener before each bind, and flgExecSwitch keeps the
		/// listener loops running until StopPrintListenerThread clears it.
		/// </summary>
		public static Thread th2 = null;
		public static IPAddress ipAddress = null;
		public static int portNo = 0;
		public static String strNICName;
		public static bool flgChangeNetwork = false;
		public static bool flgExecSwitch = false;
		/// <summary>
		/// Status text written by the listener thread at each stage: waiting, receiving, printing,
		/// unable to start, or network disabled.
		/// </summary>
		public static String strExecSatus;
		/// <summary>
		/// Folder under CommonApplicationData holding every settings file read here (niname.txt,
		/// ipaddress.txt, portno.txt, printer.txt, devmode.dat, run.txt, mittitle.txt and jisya01
		/// to jisya06); it ends with a backslash so file names are appended directly.
		/// </summary>
		public static String strAppDataPath;
		/// <summary>
		/// printerName and m_devmode are applied to every PrintDocument by PrintInit and
		/// PrintInit2; flgEnableDevmode is true only when devmode.dat was read, so a missing file
		/// leaves the printer's own defaults in place.
		/// </summary>
		public static String printerName = null;
		public static Devmode m_devmode = new Devmode();
		public static bool flgEnableDevmode = false;
		/// <summary>
		/// mitDoc collects the estimate fields sent in mode 1 and printData the drawing statements
		/// sent in mode 2; both are static and reused across jobs, so values persist until
		/// overwritten or cleared.
		/// </summary>
		private static MitDocument mitDoc = new MitDocument();
		private static PrintData printData = new PrintData();
		/// <summary>
		/// Page counter shared by both page-handler families; PrintInit and PrintInit2 reset it to
		/// 0, and each PrintPage call increments it before drawing.
		/// </summary>
		private static int pageCnt = 0;
		public static string strRuningStatus;

		//印刷位置調整のためのX座標, Y座標のマージン値
		private static float mgnx = 0;
		/// <summary>
		/// Offsets added by px and py; pd_Common_PrintPage sets them in inches on each page before
		/// any px or py call, so calling those helpers earlier would use stale values.
		/// </summary>
		private static float mgny = 0;

		/// <summary>
		/// Entry point: refuses a second instance, builds the tray icon, loads settings with
		/// fallbacks, picks the network interface, starts the listener when run.txt allows it, then
		/// runs a form-less message loop until Application.Exit.
		/// </summary>
		[STAThread]
		static void Main()
		{
			//２重起動防止
			if(Process.GetProcessesByName(Process.GetCurrentProcess().ProcessName).Length > 1){
				// The count includes this process, so a value above one means another instance
				// with the same process name is already running, and this one quits before
				// creating any UI.
				return;
			}

			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);

			//コンテキストメニュー作成
			contextMenu1 = new ContextMenu();
			menuItem1 = new MenuItem();
			menuItem2 = new MenuItem();
			contextMenu1.MenuItems.AddRange(new MenuItem[] { menuItem1, menuItem2 });
			// The settings item gets Index 0 and the exit item Index 1, so the menu shows settings
			// first even though exit was added first.
			menuItem1.Index = 1;
			menuItem1.Text = "終了(&X)";
			menuItem1.Click += new System.EventHandler(menuItem1_Click);
			menuItem2.Index = 0;
			menuItem2.Text = "設定(&S)";
			menuItem2.Click += new System.EventHandler(menuItem2_Click);
			//アイコンを作成
			Assembly myAssembly = Assembly.GetExecutingAssembly();
			// The icon comes from an embedded resource addressed by default namespace plus file
			// name; if that resource is missing, GetManifestResourceStream returns null and the
			// Icon constructor throws, ending startup.
			Icon myIcon = new Icon(myAssembly.GetManifestResourceStream("garvadex.garvadex.ico"));
			notifyIcon1 = new NotifyIcon();
			notifyIcon1.Icon = myIcon;
			notifyIcon1.Text = "車検見積プリントマネージャー";
			notifyIcon1.ContextMenu = contextMenu1;
			notifyIcon1.MouseDoubleClick += new MouseEventHandler(NotifyIcon1_MouseDoubleClick);
			notifyIcon1.Visible = true;

			form1 = null;
			th2 = null;

			//全ユーザー共通のアプリケーションデータのパスを取得
			strAppDataPath = Environment.GetFolderPath( Environment.SpecialFolder.CommonApplicationData );
			// Directory.CreateDirectory does nothing when the folder already exists, so this runs
			// on every start without checking first.
			strAppDataPath += "\\Sample Soft\\Garvadex\\";
			Directory.CreateDirectory(strAppDataPath);

			//　NIC名取得
			bool flgNIC = false;
			// An empty name means no saved interface; a read failure is only logged and leaves the
			// name empty, which forces the selection below.
			strNICName = "";
			try {
				strNICName = File.ReadAllText(strAppDataPath + "niname.txt");
			} catch(System.Exception ere) {
				Console.WriteLine(ere.ToString());
			}
			// This first pass only logs every non-loopback interface that has an IPv4 address and
			// checks whether the saved name is among them; a matching interface that is down still
			// counts as found.
			NetworkInterface[] nis = NetworkInterface.GetAllNetworkInterfaces();
			foreach (NetworkInterface ni in nis) {
				if (ni.NetworkInterfaceType != NetworkInterfaceType.Loopback) {
					bool bIPv4 = false;
					IPInterfaceProperties ip = ni.GetIPProperties();
					UnicastIPAddressInformationCollection uipc = ip.UnicastAddresses;
					foreach (UnicastIPAddressInformation uip in uipc) {
						if(uip.Address.AddressFamily == AddressFamily.InterNetwork){
							bIPv4 = true;
						}
					}
					if (bIPv4) {
						Console.WriteLine("[" + ni.Name + " - " + ni.Description + "]");
						if (ni.Name == strNICName) {
							flgNIC = true;
						}
						if (ni.OperationalStatus == OperationalStatus.Up) {
							foreach (UnicastIPAddressInformation uip in uipc) {
								if(uip.Address.AddressFamily == AddressFamily.InterNetwork){
									Console.WriteLine("   Address: " + uip.Address);
								}
							}
						} else {
							Console.WriteLine("   Address: ");
						}
					}
				}
			}
			// When the saved name is absent or unmatched, an interface is chosen from
			// ipaddress.txt: an exact address match wins, then an address sharing the saved
			// address's prefix up to its last dot, then the first up interface with IPv4. Only
			// interfaces that are up are candidates here.
			if (flgNIC == false) {
				try {
					//　ＩＰアドレス取得
					string strIPAdr = "";
					string strNIC0 = "";
					string strNIC1 = "";
					string strNIC2 = "";
					try {
						strIPAdr = File.ReadAllText(strAppDataPath + "ipaddress.txt");
					}
					catch(System.Exception ere) {
						Console.WriteLine(ere.ToString());
					}
					int i;
					int x;
					x = 0;
					// Finds the position just after the last dot. For a value with dots at
					// positions 3, 7 and 9, x ends at 10 and the prefix keeps the first 10
					// characters, final dot included; with no dot x stays 0 and the prefix is
					// empty.
					do {
						i = strIPAdr.IndexOf(".", x);
						if (i > -1){
							x = i + 1;
						}
					} while(i > -1);
					// An empty prefix matches every address in the StartsWith test below, so
					// strNIC2 then ends up as the last up IPv4 interface.
					string aipstr = "";
					if (x > 0) {
						aipstr = strIPAdr.Substring(0, x);
					}

					 nis = NetworkInterface.GetAllNetworkInterfaces();
					foreach (NetworkInterface ni in nis) {
						if (ni.NetworkInterfaceType != NetworkInterfaceType.Loopback) {
							bool bIPv4 = false;
							IPInterfaceProperties ip = ni.GetIPProperties();
							UnicastIPAddressInformationCollection uipc = ip.UnicastAddresses;
							foreach (UnicastIPAddressInformation uip in uipc) {
								if (uip.Address.AddressFamily == AddressFamily.InterNetwork) {
									bIPv4 = true;
								}
							}
							if (bIPv4) {
								Console.WriteLine("[" + ni.Name + " - " + ni.Description + "]");
								if (ni.OperationalStatus == OperationalStatus.Up) {
									foreach (UnicastIPAddressInformation uip in uipc) {
										if (uip.Address.AddressFamily == AddressFamily.InterNetwork) {
											// strNIC0 keeps the first up IPv4 interface, while
											// strNIC1 and strNIC2 are overwritten on each match
											// and so hold the last matching interface.
											Console.WriteLine("   Address: " + uip.Address);
											//最初のもの
											if (strNIC0 == "") {
												strNIC0 = ni.Name;
											}
											//指定のもの
											if (uip.Address.ToString() == strIPAdr) {
												strNIC1 = ni.Name;
											}
											if (uip.Address.ToString().StartsWith(aipstr, StringComparison.Ordinal)) {
												strNIC2 = ni.Name;
											}
										}
									}
								} else {
									Console.WriteLine("   Address: ");
								}
							}
						}
					}
					if (strNIC1 != "") {
						strNICName = strNIC1;
					} else if (strNIC2 != "") {
						strNICName = strNIC2;
					} else if (strNIC0 != "") {
						strNICName = strNIC0;
					}
					// The chosen name is saved so later starts skip this search; if nothing
					// qualified the name stays empty, nothing is written, and the listener reports
					// the network as disabled.
					if(strNICName != ""){
						try {
							File.WriteAllText(strAppDataPath + "niname.txt", strNICName);
						}
						catch(System.Exception ere) {
							Console.WriteLine(ere.ToString());
						}
					}
				} catch(System.Exception ere) {
					Console.WriteLine(ere.ToString());
				}
				
			}

			//ポート番号取得
			try {
				// A missing or non-numeric portno.txt falls back to port 11000; a parsed value of
				// 0 keeps the listener from binding at all.
				portNo = Int32.Parse(File.ReadAllText(strAppDataPath + "portno.txt"));
			} catch(System.Exception ere) {
				Console.WriteLine(ere.ToString());
				portNo = 11000;
			}
			//プリンタ取得
			try {
				// Without printer.txt the system default printer name is taken from a fresh
				// PrintDocument; the file's text is used exactly as read, surrounding whitespace
				// included.
				printerName = File.ReadAllText(strAppDataPath + "printer.txt");
			} catch(System.Exception ere) {
				Console.WriteLine(ere.ToString());
				PrintDocument pd = new PrintDocument();
				printerName = pd.PrinterSettings.PrinterName;
			}
			//デバイスモード取得
			try {
				// Loads the saved bytes into m_devmode, whose Handle PrintInit and PrintInit2 pass
				// to SetHdevmode only while flgEnableDevmode is true.
				m_devmode.Bytes = File.ReadAllBytes(strAppDataPath + "devmode.dat");
				flgEnableDevmode = true;
			} catch(System.Exception ere) {
				flgEnableDevmode = false;
				Console.WriteLine(ere.ToString());
			}

			//メインスレッド動作開始
			flgExecSwitch = false;
			// run.txt controls whether the listener starts; a missing file counts as "1", and any
			// other content leaves only the tray icon running until StartPrintListenerThread is
			// called.
			try {
				strRuningStatus = File.ReadAllText(strAppDataPath + "run.txt");
			} catch(System.Exception ere) {
				Console.WriteLine(ere.ToString());
				strRuningStatus = "1";
			}

			//ネットワーク変更イベントの受取クラス作成
			flgChangeNetwork = false;
			// NetworkChange raises both events on thread-pool threads; each handler only compares
			// addresses and raises flgChangeNetwork, leaving the actual rebind to the listener
			// loop.
			NetworkChange.NetworkAddressChanged +=
				new NetworkAddressChangedEventHandler(AddressChangedCallback);
			NetworkChange.NetworkAvailabilityChanged +=
				new NetworkAvailabilityChangedEventHandler(AvailabilityChangedCallback);

			//ステータス更新
			strExecSatus = "";

			// Only the exact string "1" starts the listener.
			if(strRuningStatus == "1"){
				//サブスレッドの通信用スレッド起動
				StartPrintListenerThread();
			}

			// Application.Run with no form pumps messages until menuItem1_Click calls
			// Application.Exit; StopPrintListenerThread then blocks until the listener thread
			// finishes before the icon is removed.
			Application.Run();
			//メインスレッド動作終了
			StopPrintListenerThread();
			UnloadNotifyIcon();						//アイコンを削除
		}

		/// <summary>
		/// Hiding before disposing removes the icon from the notification area immediately.
		/// </summary>
		public static void UnloadNotifyIcon(){
			notifyIcon1.Visible = false;
			notifyIcon1.Dispose();
		}
		/// <summary>
		/// Exit menu handler: removes the icon and ends the message loop, which returns control to
		/// Main's shutdown steps.
		/// </summary>
		public static void menuItem1_Click(object Sender, EventArgs e)
		{
			UnloadNotifyIcon();
			Application.Exit();                                         //終了
		}
		public static void menuItem2_Click(object Sender, EventArgs e)
		{
			ShowForm1();
		}
		static void NotifyIcon1_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			ShowForm1();
		}
		/// <summary>
		/// Reuses the cached form while form1 is non-null, so repeated menu clicks or double-clicks
		/// show the same window.
		/// </summary>
		static void ShowForm1()
		{
			if (form1 == null){
				form1 = new Form1();
			}
			form1.Show();
		}
		/// <summary>
		/// Clears the cached reference so the next ShowForm1 creates a new Form1.
		/// </summary>
		public static void UnloadForm1(){
			form1 = null;
		}

		/// <summary>
		/// Returns the IPv4 address of the interface whose Name equals strNICName, or "" if that
		/// interface is missing, loopback or not up; with several IPv4 addresses the last one
		/// listed wins, and a later interface with the same name overrides an earlier one.
		/// </summary>
		public static string GetIPAddressByNICName(string strNICName)
		{
			String strIpAdr = "";
			NetworkInterface[] ifaces = NetworkInterface.GetAllNetworkInterfaces();
			foreach (NetworkInterface ni in ifaces) {
				if (ni.Name == strNICName) {
					if (ni.NetworkInterfaceType != NetworkInterfaceType.Loopback &&
						ni.OperationalStatus == OperationalStatus.Up ){
						IPInterfaceProperties ipif = ni.GetIPProperties();
						UnicastIPAddressInformationCollection coll = ipif.UnicastAddresses;
						foreach (UnicastIPAddressInformation ipa in coll)
						{
							if(ipa.Address.AddressFamily == AddressFamily.InterNetwork){
								strIpAdr = ipa.Address.ToString();
							}
						}
					}
				}
			}
			return strIpAdr;
		}

		/// <summary>
		/// Resolves the configured interface's current address (null when none) and raises
		/// flgChangeNetwork only if it differs from ipAddress; object.Equals treats two nulls as
		/// equal, so a network that is still absent does not trigger a restart.
		/// </summary>
		private static void AddressChangedCallback(object sender, System.EventArgs e)
		{
			IPAddress newIPAddress = null;
			if(strNICName != ""){
				string strIP = GetIPAddressByNICName(strNICName);
				if (strIP != "") {
					newIPAddress = System.Net.IPAddress.Parse(strIP);
				}
			}
			if (!object.Equals(newIPAddress, ipAddress)) {
				flgChangeNetwork = true;
			}
		}

		/// <summary>
		/// Same comparison as AddressChangedCallback, run when overall network availability flips.
		/// </summary>
		private static void AvailabilityChangedCallback(object sender, System.Net.NetworkInformation.NetworkAvailabilityEventArgs e)
		{
			IPAddress newIPAddress = null;
			if(strNICName != ""){
				string strIP = GetIPAddressByNICName(strNICName);
				if (strIP != "") {
					newIPAddress = System.Net.IPAddress.Parse(strIP);
				}
			}
			if (!object.Equals(newIPAddress, ipAddress)) {
				flgChangeNetwork = true;
			}
		}


		/// <summary>
		/// The th2 null check keeps a second listener from starting; flgExecSwitch is set before
		/// Start so the new thread's loop does not exit on its first test.
		/// </summary>
		public static void StartPrintListenerThread()
		{
			if(th2 == null){
				flgExecSwitch = true;
				th2 = new System.Threading.Thread(new System.Threading.ThreadStart(listenerThread2));
				th2.Start();
			}
		}

		/// <summary>
		/// Clearing flgExecSwitch makes both listener loops end after their current step; Join
		/// waits for that, then th2 is cleared so StartPrintListenerThread can start a new thread.
		/// </summary>
		public static void StopPrintListenerThread()
		{
			if(th2 != null){
				flgExecSwitch = false;
				th2.Join();
				th2 = null;
			}
		}

		//プリントスレッド
		private static void listenerThread2(){
			// Listener thread body: each outer pass resolves the interface address, binds with
			// SvrListener, and serves lines until stopped or until a network change forces a
			// rebind; mode remembers which send command came last and decides where plain data
			// lines are stored.
			SvrListener svrListener = new SvrListener();
			int status;
			String str="";
			int mode = 0;
			do {
				if(strNICName != ""){
					String strIP = GetIPAddressByNICName(strNICName);
					if (strIP != "") {
						ipAddress = System.Net.IPAddress.Parse(strIP);
					} else {
						ipAddress = null;
					}
				}else{
					ipAddress = null;
				}
				// The change flag is cleared before binding, so only address changes after this
				// resolution end the inner loop.
				flgChangeNetwork = false;
				if(ipAddress != null
					&& portNo != 0)
				{
					// A non-zero status from StartListen is reported as unable to start and
					// retried after 500 ms on the next outer pass.
					status = svrListener.StartListen(ipAddress, portNo);					//接続待ち受けを開始
					if (status == 0)
					{
						strExecSatus = "待受中";									//接続待ち受け中
						do
						{
							// GetLine status 0 means a line arrived in str; any other status waits
							// 500 ms and polls again while the stop and change flags allow.
							status = svrListener.GetLine(ref str);
							if (status == 0)
							{																//受信成功
								Console.WriteLine("受信:[" + str + "]\n");
								// Query lines are answered with one line each: host name, product
								// version, or the contents of one of the jisya01 to jisya06 files,
								// empty when unreadable.
								if (str == "ComputerName?"){							//コンピュータ名取得
									status = svrListener.PutLine(Dns.GetHostName());
								} else if(str == "Version?"){							//バージョンラベル取得
									FileVersionInfo ver = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location);
									status = svrListener.PutLine(ver.ProductVersion.ToString());
								} else if(str == "JisyaInfo01?"){
									string strData;
									try {
										strData = System.IO.File.ReadAllText(strAppDataPath + "jisya01.txt");
									} catch(System.Exception ere) {
										Console.WriteLine(ere.ToString());
										strData = "";
									}
									status = svrListener.PutLine(strData);
								} else if(str == "JisyaInfo02?"){
									string strData;
									try {
										strData = System.IO.File.ReadAllText(strAppDataPath + "jisya02.txt");
									} catch(System.Exception ere) {
										Console.WriteLine(ere.ToString());
										strData = "";
									}
									status = svrListener.PutLine(strData);
								} else if(str == "JisyaInfo03?"){
									string strData;
									try {
										strData = System.IO.File.ReadAllText(strAppDataPath + "jisya03.txt");
									} catch(System.Exception ere) {
										Console.WriteLine(ere.ToString());
										strData = "";
									}
									status = svrListener.PutLine(strData);
								} else if(str == "JisyaInfo04?"){
									string strData;
									try {
										strData = System.IO.File.ReadAllText(strAppDataPath + "jisya04.txt");
									} catch(System.Exception ere) {
										Console.WriteLine(ere.ToString());
										strData = "";
									}
									status = svrListener.PutLine(strData);
								} else if(str == "JisyaInfo05?"){
									string strData;
									try {
										strData = System.IO.File.ReadAllText(strAppDataPath + "jisya05.txt");
									} catch(System.Exception ere) {
										Console.WriteLine(ere.ToString());
										strData = "";
									}
									status = svrListener.PutLine(strData);
								} else if(str == "JisyaInfo06?"){
									string strData;
									try {
										strData = System.IO.File.ReadAllText(strAppDataPath + "jisya06.txt");
									} catch(System.Exception ere) {
										Console.WriteLine(ere.ToString());
										strData = "";
									}
									status = svrListener.PutLine(strData);
								} else if(str == "#sendMitData"){						//歩コードデータ入力開始
									strExecSatus = "データ受信中";
									mode = 1;
								} else if(str == "#printMitData"){						//歩コードデータ印刷
									strExecSatus = "印刷中";
									// Each print builds a new PrintDocument, so page handlers
									// never accumulate; StandardPrintController prints without a
									// progress dialog, and a print failure is only logged before
									// the status returns to waiting.
									PrintDocument pd = new PrintDocument();
									pd.PrintController = new StandardPrintController();
									PrintInit(pd, true);
									try {
										pd.Print();
									} catch(System.Exception ere) {
										Console.WriteLine(ere.ToString());
									}
									strExecSatus = "待受中";
								} else if(str == "$sendMitData"){						//プリントイメージデータ入力開始
										strExecSatus = "データ受信中";
									mode = 2;
									printData.clear();
								} else if(str == "$printMitData"){						//プリントイメージデータ印刷
									strExecSatus = "印刷中";
									PrintDocument pd = new PrintDocument();
									pd.PrintController = new StandardPrintController();
									PrintInit2(pd, true);
									try {
										pd.Print();
									} catch(System.Exception ere) {
										Console.WriteLine(ere.ToString());
									}
									strExecSatus = "待受中";
							} else if(mode == 1){						//見積書データ入力
									string strTag;
									string strArg;
									int index;

									// Splits "tag(n):value" at the first colon, so the value may
									// itself contain colons. For "wrbName(2):text", strTag becomes
									// "wrbName", index 2, and the setter receives row 1; without
									// parentheses index is 0, so indexed setters get -1. Lines
									// without a colon are ignored, and any parse or setter
									// exception is logged and skipped without ending the session.
									try {
									int i = str.IndexOf(':');
									if (i > -1)	{
										strTag = str.Substring(0, i);
										strArg = str.Substring(i+1);
										int j = strTag.IndexOf('(');
										int k = strTag.IndexOf(')');
										if (j > -1 && k > j)	{
											index = Int32.Parse(strTag.Substring(j+1, k-j-1));
											strTag = strTag.Substring(0, j);
										} else {
											index = 0;
										}
										switch(strTag){
										case "wrbTblMax":
											mitDoc.setWrbTblMax(Int32.Parse(strArg));
											break;
										case "sibTblMax":
											mitDoc.setSibTblMax(Int32.Parse(strArg));
											break;
										case "sntTblMax":
											mitDoc.setSntTblMax(Int32.Parse(strArg));
											break;
										case "mitNo":
											mitDoc.mitNo = Int32.Parse(strArg);
											break;
										case "mitTitle":
											mitDoc.mitTitle = strArg;
											break;
										case "mitDate":
											mitDoc.mitDate = System.DateTime.Parse(strArg);
											break;
										case "syasyuKbn":
											mitDoc.syasyuKbn = Int32.Parse(strArg);
											break;
										case "oksName":
											mitDoc.oksName = strArg;
											break;
										case "syamei":
											mitDoc.syamei = strArg;
											break;
										case "tourokuBango":
											mitDoc.tourokuBango = strArg;
											break;
										case "syodoJG":
											mitDoc.syodoJG = Int32.Parse(strArg);
											break;
										case "syodoJY":
											mitDoc.syodoJY = Int32.Parse(strArg);
											break;
										case "syodoJM":
											mitDoc.syodoJM = Int32.Parse(strArg);
											break;
										case "syodoDate":
											// syodoDate arrives as year and month only, so a day
											// of "/01" is appended before parsing.
											mitDoc.syodoDate = System.DateTime.Parse(strArg+"/01");
											break;
										case "sknJG":
											mitDoc.sknJG = Int32.Parse(strArg);
											break;
										case "sknJY":
											mitDoc.sknJY = Int32.Parse(strArg);
											break;
										case "sknJM":
											mitDoc.sknJM = Int32.Parse(strArg);
											break;
										case "sknJD":
											mitDoc.sknJD = Int32.Parse(strArg);
											break;
										case "sknDate":
											// "(null)" marks an empty date; it becomes
											// DateTime(0), which ToWarekiGGYYMMDD prints as an
											// empty string. The per-row next-change dates below
											// follow the same rule.
											if(strArg != "(null)"){
												mitDoc.sknDate = System.DateTime.Parse(strArg);
											}else{
												mitDoc.sknDate = new System.DateTime(0);
											}
											break;
										case "soukouKyori":
											mitDoc.soukouKyori = Int32.Parse(strArg);
											break;
										case "kihonKin":
											mitDoc.kihonKin = Int32.Parse(strArg);
											break;
										case "syhJibaiKin":
											mitDoc.syhJibaiKin = Int32.Parse(strArg);
											break;
										case "syhJyuryozeiKin":
											mitDoc.syhJyuryozeiKin = Int32.Parse(strArg);
											break;
										case "syhInshiKin":
											mitDoc.syhInshiKin = Int32.Parse(strArg);
											break;
										case "syhHoanKensaKin":
											mitDoc.syhHoanKensaKin = Int32.Parse(strArg);
											break;
										case "syhTesuryoKin":
											mitDoc.syhTesuryoKin = Int32.Parse(strArg);
											break;
										case "waribikiMaeKin":
											mitDoc.waribikiMaeKin = Int32.Parse(strArg);
											break;
										case "wrbEnabled":
											if(Int32.Parse(strArg) == 1){
												mitDoc.setWrbEnabled(index-1, true);
											}else{
												mitDoc.setWrbEnabled(index-1, false);
											}
											break;
										case "wrbName":
											mitDoc.setWrbName(index-1, strArg);
											break;
										case "wrbKin":
											mitDoc.setWrbKin(index-1, Int32.Parse(strArg));
											break;
										case "waribikiKin":
											mitDoc.waribikiKin = Int32.Parse(strArg);
											break;
										case "fbpPadShoeKbn":
											mitDoc.fbpPadShoeKbn = Int32.Parse(strArg);
											break;
										case "fbpCycle":
											mitDoc.fbpCycle = Int32.Parse(strArg);
											break;
										case "fbpZanryo":
											mitDoc.fbpZanryo = Int32.Parse(strArg);
											break;
										case "rbpPadShoeKbn":
											mitDoc.rbpPadShoeKbn = Int32.Parse(strArg);
											break;
										case "rbpCycle":
											mitDoc.rbpCycle = Int32.Parse(strArg);
											break;
										case "rbpZanryo":
											mitDoc.rbpZanryo = Int32.Parse(strArg);
											break;
										case "ftiTireSize":
											mitDoc.ftiTireSize = Int32.Parse(strArg);
											break;
										case "ftiZanryo":
											mitDoc.ftiZanryo = Int32.Parse(strArg);
											break;
										case "rtiTireSize":
											mitDoc.rtiTireSize = Int32.Parse(strArg);
											break;
										case "rtiZanryo":
											mitDoc.rtiZanryo = Int32.Parse(strArg);
											break;
										case "monthKm":
											mitDoc.monthKm = Int32.Parse(strArg);
											break;
										case "sibId":
											mitDoc.setSibId(index-1, Int32.Parse(strArg));
											break;
										case "enabled":
											if(Int32.Parse(strArg) == 1){
												mitDoc.setSibEnabled(index-1, true);
											}else{
												mitDoc.setSibEnabled(index-1, false);
											}
											break;
										case "sibKbn":
											mitDoc.setSibKbn(index-1, Int32.Parse(strArg));
											break;
										case "hntKbn":
											mitDoc.setHntKbn(index-1, Int32.Parse(strArg));
											break;
										case "sibName":
											mitDoc.setSibName(index-1, strArg);
											break;
										case "sgyKin":
											mitDoc.setSibSgyKin(index-1, Int32.Parse(strArg));
											break;
										case "btnKin":
											mitDoc.setSibBtnKin(index-1, Int32.Parse(strArg));
											break;
										case "bhnSry":
											mitDoc.setSibBhnSry(index-1, Double.Parse(strArg));
											break;
										case "stdSgyKin":
											mitDoc.setSibStdSgyKin(index-1, Int32.Parse(strArg));
											break;
										case "stdBtnKin":
											mitDoc.setSibStdBtnKin(index-1, Int32.Parse(strArg));
											break;
										case "sibNextChangeDate":
											if(strArg != "(null)"){
												mitDoc.setSibNextChangeDate(index-1, System.DateTime.Parse(strArg));
											}else{
												mitDoc.setSibNextChangeDate(index-1, new System.DateTime(0));
											}
											break;
										case "sibNextChangeKm":
											mitDoc.setSibNextChangeKm(index-1, Int32.Parse(strArg));
											break;
										case "sntEnabled":
											if(Int32.Parse(strArg) == 1){
												mitDoc.setSntEnabled(index-1, true);
											}else{
												mitDoc.setSntEnabled(index-1, false);
											}
											break;
										case "sntSibKbn":
											mitDoc.setSntSibKbn(index-1, Int32.Parse(strArg));
											break;
										case "sntHntKbn":
											mitDoc.setSntHntKbn(index-1, Int32.Parse(strArg));
											break;
										case "sntName":
											mitDoc.setSntName(index-1, strArg);
											break;
										case "sntSgyKin":
											mitDoc.setSntSgyKin(index-1, Int32.Parse(strArg));
											break;
										case "sntBtnKin":
											mitDoc.setSntBtnKin(index-1, Int32.Parse(strArg));
											break;
										case "sntBhnSry":
											mitDoc.setSntBhnSry(index-1, Double.Parse(strArg));
											break;
										case "sntNextChangeDate":
											if(strArg != "(null)"){
												mitDoc.setSntNextChangeDate(index-1, System.DateTime.Parse(strArg));
											}else{
												mitDoc.setSntNextChangeDate(index-1, new System.DateTime(0));
											}
											break;
										case "sntNextChangeKm":
											mitDoc.setSntNextChangeKm(index-1, Int32.Parse(strArg));
											break;
										// Unknown tags are logged and ignored, leaving mitDoc
										// unchanged.
										default:
											Console.WriteLine("**未定義のタグ(" + strTag + ")\n");
											break;
										}
									}
									} catch(System.Exception ere) {
										Console.WriteLine(ere.ToString());
									}
								} else if(mode == 2){						//プリントイメージ入力
									// addPrintStatement failures are logged and only that one
									// statement is dropped.
									try {
										printData.addPrintStatement(str);
									} catch(System.Exception ere) {
										Console.WriteLine(ere.ToString());
									}
								}
							}else{
								System.Threading.Thread.Sleep(500);
							}
						} while(flgExecSwitch == true && flgChangeNetwork == false);
						// Leaving the inner loop ends listening so the next outer pass can rebind
						// on the new address, or exit when stopped.
						svrListener.EndListen();
					}else{
						strExecSatus = "接続を開始できません";
						System.Threading.Thread.Sleep(500);
					}
				}
				else
				{
					// With no usable interface or a port of 0, the loop retries every second and
					// picks up a restored network or a changed strNICName on the next pass.
					strExecSatus = "ネットワークが無効";
					System.Threading.Thread.Sleep(1000);
				}
			} while(flgExecSwitch == true);
		}

		/// <summary>
		/// Fills mitDoc with sample values and either prints or previews them through the same
		/// layout code; values not set here keep whatever mitDoc held before.
		/// </summary>
		public static void TestPrint(bool flgPrintOut)
		{
			int i;

			mitDoc.mitTitle = "御見積書";
			mitDoc.oksName ="山田 太郎";
			mitDoc.syamei = "ワゴンＲ";
			mitDoc.tourokuBango = "宮崎５００て１２３４";
			mitDoc.syodoJG = 2;
			mitDoc.syodoJY = 20;
			mitDoc.syodoJM = 3;
			mitDoc.syodoDate = new System.DateTime(2008, 3, 1, 0, 0, 0, 0);
			mitDoc.soukouKyori = 123456;

			mitDoc.syhJibaiKin = 18980;
			mitDoc.syhJyuryozeiKin = 8800;
			mitDoc.syhInshiKin = 1100;
			mitDoc.syhHoanKensaKin = 8925;
			mitDoc.syhTesuryoKin = 2310;
			mitDoc.kihonKin = 24785;
			// Sample pre-discount total: 24785 + 18980 + 8800 + 1100 + 8925 + 2310 = 64900.
			mitDoc.waribikiMaeKin = mitDoc.kihonKin + mitDoc.syhJibaiKin + mitDoc.syhJyuryozeiKin + mitDoc.syhInshiKin + mitDoc.syhHoanKensaKin + mitDoc.syhTesuryoKin;

			mitDoc.setWrbEnabled(0, true);
			mitDoc.setWrbName(0, "初回車検割引");
			mitDoc.setWrbKin(0, -4000);
			mitDoc.setWrbEnabled(1, true);
			mitDoc.setWrbName(1, "早期予約30日前割引");
			mitDoc.setWrbKin(1, -1000);
			mitDoc.setWrbEnabled(2, true);
			mitDoc.setWrbName(2, "立会い割引");
			mitDoc.setWrbKin(2, -2000);
			mitDoc.waribikiKin = 0;
			// Discounts are stored as negative amounts and summed over every enabled row; with
			// only the three rows above enabled the total is -7000, so the printed amount before
			// extra work becomes 64900 - 7000 = 57900.
			for (i=0; i<mitDoc.getWrbTblMax(); i++){
				if(mitDoc.getWrbEnabled(i)){
					mitDoc.waribikiKin += mitDoc.getWrbKin(i);
				}
			}

			// Every service and extra row gets 1000 labour plus 2 × 5000 parts; getSibKbn and
			// getHntKbn are not set here, so whether these rows reach the printed totals and
			// detail list depends on values already in mitDoc.
			for (i=0; i<mitDoc.getSibTblMax(); i++){
				mitDoc.setSibEnabled(i, true);
				mitDoc.setSibName(i, "整備ＫＫＫＫＫＫＫＫＫＫＫＫＫ");
				mitDoc.setSibSgyKin(i,1000);
				mitDoc.setSibBtnKin(i,5000);
				mitDoc.setSibBhnSry(i,2);
			}
			for (i=0; i<mitDoc.getSntTblMax(); i++){
				mitDoc.setSntEnabled(i, true);
				mitDoc.setSntName(i, "その他ＫＫＫＫＫＫＫＫＫＫＫＫ");
				mitDoc.setSntSgyKin(i,1000);
				mitDoc.setSntBtnKin(i,5000);
				mitDoc.setSntBhnSry(i,2);
			}

			if (flgPrintOut == true) {
				PrintDocument pd = new PrintDocument();
				pd.PrintController = new StandardPrintController();
				PrintInit(pd, true);
				pd.Print();
			} else {
				// Preview path attaches the screen handler and hands the document to FrmPreview
				// instead of printing.
				PrintDocument pd = new PrintDocument();
				PrintInit(pd, false);
				FrmPreview fpv = new FrmPreview();
				fpv.SetPrintDocumnet(pd);
				fpv.Show();
			}
		}

		/// <summary>
		/// Applies the saved printer and DEVMODE, attaches the printer or screen page handler, and
		/// resets pageCnt; it must run before each Print so the first PrintPage call sees pageCnt
		/// 1.
		/// </summary>
		private static void PrintInit(PrintDocument pd, bool bUsePrinter)
		{
			//プリンタ選択
			if(printerName != null)
			{
				pd.PrinterSettings.PrinterName = printerName;
				if (flgEnableDevmode == true) {
					pd.PrinterSettings.SetHdevmode(m_devmode.Handle);
				}
			}
			if (bUsePrinter == true) {
				pd.PrintPage += new PrintPageEventHandler(pd_Printer_PrintPage);
			} else {
				pd.PrintPage += new PrintPageEventHandler(pd_Screen_PrintPage);
			}
			//実行
			pageCnt = 0;
		}

		/// <summary>
		/// Thin wrappers so one layout routine serves both printer output, whose origin is the
		/// printable-area corner, and preview, whose origin is the paper corner.
		/// </summary>
		static void pd_Printer_PrintPage(object sender, PrintPageEventArgs ev)
		{
			pd_Common_PrintPage(sender, ev, true);
		}

		static void pd_Screen_PrintPage(object sender, PrintPageEventArgs ev)
		{
			pd_Common_PrintPage(sender, ev, false);
		}

		/// <summary>
		/// Draws the estimate sheet: computes margins from the device, loads title and company
		/// lines from settings files, draws the fixed grid and headings, the totals, fee and
		/// discount breakdowns, up to 23 work-item rows in three groups, and up to 10
		/// later-maintenance rows.
		/// </summary>
		static void pd_Common_PrintPage(object sender, PrintPageEventArgs ev, bool bUsePrinter)
		{
			bool flgExitLoop = false;
			int i;
			int k;
			int k1;
			int k2;
			float k3;
			string strText;
			int total;
			int kin;
			string strMitTitle;
			string strJisyaLine01;
			string strJisyaLine02;
			string strJisyaLine03;
			string strJisyaLine04;
			string strJisyaLine05;
			string strJisyaLine06;

			// DeviceCaps reads this page's Graphics, so the margins follow the actual printer or
			// preview device.
			DeviceCaps dvc = new DeviceCaps(ev.Graphics);
			int physWidth = dvc.HorzSize;					//印刷可能領域の横幅 単位mm
			int physHeight = dvc.VertSize;					//印刷可能領域の高さ 単位mm
			int physResolX = dvc.HorzRes;					//水平方向の解像度 単位dot
			int physResolY = dvc.VertRes;					//垂直方向の解像度 単位dot
			int physMrginX = dvc.PhysicalOffsetX;			//印刷可能領域の左端から物理的な用紙の左端までの距離 単位dot
			int physMrginY = dvc.PhysicalOffsetY;			//印刷可能領域の上端から物理的な用紙の上端までの距離 単位dot
			// Converts the physical offset from dots to inches: dots ÷ (dots per mm) ÷ 25.4. With
			// HorzRes 4800 over HorzSize 200 mm (24 dots/mm) and an offset of 120 dots, physX is 5
			// mm, about 0.197 in.
			float physX = (float)physMrginX / ((float)physResolX / (float)physWidth) / 25.4f;
			float physY = (float)physMrginY / ((float)physResolY / (float)physHeight) / 25.4f;
			float appWidth = (float)physWidth / 25.4f;
			float appHeight = (float)physHeight / 25.4f;

			// The base margin 0.5905512 in equals 15 mm; on the printer the physical offset is
			// subtracted because printer Graphics start at the printable-area corner, so content
			// lands 15 mm from the paper edge on both devices.
			mgnx = 0;
			mgny = 0;
			mgnx += 0.5905512f;								//印刷可能エリアの余白
			mgny += 0.5905512f;								//印刷可能エリアの余白
			if (bUsePrinter == true) {
				mgnx -= physX;
				mgny -= physY;
			}

			{
				// Settings files are re-read for every page; a readable mittitle.txt overrides
				// mitDoc.mitTitle, and if any one of the six company files fails to read, all six
				// lines print blank.
				strMitTitle = "";
				try {
					strMitTitle = File.ReadAllText(strAppDataPath + "mittitle.txt").Trim();
				}
				catch(System.Exception ere) {
					Console.WriteLine(ere.ToString());
				}
				try {
					strJisyaLine01 = File.ReadAllText(strAppDataPath + "jisya01.txt");
					strJisyaLine02 = File.ReadAllText(strAppDataPath + "jisya02.txt");
					strJisyaLine03 = File.ReadAllText(strAppDataPath + "jisya03.txt");
					strJisyaLine04 = File.ReadAllText(strAppDataPath + "jisya04.txt");
					strJisyaLine05 = File.ReadAllText(strAppDataPath + "jisya05.txt");
					strJisyaLine06 = File.ReadAllText(strAppDataPath + "jisya06.txt");
				}
				catch(System.Exception ere) {
					Console.WriteLine(ere.ToString());
					strJisyaLine01 = "";
					strJisyaLine02 = "";
					strJisyaLine03 = "";
					strJisyaLine04 = "";
					strJisyaLine05 = "";
					strJisyaLine06 = "";
				}
			}

			// Preview only: switches to inches and outlines the printable area in cyan; printer
			// output switches units inside the first-page block.
			if(bUsePrinter == false){
				ev.Graphics.PageUnit = GraphicsUnit.Inch;
				ev.Graphics.DrawRectangle(new Pen(new SolidBrush(Color.Cyan), 0.01f), physX, physY, appWidth, appHeight);
			}

			// The fixed layout is drawn only while pageCnt is 1; the detail sections after it run
			// on every call.
			pageCnt++;

			// Pen widths are in inches once PageUnit is Inch: 0.01 in for outer frames, 0.003 in
			// for inner rules, and 0.001 in dotted for row separators; the grey brushes shade
			// headers and alternate rows.
			Pen blackPen = new Pen(new SolidBrush(Color.Black), 0.01f);
			Pen blackPen1 = new Pen(new SolidBrush(Color.Black), 0.003f);
			Pen blackPen2 = new Pen(new SolidBrush(Color.Black), 0.001f);
			blackPen2.DashStyle = DashStyle.Dot;
			Brush brushWhite = new SolidBrush(Color.FromArgb(224,224,224));
			Brush brushWhite2 = new SolidBrush(Color.FromArgb(240,240,240));
			Font font5 = new Font("ＭＳ 明朝", 5);
			Font font7 = new Font("ＭＳ 明朝", 7);
			Font font9 = new Font("ＭＳ 明朝", 9);
			Font font11 = new Font("ＭＳ 明朝", 11);
			Font font12 = new Font("ＭＳ 明朝", 12);
			Font font18 = new Font("ＭＳ 明朝", 18);
			Font font21 = new Font("ＭＳ 明朝", 21);
			Font fontGS9 = new Font("ＭＳ ゴシック", 9);
			Font fontGS12 = new Font("ＭＳ ゴシック", 12);

			// Centre, left and right single-line formats, used where DrawString draws inside a
			// rectangle rather than through the metafile helpers.
			StringFormat sf = new StringFormat();
			sf.Alignment = StringAlignment.Center;
			sf.LineAlignment = StringAlignment.Center;
			sf.FormatFlags = StringFormatFlags.NoWrap;

			StringFormat sfLeft = new StringFormat();
			sfLeft.Alignment = StringAlignment.Near;
			sfLeft.LineAlignment = StringAlignment.Center;
			sfLeft.FormatFlags = StringFormatFlags.NoWrap;

			StringFormat sfRight = new StringFormat();
			sfRight.Alignment = StringAlignment.Far;
			sfRight.LineAlignment = StringAlignment.Center;
			sfRight.FormatFlags = StringFormatFlags.NoWrap;

			if(pageCnt == 1){
				//ページのレイアウト
				ev.Graphics.PageUnit = GraphicsUnit.Inch;
				{
					// All coordinates use the px/py grid, where x units are tenths of an inch and
					// y units sixths of an inch. The widest frame runs from px(0.5) to px(70.5), 7
					// inches across, and the bottom table ends at py(63), 10.5 inches below the
					// top margin.
					drawRoundRect(ev, blackPen, px(0.5f), py(2.5f), px(43.5f), py(9.5f), 0.05f);
					fillRoundRect(ev, brushWhite, px(0.5f), py(12f), px(70.5f), py(13.5f), 0.05f, true, true, false, false);
					drawRoundRect(ev, blackPen, px(0.5f), py(12f), px(70.5f), py(15f), 0.05f);
					ev.Graphics.DrawLine(blackPen1, px(0.5f), py(13.5f), px(70.5f), py(13.5f));
					ev.Graphics.DrawLine(blackPen1, px(14.5f), py(12f), px(14.5f), py(15f));
					ev.Graphics.DrawLine(blackPen1, px(28.5f), py(12f), px(28.5f), py(15f));
					ev.Graphics.DrawLine(blackPen1, px(42.5f), py(12f), px(42.5f), py(15f));
					ev.Graphics.DrawLine(blackPen1, px(56.5f), py(12f), px(56.5f), py(15f));
					fillRoundRect(ev, brushWhite, px(0.5f), py(15.5f), px(42.5f), py(17.5f), 0.05f, true, true, false, false);
					drawRoundRect(ev, blackPen, px(0.5f), py(15.5f), px(42.5f), py(21.5f), 0.05f);
					ev.Graphics.DrawLine(blackPen1, px(0.5f), py(16.5f), px(42.5f), py(16.5f));
					ev.Graphics.DrawLine(blackPen1, px(0.5f), py(17.5f), px(42.5f), py(17.5f));
					ev.Graphics.DrawLine(blackPen1, px(14.5f), py(17.5f), px(14.5f), py(21.5f));
					ev.Graphics.DrawLine(blackPen1, px(21.5f), py(16.5f), px(21.5f), py(21.5f));
					ev.Graphics.DrawLine(blackPen1, px(35.5f), py(17.5f), px(35.5f), py(21.5f));
					for(i=1; i<4; i++){
						ev.Graphics.DrawLine(blackPen2, px(0.5f), py(17.5f+i), px(42.5f), py(17.5f+i));
					}
					fillRoundRect(ev, brushWhite, px(43.5f), py(15.5f), px(70.5f), py(16.5f), 0.05f, true, true, false, false);
					drawRoundRect(ev, blackPen, px(43.5f), py(15.5f), px(70.5f), py(21.5f), 0.05f);
					ev.Graphics.DrawLine(blackPen1, px(43.5f), py(16.5f), px(70.5f), py(16.5f));
					ev.Graphics.DrawLine(blackPen1, px(63.5f), py(16.5f), px(63.5f), py(21.5f));
					for(i=1; i<5; i++){
						ev.Graphics.DrawLine(blackPen2, px(43.5f), py(16.5f+i), px(70.5f), py(16.5f+i));
					}
					fillRoundRect(ev, brushWhite, px(0.5f), py(22f), px(70.5f), py(23f), 0.05f, true, true, false, false);
					fillRoundRect(ev, brushWhite, px(24.5f), py(46f), px(34.5f), py(47f), 0.05f, false, false, false, false);
					fillRoundRect(ev, brushWhite, px(50.5f), py(46f), px(60.5f), py(47f), 0.05f, false, false, false, false);
					fillRoundRect(ev, brushWhite, px(24.5f), py(47f), px(60.5f), py(48.5f), 0.05f, false, false, true, false);
					// Odd rows of the 23-row detail area (y 24, 26, up to 44) are filled light
					// grey before the rules are drawn, so the rules stay visible on top of the
					// shading.
					for(i=1; i<23; i++){
						if(i % 2 == 1){
							fillRoundRect(ev, brushWhite2, px(0.5f), py(23f+i), px(70.5f), py(23f+i+1), 0.05f, false, false, false, false);
						}
					}
					// The detail frame leaves its bottom-right corner square and the totals frame
					// below leaves its top corners square, so the two join into one outline.
					drawRoundRect(ev, blackPen, px(0.5f), py(22f), px(70.5f), py(46f), 0.05f, true, true, true, false);
					drawRoundRect(ev, blackPen, px(24.5f), py(46f), px(70.5f), py(48.5f), 0.05f, false, false, true, true);
					ev.Graphics.DrawLine(blackPen1, px(0.5f), py(23f), px(70.5f), py(23f));
					ev.Graphics.DrawLine(blackPen1, px(24.5f), py(47f), px(70.5f), py(47f));
					ev.Graphics.DrawLine(blackPen1, px(34.5f), py(22f), px(34.5f), py(47f));
					ev.Graphics.DrawLine(blackPen1, px(44.5f), py(22f), px(44.5f), py(47f));
					ev.Graphics.DrawLine(blackPen1, px(50.5f), py(22f), px(50.5f), py(47f));
					ev.Graphics.DrawLine(blackPen1, px(60.5f), py(22f), px(60.5f), py(48.5f));
					for(i=1; i<23; i++){
						ev.Graphics.DrawLine(blackPen2, px(0.5f), py(23f+i), px(70.5f), py(23f+i));
					}
					fillRoundRect(ev, brushWhite, px(0.5f), py(47f), px(11.5f), py(48.5f), 0.05f, true, false, true, false);
					drawRoundRect(ev, blackPen, px(0.5f), py(47f), px(21.5f), py(48.5f), 0.05f);
					ev.Graphics.DrawLine(blackPen1, px(11.5f), py(47f), px(11.5f), py(48.5f));
					fillRoundRect(ev, brushWhite, px(40f), py(49f), px(56f), py(51f), 0.05f, true, false, true, false);
					drawRoundRect(ev, blackPen, px(40f), py(49f), px(70.5f), py(51f), 0.05f);
					ev.Graphics.DrawLine(blackPen1, px(56f), py(49f), px(56f), py(51f));
					fillRoundRect(ev, brushWhite, px(0.5f), py(53f), px(70.5f), py(54f), 0.05f, true, true, false, false);
					for(i=1; i<9; i++){
						if(i % 2 == 1){
							fillRoundRect(ev, brushWhite2, px(0.5f), py(54f+i), px(70.5f), py(54f+i+1), 0.05f, false, false, false, false);
						}
					}
					drawRoundRect(ev, blackPen, px(0.5f), py(53f), px(70.5f), py(63f), 0.05f);
					ev.Graphics.DrawLine(blackPen1, px(0.5f), py(54f), px(70.5f), py(54f));
					ev.Graphics.DrawLine(blackPen1, px(34.5f), py(53f), px(34.5f), py(63f));
					ev.Graphics.DrawLine(blackPen1, px(44.5f), py(53f), px(44.5f), py(63f));
					ev.Graphics.DrawLine(blackPen1, px(57.5f), py(53f), px(57.5f), py(63f));
					for(i=1; i<9; i++){
						ev.Graphics.DrawLine(blackPen2, px(0.5f), py(54f+i), px(70.5f), py(54f+i));
					}
				}
				//見積タイトル表示
				ev.Graphics.DrawString(strMitTitle != "" ? strMitTitle : mitDoc.mitTitle, font21, new SolidBrush(Color.Black), new RectangleF(px(0), py(0), pw(71), ph(2)), sf);
				//見積日付表示
				strText = "見積日: " + ToWarekiGGYYMMDD(mitDoc.mitDate);
				// ToWarekiGGYYMMDD returns "" for an unset date, so only the label prints in that
				// case.
				ev.Graphics.DrawString(strText, font9, new SolidBrush(Color.Black), new RectangleF(px(52), py(0), pw(18), ph(1)), sfRight);
				//自社情報表示
				drawTextLeft(ev, strJisyaLine01, font12, new SolidBrush(Color.Black), px(46), py(4), pw(24), ph(2));
				drawTextLeft(ev, strJisyaLine02, font9, new SolidBrush(Color.Black), px(46), py(6), pw(24), ph(1));
				drawTextLeft(ev, strJisyaLine03, font9, new SolidBrush(Color.Black), px(46), py(7), pw(24), ph(1));
				drawTextLeft(ev, strJisyaLine04, font9, new SolidBrush(Color.Black), px(46), py(8), pw(24), ph(1));
				drawTextLeft(ev, strJisyaLine05, font9, new SolidBrush(Color.Black), px(46), py(9), pw(24), ph(1));
				drawTextLeft(ev, strJisyaLine06, font9, new SolidBrush(Color.Black), px(46), py(10), pw(24), ph(1));
				//宛先表示
				if(mitDoc.oksName.Trim() != ""){
					// The recipient line is drawn only when the trimmed name is non-empty, with
					// the honorific appended.
					strText = mitDoc.oksName.Trim() + " 様";
					drawTextLeft(ev, strText, font18, new SolidBrush(Color.Black), px(2), py(3.2f), pw(40), ph(1.5f));
				}
				ev.Graphics.DrawString("車    名", font9, new SolidBrush(Color.Black), px(1.5f), py(5.4f));
				drawTextLeft(ev, mitDoc.syamei, font12, new SolidBrush(Color.Black), px(7), py(5.2f), pw(16), ph(1.1f));
				ev.Graphics.DrawString("登録番号", font9, new SolidBrush(Color.Black), px(1.5f), py(6.7f));
				drawTextLeft(ev, mitDoc.tourokuBango, font12, new SolidBrush(Color.Black), px(7), py(6.5f), pw(16), ph(1.1f));
				drawTextLeft(ev, "車検有効期限", font9, new SolidBrush(Color.Black), px(1.7f), py(8), pw(5), ph(0.8f));
				drawTextLeft(ev, ToWarekiGGYYMMDD(mitDoc.sknDate), font12, new SolidBrush(Color.Black), px(7), py(7.8f), pw(16), ph(1.1f));
				//車両情報表示
				ev.Graphics.DrawString("初度登録", font9, new SolidBrush(Color.Black), px(25), py(5.4f));
				// Era codes 1 and 2 select Showa and Heisei; any other non-zero code prints a
				// full-width blank in place of the era. The month is added only when non-zero.
				if(mitDoc.syodoJG != 0 && mitDoc.syodoJY != 0){
					switch(mitDoc.syodoJG){
					case 1:
						strText = "昭和";
						break;
					case 2:
						strText = "平成";
						break;
					default:
						strText = "　　";
						break;
					}
					strText = strText + mitDoc.syodoJY.ToString() + "年";
					if(mitDoc.syodoJM != 0){
						strText = strText + mitDoc.syodoJM.ToString() + "月";
					}
					drawTextLeft(ev, strText, font12, new SolidBrush(Color.Black), px(31), py(5.2f), pw(12), ph(1.1f));
				}
				ev.Graphics.DrawString("走行距離", font9, new SolidBrush(Color.Black), px(25), py(6.7f));
				// Zero mileage prints nothing, and monthly distance prints only when positive; the
				// format "###,##0km" groups thousands, so 123456 prints as "123,456km".
				if(mitDoc.soukouKyori != 0){
					strText = mitDoc.soukouKyori.ToString("###,##0km");
					drawTextLeft(ev, strText, font12, new SolidBrush(Color.Black), px(31), py(6.5f), pw(12), ph(1.1f));
				}
				ev.Graphics.DrawString("月間走行", font9, new SolidBrush(Color.Black), px(25), py(8));
				if(mitDoc.monthKm > 0){
					strText = mitDoc.monthKm.ToString("###,##0km");
					drawTextLeft(ev, strText, font12, new SolidBrush(Color.Black), px(31), py(7.8f), pw(12), ph(1.1f));
				}
				//メッセージ表示
				strText = "下記の通りお見積り申し上げます";
				ev.Graphics.DrawString(strText, font9, new SolidBrush(Color.Black), px(2), py(10.3f));
				//合計金額表示
				drawTextCenter(ev, "２４ヶ月点検を含む基本作業料", fontGS9,  new SolidBrush(Color.Black), px(1), py(12), pw(13), ph(1.5f));
				drawTextCenter(ev, "諸費用合計", fontGS9,  new SolidBrush(Color.Black), px(15), py(12), pw(13), ph(1.5f));
				drawTextCenter(ev, "割引前車検料金", fontGS9,  new SolidBrush(Color.Black), px(29), py(12), pw(13), ph(1.5f));
				drawTextCenter(ev, "割引合計", fontGS9,  new SolidBrush(Color.Black), px(43), py(12), pw(13), ph(1.5f));
				drawTextCenter(ev, "付加作業前車検料金", fontGS9,  new SolidBrush(Color.Black), px(57), py(12), pw(13), ph(1.5f));
				ev.Graphics.DrawString("諸  費  用  内  訳", fontGS9, new SolidBrush(Color.Black), new RectangleF(px(1), py(15.5f), pw(41), ph(1)), sf);
				ev.Graphics.DrawString("法定費用", fontGS9, new SolidBrush(Color.Black), new RectangleF(px(1), py(16.5f), pw(20), ph(1)), sf);
				ev.Graphics.DrawString("検査登録費用", fontGS9, new SolidBrush(Color.Black), new RectangleF(px(22), py(16.5f), pw(20), ph(1)), sf);
				ev.Graphics.DrawString("割  引  内  訳", fontGS9, new SolidBrush(Color.Black), new RectangleF(px(44), py(15.5f), pw(26), ph(1)), sf);
				ev.Graphics.DrawString("整  備  項  目", fontGS9, new SolidBrush(Color.Black), new RectangleF(px(1), py(22), pw(33), ph(1)), sf);
				ev.Graphics.DrawString("作業料金", fontGS9, new SolidBrush(Color.Black), new RectangleF(px(35), py(22), pw(9), ph(1)), sf);
				ev.Graphics.DrawString("部品数量", fontGS9, new SolidBrush(Color.Black), new RectangleF(px(44.5f), py(22), pw(6), ph(1)), sf);
				ev.Graphics.DrawString("部品単価", fontGS9, new SolidBrush(Color.Black), new RectangleF(px(51), py(22), pw(9), ph(1)), sf);
				ev.Graphics.DrawString("部品料金", fontGS9, new SolidBrush(Color.Black), new RectangleF(px(61), py(22), pw(9), ph(1)), sf);
				drawTextCenter(ev, "作業料金合計", fontGS9,  new SolidBrush(Color.Black), px(25), py(46), pw(9), ph(1));
				drawTextCenter(ev, "部品料金合計", fontGS9,  new SolidBrush(Color.Black), px(51), py(46), pw(9), ph(1));
				drawTextCenter(ev, "整備料金合計", fontGS9,  new SolidBrush(Color.Black), px(51), py(47), pw(9), ph(1.5f));
				drawTextCenter(ev, "産業廃棄物処理料", fontGS9,  new SolidBrush(Color.Black), px(1), py(47), pw(10), ph(1.5f));
				ev.Graphics.DrawString("見積合計(税込)", fontGS12, new SolidBrush(Color.Black), new RectangleF(px(41), py(49), pw(14), ph(2)), sf);
				ev.Graphics.DrawString("後日選択整備項目", fontGS9, new SolidBrush(Color.Black), new RectangleF(px(1), py(53), pw(33), ph(1)), sf);
				ev.Graphics.DrawString("概算整備料金", fontGS9, new SolidBrush(Color.Black), new RectangleF(px(35), py(53), pw(9), ph(1)), sf);
				ev.Graphics.DrawString("目安となる交換時期", fontGS9, new SolidBrush(Color.Black), new RectangleF(px(44.75f), py(53), pw(12.5f), ph(1)), sf);
				ev.Graphics.DrawString("予想走行距離", fontGS9, new SolidBrush(Color.Black), new RectangleF(px(58), py(53), pw(12), ph(1)), sf);
				//合計金額表示
				strText = mitDoc.kihonKin.ToString("#,###,##0");
				ev.Graphics.DrawString(strText, font12, new SolidBrush(Color.Black), new RectangleF(px(1), py(13.5f), pw(13), ph(1.5f)), sfRight);
				// i is reused as scratch: first the sum of the five fees, then the pre-discount
				// total plus the discount total (stored negative in the sample data), which is the
				// amount before extra work that the grand total builds on.
				i = mitDoc.syhJibaiKin + mitDoc.syhJyuryozeiKin + mitDoc.syhInshiKin + mitDoc.syhHoanKensaKin + mitDoc.syhTesuryoKin;
				strText = i.ToString("#,###,##0");
				ev.Graphics.DrawString(strText, font12, new SolidBrush(Color.Black), new RectangleF(px(15), py(13.5f), pw(13), ph(1.5f)), sfRight);
				strText = mitDoc.waribikiMaeKin.ToString("#,###,##0");
				ev.Graphics.DrawString(strText, font12, new SolidBrush(Color.Black), new RectangleF(px(29), py(13.5f), pw(13), ph(1.5f)), sfRight);
				strText = mitDoc.waribikiKin.ToString("#,###,##0");
				ev.Graphics.DrawString(strText, font12, new SolidBrush(Color.Black), new RectangleF(px(43), py(13.5f), pw(13), ph(1.5f)), sfRight);
				i = mitDoc.waribikiMaeKin + mitDoc.waribikiKin;
				strText = i.ToString("#,###,##0");
				ev.Graphics.DrawString(strText, font12, new SolidBrush(Color.Black), new RectangleF(px(57), py(13.5f), pw(13), ph(1.5f)), sfRight);
				//作業料金合計、部品料金合計を計算
				int sumSgy = 0;
				int sumBhn = 0;
				int sumDht = 0;
				// Only rows with kbn 1 count. The row whose id is SIBID_SANPAI adds its labour to
				// the disposal-fee total sumDht, the SIBID_SONOTA row adds nothing, and every
				// other row adds labour plus quantity × unit price truncated to int, so 2 × 5000
				// adds 10000 to parts.
				for(k=0; k<mitDoc.getSibTblMax(); k++){
					if(mitDoc.getSibKbn(k) == 1){
						switch(mitDoc.getSibId(k)){
						case MitDocument.SIBID_SONOTA:
							break;
						case MitDocument.SIBID_SANPAI:
							sumDht += mitDoc.getSibSgyKin(k);
							break;
						default:
							sumSgy += mitDoc.getSibSgyKin(k);
							sumBhn += (int)(mitDoc.getSibBhnSry(k) * mitDoc.getSibBtnKin(k));
							break;
						}
					}
				}
				for(k=0; k<mitDoc.getSntTblMax(); k++){
					if(mitDoc.getSntSibKbn(k) == 1){
						sumSgy += mitDoc.getSntSgyKin(k);
						sumBhn += (int)(mitDoc.getSntBtnKin(k) * mitDoc.getSntBhnSry(k));
					}
				}
				kin = sumSgy + sumBhn;
				// Grand total = amount before extra work + labour + parts + disposal fee.
				total = i + kin + sumDht;
				// "#,###,##0" prints zero as "0", while the detail rows further down use
				// "#,###,###", which prints zero as an empty string.
				drawTextRight(ev, sumSgy.ToString("#,###,##0"), font12,  new SolidBrush(Color.Black), px(35), py(46), pw(9), ph(1));
				drawTextRight(ev, sumBhn.ToString("#,###,##0"), font12,  new SolidBrush(Color.Black), px(61), py(46), pw(9), ph(1));
				drawTextRight(ev, kin.ToString("#,###,##0"), font12,  new SolidBrush(Color.Black), px(61), py(47), pw(9), ph(1.5f));
				drawTextRight(ev, sumDht.ToString("#,###,##0"), font12,  new SolidBrush(Color.Black), px(12), py(47), pw(9), ph(1.5f));
				strText = total.ToString("#,###,##0");
				ev.Graphics.DrawString(strText, font18, new SolidBrush(Color.Black), new RectangleF(px(56.5f), py(49), pw(13.5f), ph(2)), sfRight);
				//備考
				strText = "※本見積書は、あくまで概算の金額です。納品時に多少(1,000円未満)の";
				drawTextLeft(ev, strText, font9, new SolidBrush(Color.Black), px(1), py(49), pw(38), ph(0.8f));
				strText = "金額の誤差がでることがありますのでご承知下さい。";
				drawTextLeft(ev, strText, font9, new SolidBrush(Color.Black), px(2.1f), py(49.8f), pw(28.3f), ph(0.8f));
				//税金金額表示
				for(i=0; i<3; i++){
					// Builds two columns of three fee rows, statutory fees at x 1 and inspection
					// and registration fees at x 22; the right column's third slot is an empty
					// string, which the empty-string check skips.
					int syhKin = 0;
					float x = 1f;
					float y = 17.5f + (i*1);
					switch(i){
					case 0:
						strText = "自賠責保険料";
						syhKin = mitDoc.syhJibaiKin;
						break;
					case 1:
						strText = "自動車重量税";
						syhKin = mitDoc.syhJyuryozeiKin;
						break;
					case 2:
						strText = "印紙代";
						syhKin = mitDoc.syhInshiKin;
						break;
					}
					if(strText != ""){
						drawTextLeft(ev, strText, font11, new SolidBrush(Color.Black), px(x), py(y), pw(13), ph(1));
						strText = syhKin.ToString("###,##0");
						drawTextRight(ev, strText, font12, new SolidBrush(Color.Black), px(x+14), py(y), pw(6), ph(1));
					}
					x = 22;
					y = 17.5f + (i*1);
					switch(i){
					case 0:
						strText = "保安確認検査料";
						syhKin = mitDoc.syhHoanKensaKin;
						break;
					case 1:
						strText = "車検更新登録手数料";
						syhKin = mitDoc.syhTesuryoKin;
						break;
					case 2:
						strText = "";
						syhKin = 0;
						break;
					}
					if(strText != ""){
						drawTextLeft(ev, strText, font11, new SolidBrush(Color.Black), px(x), py(y), pw(13), ph(1));
						strText = syhKin.ToString("###,##0");
						drawTextRight(ev, strText, font12, new SolidBrush(Color.Black), px(x+14), py(y), pw(6), ph(1));
					}
				}
				//割引項目表示
				int numWariCmt = 0;
				// Enabled discounts are stacked one row apart from y 16.5 with no gaps for
				// disabled rows; the frame holds five rows.
				for(i=0; i<mitDoc.getWrbTblMax(); i++){
					if(mitDoc.getWrbEnabled(i)){
						numWariCmt++;
					}
				}
				int j = 0;
				for(i=0; i<mitDoc.getWrbTblMax(); i++){
					int mData = 0;
					if(mitDoc.getWrbEnabled(i)){
						float x = 44f;
						float y = 16.5f + (j*1);
						strText = mitDoc.getWrbName(i);
						mData = mitDoc.getWrbKin(i);
						drawTextLeft(ev, strText, font11, new SolidBrush(Color.Black), px(x), py(y), pw(19), ph(1));
						strText = mData.ToString("###,##0");
						drawTextRight(ev, strText, font11, new SolidBrush(Color.Black), px(x+20), py(y), pw(6), ph(1));
						j++;
					}
				}
			}
			// Work items print in three passes: pass 1 lists items with hntKbn 1, pass 2 items
			// with hntKbn above 1 except service rows 0, 1, 2 and 9, and pass 3 those four rows
			// with hntKbn above 1. Extra (snt) rows join passes 1 and 2 only, and rows with the
			// SANPAI or SONOTA id are never listed.
			string strTmp;
			//整備項目明細表示
			k1 = 0;
			// k1 is the next row offset from y 23 and is shared across passes, capped at 23 rows;
			// k2 remembers the last pass that printed, so a group heading is drawn once per pass
			// and a blank row separates groups.
			k2 = 0;
			int ww;
			int kk;
			int ll;
			for (int ii = 1; ii <= 3; ii++) {
				flgExitLoop = false;
				kk = 0;
				ll = 0;
				// Service rows are walked before extra rows; a pass ends when both tables are
				// exhausted or 23 rows are used, and an exception ends only the current pass.
				try {
					do {
						if (kk < mitDoc.getSibTblMax()){
							switch(mitDoc.getSibId(kk)){
							case MitDocument.SIBID_SANPAI:
							case MitDocument.SIBID_SONOTA:
								break;
							default:
								if (mitDoc.getSibKbn(kk) == 1){
									bool flgPrint = false;
									if (ii == 1 && mitDoc.getHntKbn(kk) == 1) {
										flgPrint = true;
									}
									if (ii == 2 && mitDoc.getHntKbn(kk) > 1 && kk != 0
										&& kk != 1 && kk != 2 && kk != 9){
										flgPrint = true;
									}
									if (ii == 3 && mitDoc.getHntKbn(kk) > 1
										&& (kk == 0 || kk == 1 || kk == 2 || kk == 9)){
										flgPrint = true;
									}
									if (flgPrint == true) {
										// Example: pass 1 prints its heading at row 0 and items at
										// rows 1 and 2, leaving k1 at 3; the first item of pass 2
										// skips row 3, puts the heading at row 4 and the item at
										// row 5.
										if (ii != k2){
											if (k2 != 0){
												k1++;
											}
											k3 = 23f + k1;
											strTmp = "";
											switch(ii){
											case 1:
												strTmp = "【検査不合格箇所の整備項目】";
												break;
											case 2:
												strTmp = "【安心・安全走行の為の整備項目】";
												break;
											case 3:
												strTmp = "【メンテナンスに関する整備項目】";
												break;
											}
											drawTextLeft(ev, strTmp, font11, new SolidBrush(Color.Black), px(1), py(k3), pw(33), ph(1));
											k1++;
										}
										k3 = 23f + k1;
										strTmp = mitDoc.getSibName(kk);
										drawTextLeft(ev, strTmp, font11, new SolidBrush(Color.Black), px(1), py(k3), pw(33), ph(1));
										strTmp = mitDoc.getSibSgyKin(kk).ToString("#,###,###");
										drawTextRight(ev, strTmp, font12, new SolidBrush(Color.Black), px(35), py(k3), pw(9), ph(1));
										// Quantity prints with one decimal and only when non-zero;
										// the line amount is quantity × unit price truncated to
										// int, and zero amounts print blank.
										if (mitDoc.getSibBhnSry(kk) != 0) {
											strTmp = mitDoc.getSibBhnSry(kk).ToString("##0.0");
											drawTextRight(ev, strTmp, font12, new SolidBrush(Color.Black), px(45), py(k3), pw(5), ph(1));
										}
										strTmp = mitDoc.getSibBtnKin(kk).ToString("#,###,###");
										drawTextRight(ev, strTmp, font12, new SolidBrush(Color.Black), px(51), py(k3), pw(9), ph(1));
										ww = (int)(mitDoc.getSibBhnSry(kk) * mitDoc.getSibBtnKin(kk));
										strTmp = ww.ToString("#,###,###");
										drawTextRight(ev, strTmp, font12, new SolidBrush(Color.Black), px(61), py(k3), pw(9), ph(1));
										k1++;
										k2 = ii;
									}
								}
								break;
							}
							kk++;
						}else if(ll < mitDoc.getSntTblMax()){
							if (mitDoc.getSntSibKbn(ll) == 1){
								bool flgPrint = false;
								if (ii == 1 && mitDoc.getSntHntKbn(ll) == 1) {
									flgPrint = true;
								}
								if (ii == 2 && mitDoc.getSntHntKbn(ll) > 1) {
									flgPrint = true;
								}
								if (flgPrint == true) {
									if (ii != k2){
										if (k2 != 0){
											k1++;
										}
										k3 = 23f + k1;
										strTmp = "";
										switch(ii){
										case 1:
											strTmp = "【検査不合格箇所の整備項目】";
											break;
										case 2:
											strTmp = "【安心・安全走行の為の整備項目】";
											break;
										case 3:
											strTmp = "【メンテナンスに関する整備項目】";
											break;
										}
										drawTextLeft(ev, strTmp, font11, new SolidBrush(Color.Black), px(1), py(k3), pw(33), ph(1));
										k1++;
									}
									k3 = 23f + k1;
									strTmp = mitDoc.getSntName(ll);
									drawTextLeft(ev, strTmp, font11, new SolidBrush(Color.Black), px(1), py(k3), pw(33), ph(1));
									strTmp = mitDoc.getSntSgyKin(ll).ToString("#,###,###");
									drawTextRight(ev, strTmp, font12, new SolidBrush(Color.Black), px(35), py(k3), pw(9), ph(1));
									if (mitDoc.getSntBhnSry(ll) != 0) {
										strTmp = mitDoc.getSntBhnSry(ll).ToString("##0.0");
										drawTextRight(ev, strTmp, font12, new SolidBrush(Color.Black), px(45), py(k3), pw(5), ph(1));
									}
									strTmp = mitDoc.getSntBtnKin(ll).ToString("#,###,###");
									drawTextRight(ev, strTmp, font12, new SolidBrush(Color.Black), px(51), py(k3), pw(9), ph(1));
									ww = (int)(mitDoc.getSntBhnSry(ll) * mitDoc.getSntBtnKin(ll));
									strTmp = ww.ToString("#,###,###");
									drawTextRight(ev, strTmp, font12, new SolidBrush(Color.Black), px(61), py(k3), pw(9), ph(1));
									k1++;
									k2 = ii;
								}
							}
							ll++;
						}else{
							flgExitLoop = true;
						}
					} while (k1 < 23 && flgExitLoop == false);
				} catch (System.Exception ere2) {
					System.Console.WriteLine(ere2.Message);
				}
			}
			//その他項目明細表示
			k1 = 0;
			// Later-maintenance list: rows with kbn 2 from both tables, up to 10 rows from y 54,
			// each showing labour plus parts, the next change date in era form, and the next
			// change distance when non-zero.
			flgExitLoop = false;
			kk = 0;
			ll = 0;
			try {
				do {
					if (kk < mitDoc.getSibTblMax()){
						switch(mitDoc.getSibId(kk)){
						case MitDocument.SIBID_SANPAI:
						case MitDocument.SIBID_SONOTA:
							break;
						default:
							if (mitDoc.getSibKbn(kk) == 2){
								k3 = 54f + k1;
								strTmp = mitDoc.getSibName(kk);
								drawTextLeft(ev, strTmp, font11, new SolidBrush(Color.Black), px(1), py(k3), pw(33), ph(1));
							    // Combined price is labour plus the truncated parts amount, so
							    // 1000 + 2 × 5000 gives 11000.
							    ww = mitDoc.getSibSgyKin(kk) + (int)(mitDoc.getSibBhnSry(kk) * mitDoc.getSibBtnKin(kk));
								strTmp =  ww.ToString("#,###,###");
								drawTextRight(ev, strTmp, font12, new SolidBrush(Color.Black), px(35), py(k3), pw(9), ph(1));
								strTmp = ToWarekiGGYYMMDD(mitDoc.getSibNextChangeDate(kk));
								drawTextRight(ev, strTmp, font12, new SolidBrush(Color.Black), px(45), py(k3), pw(12), ph(1));
								if (mitDoc.getSibNextChangeKm(kk) != 0) {
									strTmp = mitDoc.getSibNextChangeKm(kk).ToString("###,###") + "km";
									drawTextRight(ev, strTmp, font12, new SolidBrush(Color.Black), px(58), py(k3), pw(12), ph(1));
								}
								k1++;
							}
							break;
						}
						kk++;
					}else if(ll < mitDoc.getSntTblMax()){
						if (mitDoc.getSntSibKbn(ll) == 2){
							k3 = 54f + k1;
							strTmp = mitDoc.getSntName(ll);
							drawTextLeft(ev, strTmp, font11, new SolidBrush(Color.Black), px(1), py(k3), pw(33), ph(1));
							int zz = mitDoc.getSntSgyKin(ll) + (int)(mitDoc.getSntBhnSry(ll) * mitDoc.getSntBtnKin(ll));
							strTmp =  zz.ToString("#,###,###");
							drawTextRight(ev, strTmp, font12, new SolidBrush(Color.Black), px(35), py(k3), pw(9), ph(1));
							strTmp = ToWarekiGGYYMMDD(mitDoc.getSntNextChangeDate(ll));
							drawTextRight(ev, strTmp, font12, new SolidBrush(Color.Black), px(45), py(k3), pw(12), ph(1));
							if (mitDoc.getSntNextChangeKm(ll) != 0) {
								strTmp = mitDoc.getSntNextChangeKm(ll).ToString("###,###") + "km";
								drawTextRight(ev, strTmp, font12, new SolidBrush(Color.Black), px(58), py(k3), pw(12), ph(1));
							}
							k1++;
						}
						ll++;
					}else{
						flgExitLoop = true;
					}
				} while (k1 < 10 && flgExitLoop == false);
			} catch (System.Exception ere2) {
				System.Console.WriteLine(ere2.Message);
			}

			// The flag is forced true, so every call ends the document after this page and resets
			// pageCnt for the next print.
			flgExitLoop = true;
			if(flgExitLoop == true){
				ev.HasMorePages = false;
				pageCnt = 0;
			} else {
				ev.HasMorePages = true;
			}
		}

		/// <summary>
		/// Grid-to-inch helpers: px(10) is 1 in plus mgnx and py(6) is 1 in plus mgny; pw and ph
		/// convert widths and heights the same way without adding margins.
		/// </summary>
		private static float px(float x)
		{
			return ((x/10) + mgnx);									//x座標は10等分したもの
		}

		private static float py(float y)
		{
			return ((y/6) + mgny);									//y座標は6等分したもの
		}

		private static float pw(float w)
		{
			return (w/10);											//width座標は10等分したもの
		}
		private static float ph(float h)
		{
			return (h/6);											//height座標は6等分したもの
		}

		/// <summary>
		/// Same as PrintInit but attaches the drawing-statement handlers; resetting pageCnt matters
		/// because pd2_Common_PrintPage uses it to choose which page segment to draw.
		/// </summary>
		private static void PrintInit2(PrintDocument pd, bool bUsePrinter)
		{
			//プリンタ選択
			if(printerName != null)
			{
				pd.PrinterSettings.PrinterName = printerName;
				if (flgEnableDevmode == true) {
					pd.PrinterSettings.SetHdevmode(m_devmode.Handle);
				}
			}
			if (bUsePrinter == true) {
				pd.PrintPage += new PrintPageEventHandler(pd2_Printer_PrintPage);
			} else {
				pd.PrintPage += new PrintPageEventHandler(pd2_Screen_PrintPage);
			}
			//実行
			pageCnt = 0;
		}

		static void pd2_Printer_PrintPage(object sender, PrintPageEventArgs ev)
		{
			pd2_Common_PrintPage(sender, ev, true);
		}

		static void pd2_Screen_PrintPage(object sender, PrintPageEventArgs ev)
		{
			pd2_Common_PrintPage(sender, ev, false);
		}

		/// <summary>
		/// Replays printData in millimetres: every call walks all statements, draws only those of
		/// the current page segment, and asks for another page while later segments remain.
		/// </summary>
		static void pd2_Common_PrintPage(object sender, PrintPageEventArgs ev, bool bUsePrinter)
		{
			DeviceCaps dvc = new DeviceCaps(ev.Graphics);
			int physWidth = dvc.HorzSize;					//印刷可能領域の横幅 単位mm
			int physHeight = dvc.VertSize;					//印刷可能領域の高さ 単位mm
			int physResolX = dvc.HorzRes;					//水平方向の解像度 単位dot
			int physResolY = dvc.VertRes;					//垂直方向の解像度 単位dot
			int physMrginX = dvc.PhysicalOffsetX;			//印刷可能領域の左端から物理的な用紙の左端までの距離 単位dot
			int physMrginY = dvc.PhysicalOffsetY;			//印刷可能領域の上端から物理的な用紙の上端までの距離 単位dot
			// Offsets stay in millimetres here, so 120 dots at 24 dots/mm gives 5 mm; statement
			// coordinates are measured from the paper corner and have this offset subtracted.
			float physX = (float)physMrginX / ((float)physResolX / (float)physWidth);
			float physY = (float)physMrginY / ((float)physResolY / (float)physHeight);
			float appWidth = (float)physWidth;
			float appHeight = (float)physHeight;

			mgnx = 0;
			mgny = 0;
			mgnx += 14.83f;								//印刷可能エリアの余白
			mgny += 15.15f;								//印刷可能エリアの余白
			if (bUsePrinter == true) {
				mgnx -= physX;
				mgny -= physY;
			}

			// Switches to millimetres before any drawing, including the preview outline.
			ev.Graphics.PageUnit = GraphicsUnit.Millimeter;
			if(bUsePrinter == false){
				ev.Graphics.DrawRectangle(new Pen(new SolidBrush(Color.Cyan), 0.01f), physX, physY, appWidth, appHeight);
			}

			pageCnt++;

			int lineCnt = 1;
			int total = printData.count();
			for(int i=0; i<total; i++)
			{
				string strCommand = printData.getCommand(i);
				// lineCnt is the 1-based segment number of the current statement and rises after
				// each NEWPAGE, so a statement is drawn only on the page whose number matches its
				// segment.
				if(lineCnt == pageCnt){
					// Each statement reads its named parameters from printData; a missing or
					// non-numeric value throws out of this handler and stops the job, and the
					// listener's try around Print logs it.
					if(strCommand == "DRAWTEXT"){
						string strText        = printData.getParm(i, "STR");
						string sFontNameWin   = printData.getParm(i, "FONTNAMEWIN");
						float  fFontSizeWin   = float.Parse(printData.getParm(i, "FONTSIZEWIN"));
						float  x1             = float.Parse(printData.getParm(i, "XPOS"));
						float  y1             = float.Parse(printData.getParm(i, "YPOS"));
						float  width          = float.Parse(printData.getParm(i, "WIDTH"));
						float  height         = float.Parse(printData.getParm(i, "HEIGHT"));
						int    halign         = Int32.Parse(printData.getParm(i, "HALIGN"));
						int    valign         = Int32.Parse(printData.getParm(i, "VALIGN"));
						int    red            = Int32.Parse(printData.getParm(i, "R"));
						int    green          = Int32.Parse(printData.getParm(i, "G"));
						int    blue           = Int32.Parse(printData.getParm(i, "B"));
						int    alpha          = Int32.Parse(printData.getParm(i, "A"));

						Font font = new Font(sFontNameWin, fFontSizeWin);
						// Color.FromArgb takes alpha first and throws for any component outside 0
						// to 255.
						Brush brush = new SolidBrush(Color.FromArgb(alpha, red, green, blue));
						x1 -= physX;
						y1 -= physY;
						pd2_drawText(ev, strText, font, brush, x1, y1, width, height, halign, valign);
					}else if(strCommand == "DRAWLINE"){
						float  fSize   = float.Parse(printData.getParm(i, "SIZE"));
						int    iStyle  = Int32.Parse(printData.getParm(i, "STYLE"));
						float  x1      = float.Parse(printData.getParm(i, "X1"));
						float  y1      = float.Parse(printData.getParm(i, "Y1"));
						float  x2      = float.Parse(printData.getParm(i, "X2"));
						float  y2      = float.Parse(printData.getParm(i, "Y2"));
						int    red     = Int32.Parse(printData.getParm(i, "R"));
						int    green   = Int32.Parse(printData.getParm(i, "G"));
						int    blue    = Int32.Parse(printData.getParm(i, "B"));
						int    alpha   = Int32.Parse(printData.getParm(i, "A"));
						Pen pen = new Pen(new SolidBrush(Color.FromArgb(alpha, red, green, blue)), fSize);
						// STYLE 1 draws dotted; any other value draws solid.
						if(iStyle == 1){
							pen.DashStyle = DashStyle.Dot;
						}
						x1 -= physX;
						y1 -= physY;
						x2 -= physX;
						y2 -= physY;
						ev.Graphics.DrawLine(pen, x1, y1, x2, y2);
					}else if(strCommand == "DRAWRECT"){
						float  fSize   = float.Parse(printData.getParm(i, "SIZE"));
						int    iStyle  = Int32.Parse(printData.getParm(i, "STYLE"));
						float  x1      = float.Parse(printData.getParm(i, "X1"));
						float  y1      = float.Parse(printData.getParm(i, "Y1"));
						float  x2      = float.Parse(printData.getParm(i, "X2"));
						float  y2      = float.Parse(printData.getParm(i, "Y2"));
						int    red     = Int32.Parse(printData.getParm(i, "R"));
						int    green   = Int32.Parse(printData.getParm(i, "G"));
						int    blue    = Int32.Parse(printData.getParm(i, "B"));
						int    alpha   = Int32.Parse(printData.getParm(i, "A"));
						Pen pen = new Pen(new SolidBrush(Color.FromArgb(alpha, red, green, blue)), fSize);
						if(iStyle == 1){
							pen.DashStyle = DashStyle.Dot;
						}
						x1 -= physX;
						y1 -= physY;
						x2 -= physX;
						y2 -= physY;
						// Rectangles arrive as two corners and width and height are their
						// differences, so x2 and y2 are expected to be the right and bottom edges.
						ev.Graphics.DrawRectangle(pen, x1, y1, x2-x1, y2-y1);
					}else if(strCommand == "FILLRECT"){
						float  x1      = float.Parse(printData.getParm(i, "X1"));
						float  y1      = float.Parse(printData.getParm(i, "Y1"));
						float  x2      = float.Parse(printData.getParm(i, "X2"));
						float  y2      = float.Parse(printData.getParm(i, "Y2"));
						int    red     = Int32.Parse(printData.getParm(i, "R"));
						int    green   = Int32.Parse(printData.getParm(i, "G"));
						int    blue    = Int32.Parse(printData.getParm(i, "B"));
						int    alpha   = Int32.Parse(printData.getParm(i, "A"));
						Brush brush = new SolidBrush(Color.FromArgb(alpha, red, green, blue));
						x1 -= physX;
						y1 -= physY;
						x2 -= physX;
						y2 -= physY;
						ev.Graphics.FillRectangle(brush, x1, y1, x2-x1, y2-y1);
					}else if(strCommand == "DRAWROUNDRECT"){
						float  fSize   = float.Parse(printData.getParm(i, "SIZE"));
						int    iStyle  = Int32.Parse(printData.getParm(i, "STYLE"));
						float  x1      = float.Parse(printData.getParm(i, "X1"));
						float  y1      = float.Parse(printData.getParm(i, "Y1"));
						float  x2      = float.Parse(printData.getParm(i, "X2"));
						float  y2      = float.Parse(printData.getParm(i, "Y2"));
						float  rsize   = float.Parse(printData.getParm(i, "RSIZE"));
						int    flg1    = Int32.Parse(printData.getParm(i, "FLGC1"));
						int    flg2    = Int32.Parse(printData.getParm(i, "FLGC2"));
						int    flg3    = Int32.Parse(printData.getParm(i, "FLGC3"));
						int    flg4    = Int32.Parse(printData.getParm(i, "FLGC4"));
						int    red     = Int32.Parse(printData.getParm(i, "R"));
						int    green   = Int32.Parse(printData.getParm(i, "G"));
						int    blue    = Int32.Parse(printData.getParm(i, "B"));
						int    alpha   = Int32.Parse(printData.getParm(i, "A"));
						Pen pen = new Pen(new SolidBrush(Color.FromArgb(alpha, red, green, blue)), fSize);
						if(iStyle == 1){
							pen.DashStyle = DashStyle.Dot;
						}
						bool r1 = false;
						bool r2 = false;
						bool r3 = false;
						bool r4 = false;
						// FLGC1 to FLGC4 select rounded corners in the order top-left, top-right,
						// bottom-left, bottom-right, matching the flag order of drawRoundRect and
						// fillRoundRect; only the value 1 rounds a corner.
						if(flg1 == 1){
							r1 = true;
						}
						if(flg2 == 1){
							r2 = true;
						}
						if(flg3 == 1){
							r3 = true;
						}
						if(flg4 == 1){
							r4 = true;
						}
						x1 -= physX;
						y1 -= physY;
						x2 -= physX;
						y2 -= physY;
						drawRoundRect(ev, pen, x1, y1, x2, y2, rsize, r1, r2, r3, r4);
					}else if(strCommand == "FILLROUNDRECT"){
						float  x1      = float.Parse(printData.getParm(i, "X1"));
						float  y1      = float.Parse(printData.getParm(i, "Y1"));
						float  x2      = float.Parse(printData.getParm(i, "X2"));
						float  y2      = float.Parse(printData.getParm(i, "Y2"));
						float  rsize   = float.Parse(printData.getParm(i, "RSIZE"));
						int    flg1    = Int32.Parse(printData.getParm(i, "FLGC1"));
						int    flg2    = Int32.Parse(printData.getParm(i, "FLGC2"));
						int    flg3    = Int32.Parse(printData.getParm(i, "FLGC3"));
						int    flg4    = Int32.Parse(printData.getParm(i, "FLGC4"));
						int    red     = Int32.Parse(printData.getParm(i, "R"));
						int    green   = Int32.Parse(printData.getParm(i, "G"));
						int    blue    = Int32.Parse(printData.getParm(i, "B"));
						int    alpha   = Int32.Parse(printData.getParm(i, "A"));
						Brush brush = new SolidBrush(Color.FromArgb(alpha, red, green, blue));
						bool r1 = false;
						bool r2 = false;
						bool r3 = false;
						bool r4 = false;
						if(flg1 == 1){
							r1 = true;
						}
						if(flg2 == 1){
							r2 = true;
						}
						if(flg3 == 1){
							r3 = true;
						}
						if(flg4 == 1){
							r4 = true;
						}
						x1 -= physX;
						y1 -= physY;
						x2 -= physX;
						y2 -= physY;
						fillRoundRect(ev, brush, x1, y1, x2, y2, rsize, r1, r2, r3, r4);
					}
				}
				if(strCommand == "NEWPAGE"){
					lineCnt++;
				}
			}
			// Example: two NEWPAGE statements leave lineCnt at 3 after the loop, so calls 1 and 2
			// request another page and call 3 ends the job.
			if(lineCnt > pageCnt){
				ev.HasMorePages = true;
			} else {
				ev.HasMorePages = false;
			}
		}

		/// <summary>
		/// Draws one string in millimetres inside a box: the text is recorded into a metafile to
		/// measure it, then placed by halign (0 left, 1 centre, 2 right, others left) and valign (0
		/// top, 1 middle, 2 bottom, others top). Text larger than the box is anchored at the box
		/// corner and squeezed to fit.
		/// </summary>
		public static void pd2_drawText(PrintPageEventArgs ev, string str, Font font, Brush brush, float x1, float y1, float width, float height, int halign, int valign)
		{
			// The metafile is created against the page's device context so it measures at the
			// device's resolution; ReleaseHdc must come before ev.Graphics draws again, because a
			// Graphics whose HDC is held rejects drawing calls.
			Metafile mf = new Metafile(ev.Graphics.GetHdc(), EmfType.EmfOnly);
			Graphics gr;
			gr = Graphics.FromImage(mf);
			gr.DrawString(str, font, brush, 0, 0);
			gr.Dispose();
			ev.Graphics.ReleaseHdc();

			// Metafile size in pixels divided by dots per inch gives inches, times 25.4 gives mm;
			// centring 30 mm of text in a 50 mm box puts it at x1 + 10.
			float wd = mf.Width / mf.HorizontalResolution * 25.4f;
			float ht = mf.Height / mf.VerticalResolution * 25.4f;

			float left = 0;
			float top = 0;
			//横方向の配置
			if (wd > width){
				left = x1;
			} else {
				switch(halign){
				case 0:													//文字列左詰め
					left = x1;
					break;
				case 1:													//文字列中寄せ
					left = x1 + (width - wd) / 2;
					break;
				case 2:													//文字列右詰め
					left = x1 + (width - wd);
					break;
				case 3:													//２倍文字列右詰め
					left = x1;
					break;
				default:												//上記以外は左詰め
					left = x1;
					break;
				}
			}
			//行方向の配置
			if (ht > height) {
				top = y1;
			} else {
				switch(valign){
				case 0:													//上詰め
					top = y1;
					break;
				case 1:													//行間中寄せ
					top = y1 + (height - ht) / 2;
					break;
				case 2:													//下詰め
					top = y1 + (height - ht);
					break;
				default:												//上記以外は上詰め
					top = y1;
					break;
				}
			}
			//印刷
			if (wd > width) {
				// Each dimension is clamped to the box separately, so an over-wide string keeps
				// its natural height and an over-tall one keeps its natural width.
				if (ht > height) {
					ev.Graphics.DrawImage(mf, left, top, width, height);
				} else {
					ev.Graphics.DrawImage(mf, left, top, width, ht);
				}
			} else {
				if (ht > height) {
					ev.Graphics.DrawImage(mf, left, top, wd, height);
				} else {
					ev.Graphics.DrawImage(mf, left, top, wd, ht);
				}
			}
			mf.Dispose();
		}

		/// <summary>
		/// Inch-based helper for the estimate layout: text is vertically centred in the box, starts
		/// at x1, and if wider than the box is squeezed to the box width at its natural height.
		/// </summary>
		public static void drawTextLeft(PrintPageEventArgs ev, string strText, Font font, Brush brush, float x1, float y1, float width, float height)
		{
			Metafile mf = new Metafile(ev.Graphics.GetHdc(), EmfType.EmfOnly);
			Graphics gr;
			gr = Graphics.FromImage(mf);
			gr.DrawString(strText, font, brush, 0, 0);
			gr.Dispose();
			ev.Graphics.ReleaseHdc();
			float wd = mf.Width / mf.HorizontalResolution;
			float ht = mf.Height / mf.VerticalResolution;
			// For a 0.2 in string in a 1/6 in row, ofsty is negative, so the text overhangs the
			// row equally above and below.
			float ofsty = (height - ht) / 2;
			if (wd > width) {
				ev.Graphics.DrawImage(mf, x1, (y1 + ofsty), width, ht);
			} else {
				ev.Graphics.DrawImage(mf, x1, (y1 + ofsty));
			}
			mf.Dispose();
		}

		/// <summary>
		/// Same measuring as drawTextLeft but aligns the right edge: 0.5 in of text in a 0.9 in box
		/// starts at x1 + 0.4. Over-wide text falls back to left-anchored and squeezed.
		/// </summary>
		public static void drawTextRight(PrintPageEventArgs ev, string strText, Font font, Brush brush, float x1, float y1, float width, float height)
		{
			Metafile mf = new Metafile(ev.Graphics.GetHdc(), EmfType.EmfOnly);
			Graphics gr;
			gr = Graphics.FromImage(mf);
			gr.DrawString(strText, font, brush, 0, 0);
			gr.Dispose();
			ev.Graphics.ReleaseHdc();
			float wd = mf.Width / mf.HorizontalResolution;
			float ht = mf.Height / mf.VerticalResolution;
			float ofsty = (height - ht) / 2;
			if (wd > width) {
				ev.Graphics.DrawImage(mf, x1, (y1 + ofsty), width, ht);
			} else {
				ev.Graphics.DrawImage(mf, (x1 + (width - wd)), (y1 + ofsty));
			}
			mf.Dispose();
		}

		/// <summary>
		/// Centres horizontally with offset (width - wd) / 2, so 0.6 in of text in a 1.3 in box
		/// starts 0.35 in from x1; over-wide text is left-anchored and squeezed like the other
		/// helpers.
		/// </summary>
		public static void drawTextCenter(PrintPageEventArgs ev, string strText, Font font, Brush brush, float x1, float y1, float width, float height)
		{
			Metafile mf = new Metafile(ev.Graphics.GetHdc(), EmfType.EmfOnly);
			Graphics gr;
			gr = Graphics.FromImage(mf);
			gr.DrawString(strText, font, brush, 0, 0);
			gr.Dispose();
			ev.Graphics.ReleaseHdc();
			float wd = mf.Width / mf.HorizontalResolution;
			float ht = mf.Height / mf.VerticalResolution;
			float ofsty = (height - ht) / 2;
			if (wd > width) {
				ev.Graphics.DrawImage(mf, x1, (y1 + ofsty), width, ht);
			} else {
				float ofstx = (width - wd) / 2;
				ev.Graphics.DrawImage(mf, (x1 + ofstx), (y1 + ofsty));
			}
			mf.Dispose();
		}

		/// <summary>
		/// Formats a date in Japanese era notation; DateTime(0) is the empty marker and yields "".
		/// Each era year is the Gregorian year minus that era's offset, so the first year of each
		/// era prints as 1, and every date before the Heisei start uses the Showa form.
		/// </summary>
		public static String ToWarekiGGYYMMDD(System.DateTime date)
		{
			string strDate;
			System.DateTime dummy = new System.DateTime(0);
			if(date != dummy){
				if(date >= new System.DateTime(2019, 5, 1)){
					strDate = string.Format("令和{0}年{1}月{2}日", date.Year-2018, date.Month, date.Day);
				}else if(date >= new System.DateTime(1989, 1, 8)){
					strDate = string.Format("平成{0}年{1}月{2}日", date.Year-1988, date.Month, date.Day);
				}else{
					strDate = string.Format("昭和{0}年{1}月{2}日", date.Year-1925, date.Month, date.Day);
				}
			}else{
				strDate = "";
			}
			return strDate;
		}

		/// <summary>
		/// Outlines a rectangle with all four corners rounded: each arc is a quarter of a circle of
		/// diameter 2r placed inside its corner, and the straight edges stop r short of each corner
		/// so they meet the arcs.
		/// </summary>
		private static void drawRoundRect(PrintPageEventArgs ev, Pen pen, float x1, float y1, float x2, float y2, float r)
		{
			float d = r * 2;
			ev.Graphics.DrawArc(pen, x1, y1, d, d, 180, 90);
			ev.Graphics.DrawArc(pen, x2 - d, y1, d, d, 270, 90);
			ev.Graphics.DrawArc(pen, x1, y2 - d, d, d, 90, 90);
			ev.Graphics.DrawArc(pen, x2 - d, y2 - d, d, d, 0, 90);
			ev.Graphics.DrawLine(pen, (x1 + r), y1, (x2 - r), y1);
			ev.Graphics.DrawLine(pen, (x1 + r), y2, (x2 - r), y2);
			ev.Graphics.DrawLine(pen, x1, (y1 + r), x1, (y2 - r));
			ev.Graphics.DrawLine(pen, x2, (y1 + r), x2, (y2 - r));
		}

		/// <summary>
		/// Per-corner variant with flags top-left, top-right, bottom-left, bottom-right; an edge is
		/// shortened by r only at ends whose corner is rounded, otherwise it runs to the corner
		/// point.
		/// </summary>
		private static void drawRoundRect(PrintPageEventArgs ev, Pen pen, float x1, float y1, float x2, float y2, float r, bool flgr1, bool flgr2, bool flgr3, bool flgr4)
		{
			float d = r * 2;
			if(flgr1 == true){
				ev.Graphics.DrawArc(pen, x1, y1, d, d, 180, 90);
			}
			if(flgr2 == true){
				ev.Graphics.DrawArc(pen, x2 - d, y1, d, d, 270, 90);
			}
			if(flgr3 == true){
				ev.Graphics.DrawArc(pen, x1, y2 - d, d, d, 90, 90);
			}
			if(flgr4 == true){
				ev.Graphics.DrawArc(pen, x2 - d, y2 - d, d, d, 0, 90);
			}
			if(flgr1 == true){
				if(flgr2 == true){
					ev.Graphics.DrawLine(pen, (x1 + r), y1, (x2 - r), y1);
				} else {
					ev.Graphics.DrawLine(pen, (x1 + r), y1, x2, y1);
				}
			} else {
			if(flgr2 == true){
					ev.Graphics.DrawLine(pen, x1, y1, (x2 - r), y1);
				} else {
					ev.Graphics.DrawLine(pen, x1, y1, x2, y1);
				}
			}
			if(flgr3 == true){
				if(flgr4 == true){
					ev.Graphics.DrawLine(pen, (x1 + r), y2, (x2 - r), y2);
				} else {
					ev.Graphics.DrawLine(pen, (x1 + r), y2, x2, y2);
				}
			} else {
			if(flgr4 == true){
					ev.Graphics.DrawLine(pen, x1, y2, (x2 - r), y2);
				} else {
					ev.Graphics.DrawLine(pen, x1, y2, x2, y2);
				}
			}
			if(flgr1 == true){
				if(flgr3 == true){
					ev.Graphics.DrawLine(pen, x1, (y1 + r), x1, (y2 - r));
				} else {
					ev.Graphics.DrawLine(pen, x1, (y1 + r), x1, y2);
				}
			} else {
			if(flgr3 == true){
					ev.Graphics.DrawLine(pen, x1, y1, x1, (y2 - r));
				} else {
					ev.Graphics.DrawLine(pen, x1, y1, x1, y2);
				}
			}
			if(flgr2 == true){
				if(flgr4 == true){
					ev.Graphics.DrawLine(pen, x2, (y1 + r), x2, (y2 - r));
				} else {
					ev.Graphics.DrawLine(pen, x2, (y1 + r), x2, y2);
				}
			} else {
			if(flgr4 == true){
					ev.Graphics.DrawLine(pen, x2, y1, x2, (y2 - r));
				} else {
					ev.Graphics.DrawLine(pen, x2, y1, x2, y2);
				}
			}
		}

		/// <summary>
		/// Fills a rectangle with optionally rounded corners by tracing a path clockwise from the
		/// top-left; a square corner is built from two short lines meeting at the corner point, and
		/// the path is filled as a Region. Flag order matches drawRoundRect.
		/// </summary>
		private static void fillRoundRect(PrintPageEventArgs ev, Brush brush, float x1, float y1, float x2, float y2, float r, bool flgr1, bool flgr2, bool flgr3, bool flgr4)
		{
			GraphicsPath gp = new GraphicsPath();
			float d = r * 2;
			if(flgr1 == true){
				gp.AddArc(x1, y1, d, d, 180, 90);
			}else{
				gp.AddLine(x1, y1+r, x1, y1);
				gp.AddLine(x1, y1, x1+r, y1);
			}
			gp.AddLine(x1 + r, y1,(x2 - r), y1);
			if(flgr2 == true){
				gp.AddArc(x2 - d, y1, d, d, 270, 90);
			}else{
				gp.AddLine(x2-r, y1, x2, y1);
				gp.AddLine(x2, y1, x2, y1+r);
			}
			gp.AddLine(x2, y1 + r, x2, y2 - r);
			if(flgr4 == true){
				gp.AddArc(x2 - d, y2 - d, d, d, 0, 90);
			}else{
				gp.AddLine(x2, y2-r, x2, y2);
				gp.AddLine(x2, y2, x2-r, y2);
			}
			gp.AddLine(x2-r, y2, x1-r, y2);
			if(flgr3 == true){
				gp.AddArc(x1, y2 - d, d, d, 90, 90);
			}else{
				gp.AddLine(x1 - r, y2, x1, y2);
				gp.AddLine(x1, y2, x1, y2-r);
			}
			gp.AddLine(x1, y2 - r, x1, y1 + r);
			// The region and path hold GDI+ resources and are disposed right after filling.
			Region rgn = new Region(gp);
			ev.Graphics.FillRegion(brush, rgn);
			rgn.Dispose();
			gp.Dispose();
		}

	}
}

/*
 * Provides helpers shared by the test classes. They reset the data folder, set up Program's static
 * settings, pick the same network adapter as Program, open and retry TCP connections, send and
 * read CRLF lines, reach private members through reflection, and count the pages of the PDF a
 * print job produces.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using Xunit;

// Program の静的な状態とデータフォルダを共有するので順に実行する
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace garvadex.Tests
{
	static class TestEnv
	{
		/// <summary>
		/// InitProgram points Program.strAppDataPath here, so the tests and Program read and write
		/// the same files.
		/// </summary>
		public static readonly string DataPath =
			Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\Sample Soft\\Garvadex\\";

		//空のデータフォルダを作る
		public static void FreshDataFolder()
		{
			if (Directory.Exists(DataPath)) {
				Directory.Delete(DataPath, true);
			}
			Directory.CreateDirectory(DataPath);
		}

		//Program と同じ選び方で最初の IPv4 アダプタを探す
		public static NetworkInterface Adapter()
		{
			// First throws if no adapter is up, non-loopback and has an IPv4 address.
			return NetworkInterface.GetAllNetworkInterfaces().First(ni =>
				ni.NetworkInterfaceType != NetworkInterfaceType.Loopback
				&& ni.OperationalStatus == OperationalStatus.Up
				&& ni.GetIPProperties().UnicastAddresses.Any(u => u.Address.AddressFamily == AddressFamily.InterNetwork));
		}

		public static IPAddress Address()
		{
			// The address string comes from Program's own lookup, so tests connect where the
			// listener binds.
			return IPAddress.Parse(Program.GetIPAddressByNICName(Adapter().Name));
		}

		//Main と同じように Program の設定を行う（リスナーは起動しない）
		public static void InitProgram()
		{
			FreshDataFolder();
			Program.strAppDataPath = DataPath;
			Program.strNICName = Adapter().Name;
			Program.portNo = 11000;
			Program.printerName = "PDF";
			Program.flgEnableDevmode = false;
			Program.strRuningStatus = "1";
		}

		//リスナーに接続できるまで待つ
		public static TcpClient Connect(int port)
		{
			// Tries up to 61 times, 500 ms apart (about 30 seconds), and rethrows the last
			// SocketException after that.
			for (int i = 0; ; i++) {
				try {
					TcpClient client = new TcpClient();
					client.Connect(Address(), port);
					// A 30-second receive timeout makes a missing reply fail the read instead of
					// hanging the test.
					client.ReceiveTimeout = 30000;
					return client;
				} catch (SocketException) {
					if (i >= 60) {
						throw;
					}
					Thread.Sleep(500);
				}
			}
		}

		public static void Send(TcpClient client, params string[] lines)
		{
			// All lines go out in one write, each ending in CRLF.
			byte[] data = Encoding.UTF8.GetBytes(string.Join("", lines.Select(l => l + "\r\n")));
			client.GetStream().Write(data, 0, data.Length);
		}

		//１行送って応答を１行受け取る
		public static string Ask(TcpClient client, string line)
		{
			Send(client, line);
			var buf = new MemoryStream();
			int b;
			// Reads one byte at a time up to LF. A -1 means the server closed the connection
			// before replying.
			while ((b = client.GetStream().ReadByte()) != '\n') {
				Assert.NotEqual(-1, b);
				buf.WriteByte((byte)b);
			}
			return Encoding.UTF8.GetString(buf.ToArray()).TrimEnd('\r');
		}

		public static object Field(object obj, string name)
		{
			// Passing a Type reads a static field. Any other object reads that instance's field,
			// and null is passed as the target for statics.
			Type type = obj as Type ?? obj.GetType();
			FieldInfo fi = type.GetField(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance);
			return fi.GetValue(obj is Type ? null : obj);
		}

		public static void Call(object obj, string name)
		{
			// The private handler is invoked with the object itself as sender and EventArgs.Empty,
			// matching the usual event handler signature.
			obj.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(obj, new object[] { obj, EventArgs.Empty });
		}

		//印刷を行い、cups-pdf が新しく出力した PDF のページ数を返す
		public static int PrintedPages(Action print)
		{
			string dir = Path.Combine(Environment.GetEnvironmentVariable("HOME"), "PDF");
			Directory.CreateDirectory(dir);
			// The file list is taken before printing, so only files the job adds are counted.
			string[] before = Directory.GetFiles(dir);
			print();
			// Checks every 500 ms for up to 60 seconds. A new file that pdfinfo cannot yet read
			// gives null, and the loop keeps waiting.
			for (int i = 0; i < 120; i++) {
				string[] added = Directory.GetFiles(dir).Except(before).ToArray();
				if (added.Length > 1) {
					Assert.Fail("PDF が複数出力された: " + string.Join(", ", added));
				}
				if (added.Length == 1) {
					string info = PdfInfo(added[0]);
					if (info != null) {
						// Takes the text after the "Pages:" label. For example, "Pages:
						// 2" gives 2.
						return int.Parse(info.Split('\n').First(l => l.StartsWith("Pages:")).Substring(6).Trim());
					}
				}
				Thread.Sleep(500);
			}
			throw new TimeoutException("PDF が出力されない");
		}

		static string PdfInfo(string file)
		{
			ProcessStartInfo psi = new ProcessStartInfo("pdfinfo", "\"" + file + "\"");
			psi.UseShellExecute = false;
			psi.RedirectStandardOutput = true;
			psi.RedirectStandardError = true;
			using (Process p = Process.Start(psi)) {
				string output = p.StandardOutput.ReadToEnd();
				p.WaitForExit();
				// A nonzero exit code means the file could not be read yet, so null is returned.
				return p.ExitCode == 0 ? output : null;
			}
		}
	}
}

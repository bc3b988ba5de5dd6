/*
 * Accepts estimate-system connections on a TCP port and exchanges UTF-8 text lines with one client
 * at a time. StartListen opens the port, and GetLine is then polled repeatedly. Each GetLine call
 * accepts a waiting client if none is held, appends whatever bytes have arrived to a shared
 * buffer, and hands back one complete line. PutLine answers the current client. EndListen drops
 * both the client and the port, and after that StartListen can be called again.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace PrintMitListener
{
	/// <summary>
	/// 見積システムからの接続を１本ずつ受け付け、行単位で送受信するクラスです。
	/// どのメソッドもブロックしません。
	/// </summary>
	public class SvrListener
	{
		private TcpListener listener = null;
		private TcpClient client = null;
		/// <summary>
		/// Holds the bytes received from the current client that have not yet formed a full line.
		/// It may keep a partial line and any bytes that follow the first newline.
		/// </summary>
		private MemoryStream recvBuf = new MemoryStream();

		//接続待ち受けを開始　0:成功 0以外:失敗
		public int StartListen(IPAddress ipAddress, int portNo)
		{
			try {
				// Fails with a nonzero return if the address or port cannot be bound, for example
				// when another listener already holds the port.
				listener = new TcpListener(ipAddress, portNo);
				listener.Start();
			} catch(System.Exception ere) {
				Console.WriteLine(ere.ToString());
				// Leaving the listener null makes later GetLine calls return 1 instead of trying
				// to accept.
				listener = null;
				return 1;
			}
			return 0;
		}

		//１行受信　0:受信成功 0以外:受信行なし
		public int GetLine(ref string str)
		{
			try {
				if (client == null) {
					// AcceptTcpClient is reached only when a connection is already pending, so no
					// call waits for a client.
					if (listener == null || !listener.Pending()) {
						return 1;
					}
					client = listener.AcceptTcpClient();
					// The buffer is cleared so that bytes left over from a previous client are
					// never joined to the new client's first line.
					recvBuf.SetLength(0);
				}
				if (client.Available > 0) {
					// Reads only the bytes already available, so the Read does not wait for more.
					byte[] data = new byte[client.Available];
					int n = client.GetStream().Read(data, 0, data.Length);
					recvBuf.Write(data, 0, n);
				}
				byte[] buf = recvBuf.ToArray();
				int i = Array.IndexOf(buf, (byte)'\n');
				if (i < 0) {
					// A socket that polls readable but has no data means the peer has closed. This
					// check runs only when no full line is buffered, so lines already received are
					// handed out before the client is dropped.
					if (client.Client.Poll(0, SelectMode.SelectRead) && client.Available == 0) {
						//相手が切断したので次の接続を待つ
						CloseClient();
					}
					return 1;
				}
				// A trailing CR is stripped. For example, with the buffer holding "abc\r\n" and
				// more bytes, i is 4 and buf[3] is '\r', so len is 3 and the result is "abc".
				int len = (i > 0 && buf[i-1] == '\r') ? i-1 : i;
				str = Encoding.UTF8.GetString(buf, 0, len);
				recvBuf.SetLength(0);
				// Bytes after the newline stay in the buffer for the next call, so several lines
				// that arrive together come out one per call.
				recvBuf.Write(buf, i+1, buf.Length-i-1);
				return 0;
			} catch(System.Exception ere) {
				Console.WriteLine(ere.ToString());
				// On any error the client is dropped but the listener is kept, so the next call
				// can accept a new connection.
				CloseClient();
				return 1;
			}
		}

		//１行送信(CR+LF付加)　0:成功 0以外:失敗
		public int PutLine(string str)
		{
			try {
				byte[] data = Encoding.UTF8.GetBytes(str + "\r\n");
				// With no client connected, client is null and the write throws. The catch turns
				// that into a return of 1.
				client.GetStream().Write(data, 0, data.Length);
			} catch(System.Exception ere) {
				Console.WriteLine(ere.ToString());
				return 1;
			}
			return 0;
		}

		//接続待ち受けを終了
		public void EndListen()
		{
			// The client is closed before the listener is stopped. Setting the listener to null
			// lets StartListen bind the same port again.
			CloseClient();
			if (listener != null) {
				listener.Stop();
				listener = null;
			}
		}

		private void CloseClient()
		{
			if (client != null) {
				client.Close();
				client = null;
			}
		}
	}
}

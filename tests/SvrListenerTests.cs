/*
 * Exercises SvrListener directly on port 11002. It feeds partial and multi-line data to check line
 * splitting, CR stripping and UTF-8 decoding. It then checks that a second client is served after
 * the first disconnects, and that the port can be rebound after EndListen.
 */
using System;
using System.Diagnostics;
using System.Net.Sockets;
using PrintMitListener;
using Xunit;

namespace garvadex.Tests
{
	public class SvrListenerTests
	{
		//行が届くまで GetLine を繰り返す（届かなければ null）
		static string NextLine(SvrListener listener)
		{
			string str = null;
			Stopwatch sw = Stopwatch.StartNew();
			// Polls every 50 ms and gives up after about one second. This lets the test assert
			// both that a line arrived and that none did.
			while (listener.GetLine(ref str) != 0) {
				if (sw.ElapsedMilliseconds > 1000) {
					return null;
				}
				System.Threading.Thread.Sleep(50);
			}
			return str;
		}

		[Fact]
		public void LinesArePassedOnOneClientAtATime()
		{
			SvrListener listener = new SvrListener();
			Assert.Equal(0, listener.StartListen(TestEnv.Address(), 11002));
			try {
				// A second listener on the same port must fail with a nonzero result.
				Assert.NotEqual(0, new SvrListener().StartListen(TestEnv.Address(), 11002));
				using (TcpClient client = TestEnv.Connect(11002)) {
					client.GetStream().Write(new byte[] { (byte)'a', (byte)'b' }, 0, 2);
					// "ab" has no newline, so no line is returned yet.
					Assert.Null(NextLine(listener));
					byte[] rest = System.Text.Encoding.UTF8.GetBytes("c\r\n見積\nd");
					client.GetStream().Write(rest, 0, rest.Length);
					Assert.Equal("abc", NextLine(listener));
					Assert.Equal("見積", NextLine(listener));
					// The trailing "d" has no newline, so it stays buffered.
					Assert.Null(NextLine(listener));
					Assert.Equal(0, listener.PutLine("ok"));
					// Ask sends "e\r\n" and reads back the queued "ok". The "e" completes the
					// buffered "d" into "de".
					Assert.Equal("ok", TestEnv.Ask(client, "e"));
					Assert.Equal("de", NextLine(listener));
				}
				// After the first client closes, GetLine detects the disconnect and accepts this
				// second client.
				using (TcpClient client = TestEnv.Connect(11002)) {
					TestEnv.Send(client, "f");
					Assert.Equal("f", NextLine(listener));
				}
			} finally {
				listener.EndListen();
			}
			// EndListen released the port, so a fresh StartListen on it succeeds.
			Assert.Equal(0, listener.StartListen(TestEnv.Address(), 11002));
			listener.EndListen();
		}
	}
}

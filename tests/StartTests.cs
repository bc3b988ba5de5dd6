/*
 * Starts the built program as a separate process under mono with a fresh data folder. Over TCP it
 * checks that the program answers the ComputerName, Version and JisyaInfo queries on the default
 * port, and that it saved the chosen network adapter's name.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Xunit;

namespace garvadex.Tests
{
	public class StartTests
	{
		//README の起動コマンドと同じく garvadex.exe を別プロセスで起動し、問い合わせに答えることを確かめる
		[Fact]
		public void StartedProgramAnswersQueries()
		{
			TestEnv.FreshDataFolder();
			File.WriteAllText(TestEnv.DataPath + "jisya01.txt", "宮崎モータース");
			//以前の IP アドレス（アダプタのアドレスより長い）が残っていてもアダプタを選んで保存する
			File.WriteAllText(TestEnv.DataPath + "ipaddress.txt", "192.168.100.200");

			// Launches the test's own Program assembly, so the process runs the same build as the
			// in-process tests.
			ProcessStartInfo psi = new ProcessStartInfo("mono", "\"" + typeof(Program).Assembly.Location + "\"");
			psi.UseShellExecute = false;
			using (Process process = Process.Start(psi)) {
				try {
					// With no portno.txt in the fresh folder, the program listens on 11000.
					// Connect retries until it does.
					using (TcpClient client = TestEnv.Connect(11000)) {
						Assert.Equal(Dns.GetHostName(), TestEnv.Ask(client, "ComputerName?"));
						Assert.Equal("1.0.0", TestEnv.Ask(client, "Version?"));
						Assert.Equal("宮崎モータース", TestEnv.Ask(client, "JisyaInfo01?"));
						// No jisya02.txt was written, so the second company line comes back empty.
						Assert.Equal("", TestEnv.Ask(client, "JisyaInfo02?"));
					}
					Assert.Equal(TestEnv.Adapter().Name, File.ReadAllText(TestEnv.DataPath + "niname.txt"));
				} finally {
					// The process is killed in finally so that it cannot keep holding the port
					// after a failure.
					process.Kill();
					process.WaitForExit();
				}
			}
		}
	}
}

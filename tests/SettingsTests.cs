/*
 * Drives the settings windows much as a user would: it sets control values, invokes private event
 * handlers through reflection, and then checks both the saved files in the data folder and
 * Program's static settings. Some tests also connect to the listener, to show that a changed
 * setting reaches the running listener.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using Xunit;

namespace garvadex.Tests
{
	public class SettingsTests : IDisposable
	{
		public SettingsTests()
		{
			// Each test gets an empty data folder and default Program settings. Dispose stops any
			// listener the test started.
			TestEnv.InitProgram();
		}

		public void Dispose()
		{
			Program.StopPrintListenerThread();
		}

		//トレイの 設定(&S) と同じく Form1 を作って表示する
		static Form1 OpenForm1()
		{
			Form1 form = new Form1();
			form.Show();
			return form;
		}

		static string ReadData(string file)
		{
			return File.ReadAllText(TestEnv.DataPath + file);
		}

		[Fact]
		public void JisyaInfoIsSavedWhereProgramReads()
		{
			// The files are written before Form2 is constructed, because the assertions show that
			// the form fills its text boxes at construction.
			File.WriteAllText(TestEnv.DataPath + "mittitle.txt", "御見積書");
			File.WriteAllText(TestEnv.DataPath + "jisya01.txt", "宮崎モータース");
			using (Form2 form2 = new Form2()) {
				TextBox txtMitTitle = (TextBox)TestEnv.Field(form2, "txtMitTitle");
				Assert.Equal("御見積書", txtMitTitle.Text);
				Assert.Equal("宮崎モータース", ((TextBox)TestEnv.Field(form2, "txtKaisya1")).Text);
				txtMitTitle.Text = "車検御見積書";
				((TextBox)TestEnv.Field(form2, "txtKaisya3")).Text = "〒880-0001";
				TestEnv.Call(form2, "btnSave_Click");
			}
			Assert.Equal("車検御見積書", ReadData("mittitle.txt"));
			// The listener answers JisyaInfo03? with the third company line that was just saved.
			// This shows that Form2 writes the file the listener reads.
			Program.StartPrintListenerThread();
			using (TcpClient client = TestEnv.Connect(Program.portNo)) {
				Assert.Equal("〒880-0001", TestEnv.Ask(client, "JisyaInfo03?"));
			}
		}

		[Fact]
		public void TrayMenuOpensSettingsWindow()
		{
			// The tray handler is static and is called with a null sender, as a menu click would
			// call it.
			Program.menuItem2_Click(null, EventArgs.Empty);
			Form1 form = Application.OpenForms.OfType<Form1>().Single();
			try {
				Assert.True(form.Visible);
				Assert.Equal("Ver. 1.0.0", ((Label)TestEnv.Field(form, "lblVer")).Text);
			} finally {
				form.Close();
			}
		}

		[Fact]
		public void PortBoxRestartsListenerOnNewPort()
		{
			Program.StartPrintListenerThread();
			Form1 form = OpenForm1();
			try {
				TextBox txtPortNo = (TextBox)TestEnv.Field(form, "txtPortNo");
				// This text is not a number, so the port stays 11000 and no portno.txt is written.
				txtPortNo.Text = "11OO1";
				TestEnv.Call(form, "txtPortNo_Leave");
				Assert.Equal(11000, Program.portNo);
				Assert.False(File.Exists(TestEnv.DataPath + "portno.txt"));

				txtPortNo.Text = "11001";
				TestEnv.Call(form, "txtPortNo_Leave");
				Assert.Equal(11001, Program.portNo);
				Assert.Equal("11001", ReadData("portno.txt"));
				// A successful query on the new port shows that the listener was restarted there.
				using (TcpClient client = TestEnv.Connect(11001)) {
					Assert.Equal(Dns.GetHostName(), TestEnv.Ask(client, "ComputerName?"));
				}
			} finally {
				form.Close();
			}
		}

		[Fact]
		public void StartStopButtonStopsAndStartsListener()
		{
			Program.StartPrintListenerThread();
			Form1 form = OpenForm1();
			try {
				Label lblInfo = (Label)TestEnv.Field(form, "lblInfo");
				// The first click stops the listener and records "0" in run.txt. The refused
				// connection then raises SocketException.
				TestEnv.Call(form, "btnStartStop_Click");
				Assert.Equal("0", ReadData("run.txt"));
				Assert.Equal("停止中", lblInfo.Text);
				Assert.Throws<SocketException>(() => new TcpClient().Connect(TestEnv.Address(), Program.portNo));

				TestEnv.Call(form, "btnStartStop_Click");
				Assert.Equal("1", ReadData("run.txt"));
				Assert.Equal("実行中", lblInfo.Text);
				using (TcpClient client = TestEnv.Connect(Program.portNo)) {
					Assert.Equal(Dns.GetHostName(), TestEnv.Ask(client, "ComputerName?"));
				}
			} finally {
				form.Close();
			}
		}

		[Fact]
		public void PrinterListSavesPrinterAndDropsDevmode()
		{
			// The devmode flag and a devmode.dat file are set up so the test can show that
			// choosing a printer discards the stored devmode.
			Program.printerName = null;
			Program.flgEnableDevmode = true;
			File.WriteAllBytes(TestEnv.DataPath + "devmode.dat", new byte[] { 1 });
			Form1 form = OpenForm1();
			try {
				ComboBox cbxPrinter = (ComboBox)TestEnv.Field(form, "cbxPrinter");
				// Changing SelectedIndex raises the form's selection handler, which saves the
				// printer name.
				cbxPrinter.SelectedIndex = cbxPrinter.Items.IndexOf("PDF");
				Assert.Equal("PDF", Program.printerName);
				Assert.Equal("PDF", ReadData("printer.txt"));
				Assert.False(File.Exists(TestEnv.DataPath + "devmode.dat"));
				Assert.False(Program.flgEnableDevmode);
			} finally {
				form.Close();
			}
		}

		[Fact]
		public void NetworkListSavesAdapterAndShowsAddress()
		{
			string name = TestEnv.Adapter().Name;
			// With no adapter name stored, the address label starts empty. Choosing the adapter
			// saves its name and shows its IPv4 address.
			Program.strNICName = "";
			Form1 form = OpenForm1();
			try {
				ComboBox cbxIpAddress = (ComboBox)TestEnv.Field(form, "cbxIpAddress");
				Label lblIPAddress = (Label)TestEnv.Field(form, "lblIPAddress");
				Assert.Equal("", lblIPAddress.Text);
				cbxIpAddress.SelectedIndex = cbxIpAddress.Items.IndexOf(name);
				Assert.Equal(name, ReadData("niname.txt"));
				Assert.Equal(TestEnv.Address().ToString(), lblIPAddress.Text);
			} finally {
				form.Close();
			}
		}
	}
}

/*
 * Runs whole print jobs end to end. Job lines are sent to Program's listener thread over TCP, and
 * the test counts the pages that appear as a new PDF file or in the preview. The tests also check
 * how estimate tags fill the shared MitDocument, and how dates are converted to Japanese eras.
 */
using System;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Windows.Forms;
using Xunit;

namespace garvadex.Tests
{
	public class PrintJobTests : IDisposable
	{
		/// <summary>
		/// Each test starts with an empty data folder and known Program settings. Dispose stops the
		/// listener so that the next test can bind port 11000 again.
		/// </summary>
		public PrintJobTests()
		{
			TestEnv.InitProgram();
		}

		public void Dispose()
		{
			Program.StopPrintListenerThread();
		}

		//リスナースレッドに送り、印刷が終わるまで待つ（応答は印刷の後に返る）
		static void SendJob(params string[] lines)
		{
			Program.StartPrintListenerThread();
			// Disposing the client closes the connection once the job is done, so the listener can
			// accept the next job's connection.
			using (TcpClient client = TestEnv.Connect(Program.portNo)) {
				TestEnv.Send(client, lines);
				TestEnv.Ask(client, "ComputerName?");
			}
		}

		[Fact]
		public void EstimateIsReceivedAndPrinted()
		{
			// Reads the private static document through reflection, so the assertions see the same
			// object the listener fills. soukouKyori is read first to show that the unparsable
			// "12a" leaves it unchanged.
			MitDocument mitDoc = (MitDocument)TestEnv.Field(typeof(Program), "mitDoc");
			int soukouKyori = mitDoc.soukouKyori;
			int pages = TestEnv.PrintedPages(() => SendJob(
				"#sendMitData",
				"mitDate:2026/12/01",
				"oksName:山田 太郎",
				"kihonKin:24785",
				"wrbName(1):初回車検割引",
				"wrbKin(1):-4000",
				"sibName(2):オイル交換",
				"bhnSry(2):1.5",
				"sknDate:2027/01/31",
				"sknDate:(null)",
				"unknownTag:1",
				"soukouKyori:12a",
				"syamei:ワゴンＲ",
				"#printMitData"));

			// Indexed tags are one-based on the wire: wrbName(1) lands at index 0. The later
			// "(null)" value resets sknDate to DateTime(0), and unknownTag changes nothing.
			Assert.Equal(1, pages);
			Assert.Equal(new DateTime(2026, 12, 1), mitDoc.mitDate);
			Assert.Equal("山田 太郎", mitDoc.oksName);
			Assert.Equal(24785, mitDoc.kihonKin);
			Assert.Equal("初回車検割引", mitDoc.getWrbName(0));
			Assert.Equal(-4000, mitDoc.getWrbKin(0));
			Assert.Equal("オイル交換", mitDoc.getSibName(1));
			Assert.Equal(1.5, mitDoc.getSibBhnSry(1));
			Assert.Equal(new DateTime(0), mitDoc.sknDate);
			Assert.Equal(soukouKyori, mitDoc.soukouKyori);
			Assert.Equal("ワゴンＲ", mitDoc.syamei);
		}

		//見積日・車検日・次回交換日の和暦（元号の境目）
		[Fact]
		public void DatesArePrintedInTheirEra()
		{
			Assert.Equal("令和1年5月1日", Program.ToWarekiGGYYMMDD(new DateTime(2019, 5, 1)));
			Assert.Equal("平成31年4月30日", Program.ToWarekiGGYYMMDD(new DateTime(2019, 4, 30)));
			Assert.Equal("平成1年1月8日", Program.ToWarekiGGYYMMDD(new DateTime(1989, 1, 8)));
			Assert.Equal("昭和64年1月7日", Program.ToWarekiGGYYMMDD(new DateTime(1989, 1, 7)));
			// An unset date, DateTime(0), converts to an empty string rather than to an era date.
			Assert.Equal("", Program.ToWarekiGGYYMMDD(new DateTime(0)));
		}

		[Fact]
		public void PrintImageIsPrintedPageByPage()
		{
			// Lines between the "$" markers are drawing statements. The one NEWPAGE splits them
			// into two pages, so the job prints 2 pages.
			Assert.Equal(2, TestEnv.PrintedPages(() => SendJob(
				"$sendMitData",
				"DRAWTEXT STR=\"見積\", FONTNAMEWIN=\"ＭＳ 明朝\", FONTSIZEWIN=12, XPOS=10, YPOS=10, WIDTH=50, HEIGHT=10, HALIGN=1, VALIGN=1, R=0, G=0, B=0, A=255",
				"DRAWLINE SIZE=0.5, STYLE=1, X1=10, Y1=30, X2=100, Y2=30, R=0, G=0, B=0, A=255",
				"DRAWRECT SIZE=0.5, STYLE=0, X1=10, Y1=40, X2=100, Y2=60, R=0, G=0, B=0, A=255",
				"NEWPAGE",
				"FILLRECT X1=10, Y1=10, X2=100, Y2=30, R=255, G=0, B=0, A=255",
				"DRAWROUNDRECT SIZE=0.5, STYLE=0, X1=10, Y1=40, X2=100, Y2=60, RSIZE=3, FLGC1=1, FLGC2=0, FLGC3=1, FLGC4=0, R=0, G=0, B=0, A=255",
				"FILLROUNDRECT X1=10, Y1=70, X2=100, Y2=90, RSIZE=3, FLGC1=1, FLGC2=1, FLGC3=0, FLGC4=0, R=0, G=0, B=255, A=255",
				"$printMitData")));

			//前のジョブの命令は消えている
			Assert.Equal(1, TestEnv.PrintedPages(() => SendJob(
				"$sendMitData",
				"DRAWRECT SIZE=0.5, STYLE=0, X1=10, Y1=40, X2=100, Y2=60, R=0, G=0, B=0, A=255",
				"$printMitData")));
		}

		[Fact]
		public void TestPrintPreviewsSample()
		{
			// Passing false opens the preview form instead of printing. The test then finds that
			// single open FrmPreview.
			Program.TestPrint(false);
			FrmPreview fpv = Application.OpenForms.OfType<FrmPreview>().Single();
			try {
				PrintDocument pd = fpv.Controls.OfType<PrintPreviewControl>().Single().Document;
				// PreviewPrintController renders the pages into memory, so the page count is known
				// without a printer.
				PreviewPrintController controller = new PreviewPrintController();
				pd.PrintController = controller;
				pd.Print();
				Assert.Single(controller.GetPreviewPageInfo());
			} finally {
				// The form is closed even if an assertion fails, so later Single() lookups find
				// only one form.
				fpv.Close();
			}
		}

		[Fact]
		public void TestPrintPrintsOnePage()
		{
			// Passing true sends the same sample to the printer, and it must come out as a
			// one-page PDF.
			Assert.Equal(1, TestEnv.PrintedPages(() => Program.TestPrint(true)));
		}
	}
}

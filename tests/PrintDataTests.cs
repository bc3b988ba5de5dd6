/*
 * Checks how PrintData splits a statement into a command and NAME=value parameters. Also checks
 * that absent parameters, broken pairs and out-of-range indices give empty strings.
 */
using Xunit;

namespace garvadex.Tests
{
	public class PrintDataTests
	{
		[Fact]
		public void ParmValuesAreTokenized()
		{
			PrintData pd = new PrintData();
			// A doubled quote inside a quoted value becomes one quote, and the comma inside quotes
			// stays part of the value. Signs and decimals are kept as text.
			pd.addPrintStatement("DRAWTEXT STR=\"a\"\"b c\", XPOS=-12.5, YPOS=+3");
			Assert.Equal("DRAWTEXT", pd.getCommand(0));
			Assert.Equal("a\"b c", pd.getParm(0, "STR"));
			Assert.Equal("-12.5", pd.getParm(0, "XPOS"));
			Assert.Equal("+3", pd.getParm(0, "YPOS"));
			Assert.Equal("", pd.getParm(0, "WIDTH"));
		}

		[Fact]
		public void MalformedPairOrIndexGivesEmpty()
		{
			PrintData pd = new PrintData();
			// With no comma after X1=1, only X1 is kept. Y1 and everything after it read as empty.
			pd.addPrintStatement("DRAWLINE X1=1 Y1=2, X2=3");
			Assert.Equal("1", pd.getParm(0, "X1"));
			Assert.Equal("", pd.getParm(0, "Y1"));
			Assert.Equal("", pd.getParm(0, "X2"));
			Assert.Equal("", pd.getParm(1, "X1"));
			Assert.Equal("", pd.getCommand(-1));
		}
	}
}

/*
 * Checks that PrinterSettings survive the ToXML/ToPrinterSettings round trip with name and copy
 * count, and that text which is not such XML yields null.
 */
using System.Drawing.Printing;
using i_KurierUPS;
using Xunit;

namespace i_KurierUPS.Tests
{
	public class ExtendTests
	{
		[Fact]
		public void DrukarkaZapisanaWXmlWracaZNazwaIKopiami()
		{
			string xml = new PrinterSettings { PrinterName = "Etykiety", Copies = 2 }.ToXML();

			PrinterSettings ps = xml.ToPrinterSettings();

			Assert.Equal("Etykiety", ps.PrinterName);
			Assert.Equal(2, ps.Copies);
			Assert.Null("to nie jest drukarka".ToPrinterSettings());
		}
	}
}

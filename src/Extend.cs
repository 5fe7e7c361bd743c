/*
 * Extension helpers that store printer settings as XML and read them back, plus a default for
 * empty strings and ListDef, the id and name pair that user lists are built from. ToXML and
 * ToPrinterSettings are a pair: they share a two-element string array layout.
 */
using System;
using System.Drawing.Printing;
using System.Xml.Serialization;
using System.IO;
using System.Windows.Forms;
using Telerik.WinControls.UI;

namespace i_KurierUPS
{
	internal static class Extend
	{

		public static String ToXML(this PrinterSettings x)
		{
			// The order of this array is the format: index 0 is the printer name and index 1 is
			// the copy count, and ToPrinterSettings reads them back by those positions.
			string[] pp = { x.PrinterName, x.Copies.ToString() };
			XmlSerializer serializer = new XmlSerializer(typeof(string[]));
			var stringWriter = new StringWriter();
			serializer.Serialize(stringWriter, pp);
			return stringWriter.ToString();
		}
		//----------------------------------------------------------------------------------------------	
		//Define an extension method to deserialize a string to an object
		public static PrinterSettings ToPrinterSettings(this String x)
		{
			// Any failure returns null instead of throwing. This covers malformed XML, an array
			// with fewer than two items, or a copy count that is not a number or does not fit in a
			// short.
			try
			{
				XmlSerializer serializer = new XmlSerializer(typeof(string[]));
				var stringReader = new StringReader(x);
				string[] pp = (string[])serializer.Deserialize(stringReader);
				var y = new PrinterSettings() { PrinterName = pp[0] };
				if (y != null) y.Copies = Convert.ToInt16(pp[1]);

				return y;
			}
			catch { return null; }
		}
		//----------------------------------------------------------------------------------------------        
		public static string isNullOrEnpty(this string x, string def)
		{
			if (!string.IsNullOrEmpty(x)) return x;
			else return def;
		}
	}
	//----------------------------------------------------------------------------------------------        
	public class ListDef
	{
		public string sId { get; set; }
		public string sNazwa { get; set; }
		public ListDef(string _sId, string _sNazwa)
		{
			this.sId = _sId;
			this.sNazwa = _sNazwa;
		}
	}
}

// Stand-in for the UPS Ship web service (ShipBinding v1.1, SOAP 1.1, document/literal).
// Usage: mono UpsShip.exe <port> [--log]. Listens on http://127.0.0.1:<port>/ (any path) and answers
// ProcessShipment: one 1Z tracking number and one 4x6 GIF label per Package, or a SOAP Client fault
// for missing credentials, shipper number, ship-to address, service code or package weight.
// --log writes each request body to stderr.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml.Linq;

static class Program
{
    static readonly XNamespace Env = "http://schemas.xmlsoap.org/soap/envelope/",
        Ship = "http://www.ups.com/XMLSchema/XOLTWS/Ship/v1.0",
        Common = "http://www.ups.com/XMLSchema/XOLTWS/Common/v1.0",
        Upss = "http://www.ups.com/XMLSchema/XOLTWS/UPSS/v1.0",
        Err = "http://www.ups.com/XMLSchema/XOLTWS/Error/v1.1";

    // Running serial of the tracking numbers, seeded from the clock so a restart does not repeat them.
    static long serial = DateTime.UtcNow.Ticks / TimeSpan.TicksPerSecond % 1000000 * 10;

    class Blad : Exception
    {
        public readonly string Kod;
        public Blad(string kod, string opis) : base(opis) { Kod = kod; }
    }

    static void Main(string[] args)
    {
        bool log = args.Contains("--log");
        var listener = new HttpListener();
        listener.Prefixes.Add("http://127.0.0.1:" + int.Parse(args[0]) + "/");
        listener.Start();
        Console.WriteLine("UpsShip (UPS Ship stand-in) listening on http://127.0.0.1:" + args[0] + "/");
        while (true)
        {
            var c = listener.GetContext();
            try
            {
                string body = new StreamReader(c.Request.InputStream, Encoding.UTF8).ReadToEnd();
                if (log) Console.Error.WriteLine(body);
                XElement answer;
                try { answer = Process(XDocument.Parse(body)); }
                catch (Blad b) { answer = Fault(b.Kod, b.Message); }
                catch (System.Xml.XmlException e) { answer = Fault("10001", "The XML document is not well formed: " + e.Message); }
                var env = new XElement(Env + "Envelope", new XAttribute(XNamespace.Xmlns + "soapenv", Env),
                    new XElement(Env + "Header"), new XElement(Env + "Body", answer));
                byte[] bytes = Encoding.UTF8.GetBytes(env.ToString(SaveOptions.DisableFormatting));
                c.Response.StatusCode = answer.Name == Env + "Fault" ? 500 : 200;
                c.Response.ContentType = "text/xml; charset=utf-8";
                c.Response.ContentLength64 = bytes.Length;
                c.Response.OutputStream.Write(bytes, 0, bytes.Length);
            }
            catch (Exception e) { Console.Error.WriteLine(e); }
            finally { c.Response.Close(); }
        }
    }

    // Text of the element at path (names in the namespace of e), "" when missing.
    static string Txt(XElement e, string path)
    {
        foreach (string n in path.Split('/')) e = e?.Element(e.Name.Namespace + n);
        return e == null ? "" : e.Value.Trim();
    }

    static XElement Process(XDocument d)
    {
        XElement sec = d.Descendants(Upss + "UPSSecurity").FirstOrDefault();
        // Any non-empty username, password and access license number pass here, while the real UPS
        // service checks them against a registered account.
        if (Txt(sec, "UsernameToken/Username") == "" || Txt(sec, "UsernameToken/Password") == ""
            || Txt(sec, "ServiceAccessToken/AccessLicenseNumber") == "")
            throw new Blad("250002", "Invalid Authentication Information.");
        XElement s = d.Descendants(Ship + "ShipmentRequest").Elements(Ship + "Shipment").FirstOrDefault();
        if (s == null) throw new Blad("10001", "Missing Shipment");
        string shipper = Txt(s, "Shipper/ShipperNumber").ToUpperInvariant();
        if (shipper == "") throw new Blad("120100", "Missing or invalid shipper number");
        XElement to = s.Element(Ship + "ShipTo");
        // These fields are only checked for being present, while the real service also validates
        // them, for example by rejecting a shipper number that does not belong to the account.
        if (Txt(to, "Address/AddressLine") == "" || Txt(to, "Address/City") == "" || Txt(to, "Address/CountryCode") == "")
            throw new Blad("120200", "Missing or invalid ship to address");
        string svc = Txt(s, "Service/Code");
        if (svc == "") throw new Blad("120500", "Missing or invalid service code");
        var pkgs = s.Elements(Ship + "Package").ToList();
        decimal w;
        if (pkgs.Count == 0 || pkgs.Any(p => !decimal.TryParse(Txt(p, "PackageWeight/Weight"), NumberStyles.Number,
                CultureInfo.InvariantCulture, out w) || w <= 0))
            throw new Blad("120800", "Missing or invalid package weight");

        svc = svc.PadLeft(2, '0');
        string prefix = (shipper + "000000").Substring(0, 6) + svc.Substring(svc.Length - 2);
        var nrs = pkgs.Select(p => NrMonitorowania(prefix + (++serial % 10000000).ToString("D7"))).ToList();
        // The response carries no ShipmentCharges or BillingWeight, which the real ShipmentResults
        // holds; only the status, identification number, tracking numbers and labels are sent.
        return new XElement(Ship + "ShipmentResponse",
            new XAttribute(XNamespace.Xmlns + "ship", Ship), new XAttribute(XNamespace.Xmlns + "common", Common),
            new XElement(Common + "Response", new XElement(Common + "ResponseStatus",
                new XElement(Common + "Code", "1"), new XElement(Common + "Description", "Success"))),
            new XElement(Ship + "ShipmentResults",
                new XElement(Ship + "ShipmentIdentificationNumber", nrs[0]),
                pkgs.Select((p, i) => new XElement(Ship + "PackageResults",
                    new XElement(Ship + "TrackingNumber", nrs[i]),
                    new XElement(Ship + "ShippingLabel",
                        new XElement(Ship + "ImageFormat", new XElement(Ship + "Code", "GIF")),
                        new XElement(Ship + "GraphicImage", Etykieta(s, p, i + 1, pkgs.Count, svc, nrs[i])))))));
    }

    // SOAP 1.1 Client fault; the detail holds UPS's error element (severity, code, description).
    static XElement Fault(string kod, string opis)
    {
        return new XElement(Env + "Fault",
            new XElement("faultcode", "soapenv:Client"),
            new XElement("faultstring", "An exception has been raised as a result of client data."),
            new XElement("detail", new XElement(Err + "Errors", new XAttribute(XNamespace.Xmlns + "err", Err),
                new XElement(Err + "ErrorDetail", new XElement(Err + "Severity", "Hard"),
                    new XElement(Err + "PrimaryErrorCode", new XElement(Err + "Code", kod),
                        new XElement(Err + "Description", opis))))));
    }

    // "1Z" + 15 characters + check digit (letters count as (c - 'A' + 2) mod 10, every second one doubled).
    static string NrMonitorowania(string body)
    {
        int sum = 0;
        for (int i = 0; i < body.Length; i++)
        {
            char c = body[i];
            int v = char.IsDigit(c) ? c - '0' : ((c - 'A' + 2) % 10 + 10) % 10;
            sum += i % 2 == 1 ? 2 * v : v;
        }
        return "1Z" + body + (10 - sum % 10) % 10;
    }

    static IEnumerable<string> Adres(XElement who)
    {
        var a = who?.Element(Ship + "Address");
        return new[] { Txt(who, "Name"), Txt(who, "AttentionName") }
            .Concat(a == null ? new string[0] : a.Elements(Ship + "AddressLine").Select(e => e.Value.Trim()))
            .Concat(new[] { (Txt(a, "PostalCode") + " " + Txt(a, "City")).Trim(), Txt(a, "CountryCode") })
            .Where(t => t != "");
    }

    // 400x600 (4x6 in) GIF label, base64.
    static string Etykieta(XElement s, XElement p, int lp, int ile, string svc, string nr)
    {
        // The label holds only text and frame lines, with no barcodes, while real UPS labels print
        // the tracking number and routing data as barcodes.
        using (var bmp = new Bitmap(400, 600))
        using (var g = Graphics.FromImage(bmp))
        using (var small = new Font(FontFamily.GenericSansSerif, 13, GraphicsUnit.Pixel))
        using (var big = new Font(FontFamily.GenericSansSerif, 18, FontStyle.Bold, GraphicsUnit.Pixel))
        using (var huge = new Font(FontFamily.GenericSansSerif, 26, FontStyle.Bold, GraphicsUnit.Pixel))
        using (var pen = new Pen(Color.Black, 2))
        {
            g.Clear(Color.White);
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.SingleBitPerPixelGridFit;
            float y = 8;
            Action<string, Font, float> line = (t, f, x) => { g.DrawString(t, f, Brushes.Black, x, y); y += f.GetHeight(g) + 2; };
            Action rule = () => { y += 4; g.DrawLine(pen, 0, y, 400, y); y += 6; };

            line("SHIP FROM:", small, 8);
            foreach (string t in Adres(s.Element(Ship + "ShipFrom") ?? s.Element(Ship + "Shipper"))) line(t, small, 8);
            rule();
            line("SHIP TO:", small, 8);
            foreach (string t in Adres(s.Element(Ship + "ShipTo"))) line(t, big, 20);
            rule();
            line("WEIGHT: " + Txt(p, "PackageWeight/Weight") + " " + Txt(p, "PackageWeight/UnitOfMeasurement/Code"), big, 8);
            line("SERVICE: " + svc + "      PACKAGE " + lp + " OF " + ile, big, 8);
            rule();
            line("TRACKING #:", small, 8);
            line(nr, huge, 8);
            rule();
            foreach (var r in s.Elements(Ship + "ReferenceNumber").Select((e, i) => "REF " + (i + 1) + ": " + Txt(e, "Value")))
                line(r, small, 8);
            g.DrawRectangle(pen, 1, 1, 397, 597);
            using (var ms = new MemoryStream())
            {
                bmp.Save(ms, ImageFormat.Gif);
                return Convert.ToBase64String(ms.ToArray());
            }
        }
    }
}

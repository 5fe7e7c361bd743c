/*
 * Registers one parcel shipment with the UPS Ship SOAP service and records the result. The
 * constructor creates every nested data object and switches on default services and reference
 * texts from the application settings. Wyslij first runs Walidacja, then copies the sender,
 * receiver, services, packages, references, label format and payer into a ShipmentRequest, sending
 * names and addresses through ValidateUPSTekst to strip Polish letters and shorten them. After
 * ProcessShipment answers, it saves the shipment and each package label through UPS_Przesylka and
 * UPS_Paczka, then previews or prints the labels. Failures are shown in message boxes and Wyslij
 * returns false; nothing is rethrown to the caller.
 */
using System;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Windows.Forms;
using System.ServiceModel;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Globalization;

using Telerik.WinControls;

using Pomocne;

namespace i_KurierUPS
{
    /// <summary>
    /// Holds one shipment as public properties: sender, receiver and return addresses, services,
    /// payer, UPS credentials, two reference texts and package data. Wyslij fills the fields
    /// id_przesylki and sNrMonitorowania after UPS accepts the shipment.
    /// </summary>
    [Serializable]
    public class _DaneWysylkiUPS
    {
        /// <summary>
        /// _DaneAdresoweUPS Nadawca.
        /// </summary>
        public _DaneAdresoweUPS Nadawca { get; set; }
        /// <summary>
        /// _DaneAdresoweUPS Odbiorca.
        /// </summary>
        public _DaneAdresoweUPS Odbiorca { get; set; }
        /// <summary>
        /// _DaneAdresoweUPS Zwrot.
        /// </summary>
        public _DaneAdresoweUPS Zwrot { get; set; }
        /// <summary>
        /// _UslugiUPS Uslugi.
        /// </summary>
        public _UslugiUPS Uslugi { get; set; }
        /// <summary>
        /// _PlatnikUPS Platnik.
        /// </summary>
        public _PlatnikUPS Platnik { get; set; }
        /// <summary>
        /// _IdentyfikacjaUPS Identyfikacja.
        /// </summary>
        public _IdentyfikacjaUPS Identyfikacja { get; set; }
        /// <summary>
        /// string NrReferencyjny1.
        /// </summary>
        public string NrReferencyjny1 { get; set; }
        /// <summary>
        /// string NrReferencyjny2.
        /// </summary>
        public string NrReferencyjny2 { get; set; }
        /// <summary>
        /// bool KodPaskowy.
        /// </summary>
        public bool KodPaskowy { get; set; }
        /// <summary>
        /// _PaczkiUPS Paczki.
        /// </summary>
        public _PaczkiUPS Paczki { get; set; }
        /// <summary>
        /// int id_przesylki.
        /// </summary>
        public int id_przesylki;
        /// <summary>
        /// string sNrMonitorowania.
        /// </summary>
        public string sNrMonitorowania;
        private int _IDU;
        /// <summary>
        /// Initializes a new instance of the <see cref="_DaneWysylkiUPS"/> 
        /// class.
        /// </summary>
        public _DaneWysylkiUPS()
        {
            // Every nested object is created here, so Wyslij and Walidacja can read members such
            // as Nadawca.City or Uslugi.COD without first checking the containing objects for
            // null.
            Identyfikacja = new _IdentyfikacjaUPS();
            Nadawca = new _DaneAdresoweUPS();
            Odbiorca = new _DaneAdresoweUPS();
            Zwrot = new _DaneAdresoweUPS();
            Uslugi = new _UslugiUPS();
            Platnik = new _PlatnikUPS();
            Paczki = new _PaczkiUPS();
            // A null setting leaves the reference null, which Wyslij tolerates.
            if (Properties.Settings.Default.Referencje_NrReferencyjny1_Tekst != null)
            {
                NrReferencyjny1 = Properties.Settings.Default.Referencje_NrReferencyjny1_Tekst;    
            }
            if (Properties.Settings.Default.Referencje_NrReferencyjny2_Tekst != null)
            {
                NrReferencyjny2 = Properties.Settings.Default.Referencje_NrReferencyjny2_Tekst;
            }
            // Each service flag is only ever switched on from its setting; a false setting does
            // not assign anything and leaves the value that the new _UslugiUPS instance already
            // holds.
            if (Properties.Settings.Default.Uslugi_PotwDoreczenia_Checked)
            {
                Uslugi.Potwierdzenie = true;
            }
            if (Properties.Settings.Default.Uslugi_PowiadomienieMail_Checked)
            {
                Uslugi.PowiadomienieMail = true;
            }
            if (Properties.Settings.Default.Uslugi_ZaplanujOdbior_Checked)
            {
                Uslugi.PlanujOdbior = true;
            }
            if (Properties.Settings.Default.Uslugi_ZwrotDok_Checked)
            {
                Uslugi.ZwrotDokumentu = true;
            }
            if (Properties.Settings.Default.Uslugi_DostSobota_Checked)
            {
                Uslugi.DostarczenieSobota = true;
            }
            if (Properties.Settings.Default.Uslugi_COD_Checked)
            {
                Uslugi.COD = true;
            }
        }
        /// <summary>
        /// Ships data.
        /// </summary>
        /// <param name="sConStr">Database connection string.</param>
        /// <returns>Boolean</returns>
        public bool Wyslij(string sConStr)
        {
            // bReturn becomes true on one path only: UPS accepts the shipment and
            // UPS_Przesylka.Dodaj returns a positive id. Every other outcome, including a shipment
            // accepted by UPS but not saved, returns false.
            bool bReturn = false;
            
            // The outer try catches anything thrown while the request is built, such as a null
            // ZipCode or sender Phone or an unparsable amount in Walidacja. It shows the message
            // and stack trace under the title "UPS Wyslij" and then returns false.
            try
            {
                // Walidacja shows its own message box listing the problems, so this early return
                // adds no message of its own.
                if (!Walidacja())
                {
                    return false;
                }
               i_KurierUPS.ShipWebReference.ShipService svc;

                i_KurierUPS.ShipWebReference.ShipmentRequest sr;
                
                i_KurierUPS.ShipWebReference.UPSSecurity upss;

                i_KurierUPS.ShipWebReference.UPSSecurityServiceAccessToken upssSvcAccessToken;

                i_KurierUPS.ShipWebReference.UPSSecurityUsernameToken upssUsrNameToken;

                i_KurierUPS.ShipWebReference.RequestType request;

                // The credentials go in the UPSSecurity SOAP header. The access license number
                // sits in the service access token and the user name and password in the username
                // token, and the header is attached to the service proxy, not to the
                // ShipmentRequest.
                svc = new i_KurierUPS.ShipWebReference.ShipService();
                // Create ShipmentRequest
                sr =new i_KurierUPS.ShipWebReference.ShipmentRequest();

                upss =
                  new i_KurierUPS.ShipWebReference.UPSSecurity();

                upssSvcAccessToken =
                  new i_KurierUPS.ShipWebReference.UPSSecurityServiceAccessToken();
                upssSvcAccessToken.AccessLicenseNumber = Identyfikacja.AccessLicenseNumber;
                upss.ServiceAccessToken = upssSvcAccessToken;

                upssUsrNameToken =
                  new i_KurierUPS.ShipWebReference.UPSSecurityUsernameToken();
                upssUsrNameToken.Username = Identyfikacja.Username;
                upssUsrNameToken.Password = Identyfikacja.Password;

                upss.UsernameToken = upssUsrNameToken;

                
                svc.UPSSecurityValue = upss;

                request = new i_KurierUPS.ShipWebReference.RequestType();
                // A single request option, the text "nonvalidate", is sent with every request.
                string[] requestOptions = new string[1];
                requestOptions[0] = "nonvalidate";
                request.RequestOption = requestOptions;

                sr.Request = request;

                i_KurierUPS.ShipWebReference.ShipmentType s;
                s = new i_KurierUPS.ShipWebReference.ShipmentType();

                i_KurierUPS.ShipWebReference.ShipperType shpr;
                shpr = new i_KurierUPS.ShipWebReference.ShipperType();
                // The shipper name set here is replaced further down by its transliterated form
                // cut to 35 characters. Number, fax and e-mail are copied unchanged.
                shpr.Name = Identyfikacja.ShipperName;
                shpr.ShipperNumber = Identyfikacja.ShipperNumber;
                shpr.FaxNumber = Identyfikacja.ShipperFax;
                shpr.EMailAddress = Identyfikacja.ShipperEmail;

                i_KurierUPS.ShipWebReference.ShipAddressType shTA;
                shTA = new i_KurierUPS.ShipWebReference.ShipAddressType();
                // Adress
                string[] lnA = {
                  ValidateUPSTekst(Nadawca.Adres1, 35),
                  ValidateUPSTekst(Nadawca.Adres2, 35),
                  ValidateUPSTekst(Nadawca.Adres3, 35)
                };
                // The same lnA array is used for the shipper address and for the ship-from
                // address. Each line is cut to 35 characters and the city to 30. ValidateUPSTekst
                // returns null or empty lines unchanged, so they are sent as they are.
                shTA.AddressLine = lnA;
                shTA.City = ValidateUPSTekst(Nadawca.City, 30);
                // Hyphens are removed from the postal code, so "12-345" is sent as "12345". A null
                // ZipCode throws NullReferenceException, and the outer handler reports it.
                shTA.PostalCode = Nadawca.ZipCode.Replace("-","");
                // The state or province code is always empty; only the country code identifies the
                // region.
                shTA.StateProvinceCode = "";
                shTA.CountryCode = Nadawca.CountryCode;
                shpr.Address = shTA;
                shpr.Name = ValidateUPSTekst(Identyfikacja.ShipperName, 35);
                s.Shipper = shpr;

                i_KurierUPS.ShipWebReference.ShipFromType shfr;
                shfr = new i_KurierUPS.ShipWebReference.ShipFromType();
                i_KurierUPS.ShipWebReference.ShipAddressType shfrTA;
                shfrTA = new i_KurierUPS.ShipWebReference.ShipAddressType();
                shfrTA.AddressLine = lnA;
                shfrTA.City = ValidateUPSTekst(Nadawca.City, 30);
                shfrTA.PostalCode = Nadawca.ZipCode.Replace("-", "");
                shfrTA.StateProvinceCode = "";
                shfrTA.CountryCode = Nadawca.CountryCode;
                shfr.Address = shfrTA;
                shfr.AttentionName = ValidateUPSTekst(Nadawca.Contact, 35);
                shfr.Name = ValidateUPSTekst(Nadawca.Name, 35);
                // The sender phone is read without a null guard, so it must not be null here. An
                // empty string leaves the Phone element unset, and any non-empty number is sent
                // together with its extension.
                if (Nadawca.Phone.Length > 0)
                {
                    i_KurierUPS.ShipWebReference.ShipPhoneType shfrUPSPhone;
                    shfrUPSPhone =
                      new i_KurierUPS.ShipWebReference.ShipPhoneType();
                    shfrUPSPhone.Number = Nadawca.Phone;
                    shfrUPSPhone.Extension = Nadawca.PhoneInternal;
                    shfr.Phone = shfrUPSPhone;
                }                
                s.ShipFrom = shfr;

                i_KurierUPS.ShipWebReference.ShipToType shto;
                shto = new i_KurierUPS.ShipWebReference.ShipToType();
                i_KurierUPS.ShipWebReference.ShipToAddressType shtoTA;
                shtoTA = new i_KurierUPS.ShipWebReference.ShipToAddressType();

                string[] lnOA = new string[3];
                lnOA[0] = ValidateUPSTekst(Odbiorca.Adres1, 35);
                lnOA[1] = ValidateUPSTekst(Odbiorca.Adres2, 35);
                lnOA[2] = ValidateUPSTekst(Odbiorca.Adres3, 35);
                shtoTA.AddressLine = lnOA;
                shtoTA.City = ValidateUPSTekst(Odbiorca.City, 30);
                shtoTA.PostalCode = Odbiorca.ZipCode.Replace("-", "");
                shtoTA.StateProvinceCode = "";
                shtoTA.CountryCode = Odbiorca.CountryCode;
                shto.Address = shtoTA;
                shto.AttentionName = ValidateUPSTekst(Odbiorca.Contact, 35);
                shto.Name = ValidateUPSTekst(Odbiorca.Name, 35);

                // The receiver e-mail is copied as it is, without transliteration or length limit.
                shto.EMailAddress = Odbiorca.Email;
                // A null receiver phone counts as empty, and the length must be greater than 1. A
                // one-character value such as "5" is therefore dropped, while "55" is sent with
                // its extension.
                if ((Odbiorca.Phone ?? "").Length > 1)
                {
                    i_KurierUPS.ShipWebReference.ShipPhoneType shtoUPSPhone;
                    shtoUPSPhone =
                      new i_KurierUPS.ShipWebReference.ShipPhoneType();
                    shtoUPSPhone.Number = Odbiorca.Phone;
                    shtoUPSPhone.Extension = Odbiorca.PhoneInternal;
                    shto.Phone = shtoUPSPhone;
                }
                s.ShipTo = shto;
                    
                i_KurierUPS.ShipWebReference.ServiceType sv =
                  new i_KurierUPS.ShipWebReference.ServiceType();
                // The service code comes straight from Uslugi.KodUslugi and is not checked here.
                sv.Code =  Uslugi.KodUslugi;
                s.Service = sv;
                    
                i_KurierUPS.ShipWebReference.ShipmentTypeShipmentServiceOptions shso;
                shso =
                  new i_KurierUPS.ShipWebReference.ShipmentTypeShipmentServiceOptions();

                // With e-mail notification on, one notification carries both the sender and the
                // receiver address. Walidacja has already required a non-empty sender address, but
                // the receiver address is passed even when it is null or empty.
                if (Uslugi.PowiadomienieMail)
                {
                    i_KurierUPS.ShipWebReference.NotificationType[] notArr = new i_KurierUPS.ShipWebReference.NotificationType[1];
                    i_KurierUPS.ShipWebReference.NotificationType notn =
                    new i_KurierUPS.ShipWebReference.NotificationType();
                    i_KurierUPS.ShipWebReference.EmailDetailsType emldt =
                      new i_KurierUPS.ShipWebReference.EmailDetailsType();
                    string[] Emails = { Nadawca.Email, Odbiorca.Email };
                    emldt.EMailAddress = Emails;
                    notn.EMail = emldt;
                    notn.NotificationCode = "6";

                    notArr[0] = notn;
                    shso.Notification = notArr;
                }

                if (Uslugi.Potwierdzenie)
                {
                    i_KurierUPS.ShipWebReference.DeliveryConfirmationType dc =
                      new i_KurierUPS.ShipWebReference.DeliveryConfirmationType();
                    dc.DCISType = "1";
                    shso.DeliveryConfirmation = dc;
                }

                // For Saturday delivery and return of documents, the option is set by assigning an
                // empty string rather than leaving the member null. The XML serializer then writes
                // the indicator element, and the element's presence carries the option.
                if (Uslugi.DostarczenieSobota)
                {
                    shso.SaturdayDeliveryIndicator = "";
                }
                
                if (Uslugi.ZwrotDokumentu)
                {
                    shso.ReturnOfDocumentIndicator = "";
                }
                               
                // The cash-on-delivery amount is always in PLN. KwotaPobrania is a string and
                // Convert.ToDecimal parses it with the current culture. It is then written in
                // invariant culture with two decimals, so a value that parses as 150.5 is sent as
                // "150.50". Walidacja has already rejected an amount equal to 0.
                if (Uslugi.COD)
                {
                    i_KurierUPS.ShipWebReference.CODType codt =
                      new i_KurierUPS.ShipWebReference.CODType();
                    i_KurierUPS.ShipWebReference.CurrencyMonetaryType cost =
                      new i_KurierUPS.ShipWebReference.CurrencyMonetaryType();
                    cost.CurrencyCode = "PLN";
                    cost.MonetaryValue = Convert.ToDecimal(Uslugi.KwotaPobrania).ToString("F", CultureInfo.InvariantCulture);
                    codt.CODAmount = cost;
                    codt.CODFundsCode = "1";
                    shso.COD = codt;
                }

                s.ShipmentServiceOptions = shso;

                // The array has room for 20 packages, or for all of them when there are more. Only
                // the first iIlePackTmp slots are filled, and the unfilled slots stay null.
                i_KurierUPS.ShipWebReference.PackageType[] pkgArr = 
                  new i_KurierUPS.ShipWebReference.PackageType[Math.Max(20, Paczki.IlePaczek)];
                // A package count of 0 is treated as one package, which also keeps both divisions
                // below away from zero. Weight and declared value are split evenly across the
                // packages: Waga 12 with IlePaczek 4 sends "3.00" kg per package.
                int iIlePackTmp = Paczki.IlePaczek == 0 ? 1 : Paczki.IlePaczek;
                // Only one PackageType object is built. The loop below puts this same reference
                // into every filled slot, so all packages share the same weight, dimensions,
                // declared value and packaging code.
                i_KurierUPS.ShipWebReference.PackageType pkgi =
                      new i_KurierUPS.ShipWebReference.PackageType();
                i_KurierUPS.ShipWebReference.PackageWeightType pwt =
                      new i_KurierUPS.ShipWebReference.PackageWeightType();
                pwt.Weight = (Paczki.Waga/iIlePackTmp)
                  .ToString("F", CultureInfo.InvariantCulture.NumberFormat);
                i_KurierUPS.ShipWebReference.ShipUnitOfMeasurementType pType;
                pType =
                  new i_KurierUPS.ShipWebReference.ShipUnitOfMeasurementType();
                
                pType.Code = "KGS";
                pwt.UnitOfMeasurement = pType; 
                pkgi.PackageWeight = pwt;

				// Dimensions are sent only when PodanoWymiary is set. They are in centimetres,
				// with two decimals in invariant culture.
				if (Paczki.PodanoWymiary)
				{
					i_KurierUPS.ShipWebReference.DimensionsType pd =
                    new i_KurierUPS.ShipWebReference.DimensionsType();
                    pd.Length = Paczki.Dlugosc.ToString("F", CultureInfo.InvariantCulture);
                    pd.Width = Paczki.Szerokosc.ToString("F", CultureInfo.InvariantCulture);
                    pd.Height = Paczki.Wysokosc.ToString("F", CultureInfo.InvariantCulture);
                    i_KurierUPS.ShipWebReference.ShipUnitOfMeasurementType pt0;
                    pt0 =
                      new i_KurierUPS.ShipWebReference.ShipUnitOfMeasurementType();
                    pt0.Code = "CM";
                    pd.UnitOfMeasurement = pt0;
                    pkgi.Dimensions = pd;
				}

                i_KurierUPS.ShipWebReference.PackageDeclaredValueType pDV;
                pDV = new i_KurierUPS.ShipWebReference.PackageDeclaredValueType();
                pDV.CurrencyCode = "PLN";
				// The declared value is always in PLN and is split like the weight: Wartosc 400
				// over 4 packages sends "100.00" per package.
				pDV.MonetaryValue = (Paczki.Wartosc/iIlePackTmp)
                  .ToString("F", CultureInfo.InvariantCulture);
                i_KurierUPS.ShipWebReference.PackageServiceOptionsType pso;
                pso =new i_KurierUPS.ShipWebReference.PackageServiceOptionsType();
                pso.DeclaredValue = pDV;
                pkgi.PackageServiceOptions = pso;

				int iPalety = Paczki.IleSztukNaPalecie;
                
                i_KurierUPS.ShipWebReference.PackagingType pt;
                pt = new i_KurierUPS.ShipWebReference.PackagingType();
                pt.Code = Paczki.TypOpakowania;
                pkgi.Packaging = pt;
                
                // Slots 0 up to iIlePackTmp - 1 receive the shared package, so with IlePaczek 0
                // exactly one slot is filled.
                for (int i = 0; i < iIlePackTmp; i++)
                {
                  pkgArr.SetValue(pkgi, i);
                }

                s.Package = pkgArr;

                /* Masz 20 referencji ale UPS Polska przyjmuje tylko 2 */
                i_KurierUPS.ShipWebReference.ReferenceNumberType[] arRef = 
                  new i_KurierUPS.ShipWebReference.ReferenceNumberType[2];
                i_KurierUPS.ShipWebReference.ReferenceNumberType rn = new i_KurierUPS.ShipWebReference.ReferenceNumberType();
                // Each reference slot is filled only when its text is non-empty. If the first
                // reference is empty, slot 0 stays null while slot 1 can still hold the second
                // reference.
                if ((NrReferencyjny1 ?? "").Length > 0)
                {
                    rn.Value = NrReferencyjny1;
                    arRef.SetValue(rn, 0);
                }

                i_KurierUPS.ShipWebReference.ReferenceNumberType rn1 = new i_KurierUPS.ShipWebReference.ReferenceNumberType();
                if ((NrReferencyjny2 ?? "").Length > 0)
                {
                    rn1.Value = NrReferencyjny2;
                    arRef.SetValue(rn1, 1);
                }
                s.ReferenceNumber = arRef;

                // Labels are requested as GIF images with stock height "6" and width "4". They
                // come back base64-encoded in each package result and are decoded before being
                // saved.
                i_KurierUPS.ShipWebReference.LabelSpecificationType lspec = 
                  new i_KurierUPS.ShipWebReference.LabelSpecificationType();
                i_KurierUPS.ShipWebReference.LabelStockSizeType stockSize = 
                  new i_KurierUPS.ShipWebReference.LabelStockSizeType();
                stockSize.Height = "6";
                stockSize.Width = "4";
                lspec.LabelStockSize = stockSize;
                i_KurierUPS.ShipWebReference.LabelImageFormatType stockType = 
                  new i_KurierUPS.ShipWebReference.LabelImageFormatType();
                stockType.Code = "GIF";
                lspec.LabelImageFormat = stockType;
                sr.LabelSpecification = lspec;

                i_KurierUPS.ShipWebReference.PaymentInfoType piType = 
                  new i_KurierUPS.ShipWebReference.PaymentInfoType();
                i_KurierUPS.ShipWebReference.ShipmentChargeType sChargeType = 
                  new i_KurierUPS.ShipWebReference.ShipmentChargeType();
                // The three payer flags are checked independently. Each flag that is set adds its
                // own billing block with the same Platnik.AccountNumber, so more than one flag
                // fills more than one block in the single charge entry.
                if (Platnik.CzyNadawca)
                {
                    i_KurierUPS.ShipWebReference.BillShipperType lBType = 
                      new i_KurierUPS.ShipWebReference.BillShipperType();
                    lBType.AccountNumber = Platnik.AccountNumber;
                    sChargeType.BillShipper = lBType;
                }
                
                if (Platnik.CzyOdbiorca)
                {
                    i_KurierUPS.ShipWebReference.BillReceiverType blType = 
                      new i_KurierUPS.ShipWebReference.BillReceiverType();
                    blType.AccountNumber = Platnik.AccountNumber;
                    i_KurierUPS.ShipWebReference.BillReceiverAddressType blAddrType = 
                      new i_KurierUPS.ShipWebReference.BillReceiverAddressType();                    
                    // The receiver and third-party blocks send the payer postal code with hyphens
                    // removed. The third-party country is fixed to "PL".
                    blAddrType.PostalCode = Platnik.KodPocztowyPlatnika.Replace("-","");
                    blType.Address = blAddrType;
                    sChargeType.BillReceiver = blType;
                }
                if (Platnik.CzyInny)
                {
                    i_KurierUPS.ShipWebReference.BillThirdPartyChargeType btpType = 
                      new i_KurierUPS.ShipWebReference.BillThirdPartyChargeType();
                    btpType.AccountNumber = Platnik.AccountNumber;
                    i_KurierUPS.ShipWebReference.AccountAddressType accType = 
                      new i_KurierUPS.ShipWebReference.AccountAddressType();
                    accType.CountryCode = "PL";
                    accType.PostalCode = Platnik.KodPocztowyPlatnika.Replace("-", "");
                    btpType.Address = accType;
                    sChargeType.BillThirdParty = btpType;
                }
                // The charge type is the fixed value "01", and exactly one charge entry is sent.
                sChargeType.Type = "01";
                i_KurierUPS.ShipWebReference.ShipmentChargeType[] shtc = 
                  new i_KurierUPS.ShipWebReference.ShipmentChargeType[1];
                shtc[0] = sChargeType;
                piType.ShipmentCharge = shtc;
                s.PaymentInformation = piType;

                sr.Shipment = s;

                // The inner try covers the service call, the saving and the label display. Its
                // handlers show a message specific to the failure, and bReturn stays false.
                try
                {
                    i_KurierUPS.ShipWebReference.ShipmentResponse resp;
                    resp = svc.ProcessShipment(sr);

                    UPS_Przesylka prz = new UPS_Przesylka();
                    // The tracking number is stored in sNrMonitorowania before saving. It is
                    // available to callers, and is shown in the error box, even when saving fails.
                    sNrMonitorowania = resp.ShipmentResults.ShipmentIdentificationNumber;
                    // Zapis przesyłki
                    id_przesylki = prz.Dodaj(sConStr,
                        Identyfikacja.ID,
                        Pomocne.Pomocne.XmlSerializeToString(Nadawca),
                        Pomocne.Pomocne.XmlSerializeToString(Odbiorca),
                        Uslugi.KodUslugi,
                        Paczki.TypOpakowania,
                        Paczki.Wartosc,
                        (!string.IsNullOrEmpty(Uslugi.KwotaPobrania) ? decimal.Parse(Uslugi.KwotaPobrania) : 0.0m),
                        sNrMonitorowania,
                        // SqlClient refuses a parameter whose value is null, so a missing reference is saved as "".
                        NrReferencyjny1 ?? "",
                        NrReferencyjny2 ?? "",
                        Paczki.IlePaczek,
                        Paczki.Waga,
                        Uslugi.PowiadomienieMail,
                        Uslugi.Potwierdzenie,
                        Uslugi.COD,
                        Uslugi.DostarczenieSobota,
                        Uslugi.ZwrotDokumentu,
                        Platnik.AccountNumber
                   );
                                        
                    // Package rows are written only after the shipment row gets a positive id.
                    // Otherwise the user learns that the shipment was sent but not saved, with
                    // prz.sSlad as the detail, and false is returned even though UPS accepted it.
                    if (id_przesylki > 0)
                    {
                        // Zapis poszczególnych paczek
                        UPS_Paczka pac = new UPS_Paczka(id_przesylki);
                        // Packages are numbered from 1, while PackageResults is read at i - 1. The
                        // response must therefore hold at least iIlePackTmp results; a shorter
                        // array throws IndexOutOfRangeException, which the inner general handler
                        // shows. Each label is decoded from base64 to bytes before it is stored.
                        for (int i = 1; i <= iIlePackTmp; i++)
                        {
                            pac.Dodaj(sConStr,
                                i,
                                resp.ShipmentResults.PackageResults[i - 1].TrackingNumber,
                                Convert.FromBase64String(resp.ShipmentResults.PackageResults[i - 1].ShippingLabel.GraphicImage)
                            );

                        }

                        // Wyświetlenie podglądu udanej przesyłki.
						// Jeżeli ustawiono wydruk podglądu przesylki po zapisie to zapytaj czy 
						// wydrukować
						if (Properties.Settings.Default.CzyPytacoWydrukWydrukPrzesylkiPoZapisie)
						{
						    if (MessageBox.Show("Czy wydrukować etykiety przesyłki.", "Pytanie",
                                MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
						    {
                                DB_UPS.WydrukEtykiety(sConStr, id_przesylki);   
						    }
						    else
						    {
						        DB_UPS.PokazEtykiety(sConStr, id_przesylki);   
						    }
						}
						else
						{
						if (Properties.Settings.Default.CzyWydrukPrzesylkiPoZapisie)
						{
							DB_UPS.WydrukEtykiety(sConStr, id_przesylki);	
						}
						else
						{                       
						    DB_UPS.PokazEtykiety(sConStr, id_przesylki);
						}
						}
						// Informacja w oknie komunikatu o nr przesyłki
						if (Properties.Settings.Default.CzyInformowacONumerzePrzesylki)
						{
							RadMessageBox.Show(string.Format("Zarejestrowano przesyłkę.\nNumer: {0}.", sNrMonitorowania), "Przesyłka", MessageBoxButtons.OK, Telerik.WinControls.RadMessageIcon.Info);
						}
                        bReturn = true;
                    }
                    else
                    {
                        // Nie udało się zapisać przesyłki udanej :)
                        MessageBox.Show(string.Format("Wysłano przesyłkę.\nNumer: {0}.\nNie udało się zapisać informacji do DB.\nBłąd: {1}", sNrMonitorowania, prz.sSlad), "Błąd zapisu przesyłki");
                    }
                }
                catch (SoapException e)
                {
                    // The fault detail's last child supplies the category, code and message text
                    // and the raw XML. If Detail has no child, this handler itself throws, and
                    // that exception goes to the outer catch.
                    string faultInfo =
                      String.Format("SoapException Message= {0}\n\nSoapException" + 
					    " Category:Code:Message= {1}\n\n" + "SoapException XML String for all= {2}\n\n" +
                       "SoapException StackTrace= {3}",
                       e.Message,
                       e.Detail.LastChild.InnerText,
                       e.Detail.LastChild.OuterXml,
                       e.StackTrace);
                    RadMessageBox.Show(faultInfo, "Błąd Ship Web Service", MessageBoxButtons.OK, RadMessageIcon.Error);
                }
                catch (CommunicationException e)
                {
                    // A CommunicationException is reported with its message and stack trace under
                    // its own title.
                    string faultInfo =
                      String.Format("CommunicationException= {0}\n\nCommunicationException-" + "StackTrace= {1}",
                      e.Message, e.StackTrace);
                    RadMessageBox.Show(faultInfo, "Błąd komunikacyjny", MessageBoxButtons.OK, RadMessageIcon.Error);
                }
                catch (Exception e)
                {
                    // Any other failure after the request is built lands here, including a
                    // decoding error in a label or a database exception raised by Dodaj.
                    string faultInfo =
                      String.Format("Błąd= {0}\n\nŚlad= {1}", e.Message, e.StackTrace);
                    RadMessageBox.Show(faultInfo, "Błąd ogólny", MessageBoxButtons.OK, RadMessageIcon.Error);
                }
            }
            catch (Exception ex)
            {
                string errorInfo = String.Format("Błąd= {0}\n\nŚlad= {1}", ex.Message, ex.StackTrace);
                RadMessageBox.Show(errorInfo, "UPS Wyslij", MessageBoxButtons.OK, RadMessageIcon.Error);
            }
            return bReturn;
        }
        /// <summary>
        /// Validates the object.
        /// </summary>
        /// <returns>Boolean</returns>
        private bool Walidacja()
        {
            // Both checks are made before anything is shown, so the user sees every problem in one
            // box. Because the condition short-circuits, the sender e-mail is read only when
            // notification is on, and a null e-mail then throws into Wyslij's outer handler.
            bool bReturn = true;
            string sBlad = "";

            // decimal.Parse throws on a null or non-numeric amount.
            if (Uslugi.COD && (decimal.Parse(Uslugi.KwotaPobrania) == 0))
            {
                bReturn = false;
                sBlad += "Wartość pobrania nie może być równa 0!\n";
            }
            if (Uslugi.PowiadomienieMail && Nadawca.Email.Length == 0)
            {
                bReturn = false;
                sBlad += "Nie podano adresu e-mail dla powiadomienia!\n";
            }
            if (!bReturn)
            {
                MessageBox.Show(sBlad, "Nie wypełniono wymaganych pól");
            }
            return bReturn;
        }        
        /// <summary>
        /// Validacja tekstu pod wysyłkę z funkcji UPS z odcięciem znaków
        /// diakrytycznych.
        /// </summary>
        /// <param name="sTekst">string Tekst.</param>
        /// <param name="iDlugosc">iDlugosc Dlugosc.</param>
        /// <returns>String</returns>
        private string ValidateUPSTekst(string sTekst ,int iDlugosc)
        {
            // Null and empty input is returned as it is, so callers can pass address lines that
            // were never filled in.
            if (string.IsNullOrEmpty(sTekst)) return sTekst;
            
            string sTuch = sTekst;
            if (sTuch.Length > 0)
            {
                // Usunięcie znaków diakrytycznych
                sTuch = sTuch.Replace("Ą", "A");
                sTuch = sTuch.Replace("ą", "a");
                sTuch = sTuch.Replace("Ć", "C");
                sTuch = sTuch.Replace("ć", "c");
                sTuch = sTuch.Replace("Ę", "E");
                sTuch = sTuch.Replace("ę", "e");
                sTuch = sTuch.Replace("Ł", "L");
                sTuch = sTuch.Replace("ł", "l");
                sTuch = sTuch.Replace("Ń", "N");
                sTuch = sTuch.Replace("ń", "n");
                sTuch = sTuch.Replace("Ó", "O");
                sTuch = sTuch.Replace("ó", "o");
                sTuch = sTuch.Replace("Ś", "S");
                sTuch = sTuch.Replace("ś", "s");
                sTuch = sTuch.Replace("Ż", "Z");
                sTuch = sTuch.Replace("ż", "z");
                sTuch = sTuch.Replace("Ź", "Z");
                sTuch = sTuch.Replace("ź", "z");

                // Przycięcie 
                sTuch = sTuch.Length > iDlugosc ? sTuch.Substring(0, iDlugosc) : sTuch;
            }
            return sTuch;
        }
    }
}

// Proxy for the UPS Ship SOAP web service (ShipBinding v1.1, document/literal), written by hand in
// the form of a generated web reference. Only the members _DaneWysylkiUPS.Wyslij sets or reads.
// Null array slots (unused packages, references, address lines) are left out of the request XML;
// an empty-string indicator is sent as an empty element, a null one is left out.
namespace i_KurierUPS.ShipWebReference
{
    using System.ComponentModel;
    using System.Web.Services;
    using System.Web.Services.Description;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;

    /// <summary>
    /// XML namespaces used by the attributes below. The message and most types are in Ship,
    /// RequestType is in Common, and the security header is in Upss.
    /// </summary>
    internal static class Ns
    {
        public const string Ship = "http://www.ups.com/XMLSchema/XOLTWS/Ship/v1.0";
        public const string Common = "http://www.ups.com/XMLSchema/XOLTWS/Common/v1.0";
        public const string Upss = "http://www.ups.com/XMLSchema/XOLTWS/UPSS/v1.0";
    }

    [DesignerCategory("code")]
    [WebServiceBinding(Name = "ShipBinding", Namespace = "http://www.ups.com/WSDL/XOLTWS/Ship/v1.0")]
    public partial class ShipService : SoapHttpClientProtocol
    {
        /// <summary>
        /// Its value at call time is written into the SOAP header of ProcessShipment, as named by
        /// the SoapHeader attribute there.
        /// </summary>
        public UPSSecurity UPSSecurityValue;

        public ShipService()
        {
            // The endpoint is read from the application settings each time a proxy is created;
            // setting Url afterwards changes it for that instance only.
            this.Url = global::i_KurierUPS.Properties.Settings.Default.i_KurierUPS_ShipWebReference_ShipService;
        }

        /// <summary>
        /// Bare document/literal: the ShipmentRequest object itself is the body's single child
        /// element, with no wrapper named after the method, and the response body element is read
        /// back as ShipmentResponse.
        /// </summary>
        [SoapHeader("UPSSecurityValue")]
        [SoapDocumentMethod("http://onlinetools.ups.com/webservices/ShipBinding/v1.1",
            Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("ShipmentResponse", Namespace = Ns.Ship)]
        public ShipmentResponse ProcessShipment([XmlElement(Namespace = Ns.Ship)] ShipmentRequest ShipmentRequest)
        {
            // Invoke serializes the header and request and posts them with the SOAPAction above.
            // It throws SoapException when the service answers with a fault, so the cast below
            // runs only on a normal response.
            object[] results = this.Invoke("ProcessShipment", new object[] { ShipmentRequest });
            return (ShipmentResponse)results[0];
        }
    }

    [XmlType(AnonymousType = true, Namespace = Ns.Upss)]
    [XmlRoot(Namespace = Ns.Upss, IsNullable = false)]
    public partial class UPSSecurity : SoapHeader
    {
        /// <summary>
        /// Both tokens are written as children of the UPSSecurity header element in the Upss
        /// namespace; a null token is not written.
        /// </summary>
        public UPSSecurityUsernameToken UsernameToken;
        public UPSSecurityServiceAccessToken ServiceAccessToken;
    }

    [XmlType(AnonymousType = true, Namespace = Ns.Upss)]
    public partial class UPSSecurityUsernameToken
    {
        public string Username;
        public string Password;
    }

    [XmlType(AnonymousType = true, Namespace = Ns.Upss)]
    public partial class UPSSecurityServiceAccessToken
    {
        public string AccessLicenseNumber;
    }

    [XmlType(Namespace = Ns.Common)]
    public partial class RequestType
    {
        /// <summary>
        /// Each entry becomes its own RequestOption element.
        /// </summary>
        [XmlElement("RequestOption")]
        public string[] RequestOption;
    }

    [XmlType(AnonymousType = true, Namespace = Ns.Ship)]
    [XmlRoot(Namespace = Ns.Ship, IsNullable = false)]
    public partial class ShipmentRequest
    {
        /// <summary>
        /// The only member qualified with the Common namespace; Shipment and LabelSpecification
        /// take the Ship namespace of this type.
        /// </summary>
        [XmlElement(Namespace = Ns.Common)]
        public RequestType Request;
        public ShipmentType Shipment;
        public LabelSpecificationType LabelSpecification;
    }

    [XmlType(Namespace = Ns.Ship)]
    public partial class ShipmentType
    {
        public ShipperType Shipper;
        public ShipToType ShipTo;
        public ShipFromType ShipFrom;
        public PaymentInfoType PaymentInformation;
        /// <summary>
        /// ReferenceNumber and Package are repeated elements placed directly under Shipment, one
        /// per array entry, with no wrapping element.
        /// </summary>
        [XmlElement("ReferenceNumber")]
        public ReferenceNumberType[] ReferenceNumber;
        public ServiceType Service;
        public ShipmentTypeShipmentServiceOptions ShipmentServiceOptions;
        [XmlElement("Package")]
        public PackageType[] Package;
    }

    [XmlType(Namespace = Ns.Ship)]
    public partial class ShipperType
    {
        public string Name;
        public string ShipperNumber;
        public string FaxNumber;
        public string EMailAddress;
        public ShipAddressType Address;
    }

    [XmlType(Namespace = Ns.Ship)]
    public partial class ShipAddressType
    {
        /// <summary>
        /// Each line becomes its own AddressLine element, in array order.
        /// </summary>
        [XmlElement("AddressLine")]
        public string[] AddressLine;
        public string City;
        public string StateProvinceCode;
        public string PostalCode;
        public string CountryCode;
    }

    [XmlType(Namespace = Ns.Ship)]
    public partial class ShipToAddressType : ShipAddressType
    {
    }

    [XmlType(Namespace = Ns.Ship)]
    public partial class ShipPhoneType
    {
        public string Number;
        public string Extension;
    }

    [XmlType(Namespace = Ns.Ship)]
    public partial class ShipFromType
    {
        public string Name;
        public string AttentionName;
        public ShipPhoneType Phone;
        public ShipAddressType Address;
    }

    [XmlType(Namespace = Ns.Ship)]
    public partial class ShipToType
    {
        public string Name;
        public string AttentionName;
        public ShipPhoneType Phone;
        public string EMailAddress;
        /// <summary>
        /// Typed as ShipToAddressType, which adds no members, so the recipient address carries the
        /// same elements as the other addresses.
        /// </summary>
        public ShipToAddressType Address;
    }

    [XmlType(Namespace = Ns.Ship)]
    public partial class ServiceType
    {
        public string Code;
    }

    [XmlType(AnonymousType = true, Namespace = Ns.Ship)]
    public partial class ShipmentTypeShipmentServiceOptions
    {
        public string SaturdayDeliveryIndicator;
        public CODType COD;
        /// <summary>
        /// One Notification element per entry; each one lists its addresses as repeated
        /// EMailAddress elements.
        /// </summary>
        [XmlElement("Notification")]
        public NotificationType[] Notification;
        public DeliveryConfirmationType DeliveryConfirmation;
        public string ReturnOfDocumentIndicator;
    }

    [XmlType(Namespace = Ns.Ship)]
    public partial class CODType
    {
        public string CODFundsCode;
        public CurrencyMonetaryType CODAmount;
    }

    [XmlType(Namespace = Ns.Ship)]
    public partial class CurrencyMonetaryType
    {
        public string CurrencyCode;
        /// <summary>
        /// Amounts, dimensions and weights in these types are strings sent as given, so whoever
        /// fills them fixes their number format, such as the decimal separator.
        /// </summary>
        public string MonetaryValue;
    }

    [XmlType(Namespace = Ns.Ship)]
    public partial class NotificationType
    {
        public string NotificationCode;
        public EmailDetailsType EMail;
    }

    [XmlType(Namespace = Ns.Ship)]
    public partial class EmailDetailsType
    {
        [XmlElement("EMailAddress")]
        public string[] EMailAddress;
    }

    [XmlType(Namespace = Ns.Ship)]
    public partial class DeliveryConfirmationType
    {
        public string DCISType;
    }

    [XmlType(Namespace = Ns.Ship)]
    public partial class PackageType
    {
        /// <summary>
        /// Null parts are not written, so a package with only Packaging set sends only that
        /// element.
        /// </summary>
        public PackagingType Packaging;
        public DimensionsType Dimensions;
        public PackageWeightType PackageWeight;
        public PackageServiceOptionsType PackageServiceOptions;
    }

    [XmlType(Namespace = Ns.Ship)]
    public partial class PackagingType
    {
        public string Code;
    }

    [XmlType(Namespace = Ns.Ship)]
    public partial class DimensionsType
    {
        /// <summary>
        /// Dimensions and weight use the same unit type, but each holds its own instance with its
        /// own Code.
        /// </summary>
        public ShipUnitOfMeasurementType UnitOfMeasurement;
        public string Length;
        public string Width;
        public string Height;
    }

    [XmlType(Namespace = Ns.Ship)]
    public partial class ShipUnitOfMeasurementType
    {
        public string Code;
    }

    [XmlType(Namespace = Ns.Ship)]
    public partial class PackageWeightType
    {
        public ShipUnitOfMeasurementType UnitOfMeasurement;
        public string Weight;
    }

    [XmlType(Namespace = Ns.Ship)]
    public partial class PackageServiceOptionsType
    {
        /// <summary>
        /// With DeclaredValue null, a PackageServiceOptions object that is set is still written, as
        /// an empty element.
        /// </summary>
        public PackageDeclaredValueType DeclaredValue;
    }

    [XmlType(Namespace = Ns.Ship)]
    public partial class PackageDeclaredValueType
    {
        public string CurrencyCode;
        public string MonetaryValue;
    }

    [XmlType(Namespace = Ns.Ship)]
    public partial class ReferenceNumberType
    {
        public string Value;
    }

    [XmlType(Namespace = Ns.Ship)]
    public partial class LabelSpecificationType
    {
        public LabelImageFormatType LabelImageFormat;
        public LabelStockSizeType LabelStockSize;
    }

    [XmlType(Namespace = Ns.Ship)]
    public partial class LabelImageFormatType
    {
        public string Code;
    }

    [XmlType(Namespace = Ns.Ship)]
    public partial class LabelStockSizeType
    {
        public string Height;
        public string Width;
    }

    [XmlType(Namespace = Ns.Ship)]
    public partial class PaymentInfoType
    {
        /// <summary>
        /// One ShipmentCharge element per entry under PaymentInformation.
        /// </summary>
        [XmlElement("ShipmentCharge")]
        public ShipmentChargeType[] ShipmentCharge;
    }

    [XmlType(Namespace = Ns.Ship)]
    public partial class ShipmentChargeType
    {
        /// <summary>
        /// Of BillShipper, BillReceiver and BillThirdParty, only the members that are set are
        /// written, so which member is filled shows who pays that charge.
        /// </summary>
        public string Type;
        public BillShipperType BillShipper;
        public BillReceiverType BillReceiver;
        public BillThirdPartyChargeType BillThirdParty;
    }

    [XmlType(Namespace = Ns.Ship)]
    public partial class BillShipperType
    {
        public string AccountNumber;
    }

    [XmlType(Namespace = Ns.Ship)]
    public partial class BillReceiverType
    {
        public string AccountNumber;
        public BillReceiverAddressType Address;
    }

    [XmlType(Namespace = Ns.Ship)]
    public partial class BillReceiverAddressType
    {
        public string PostalCode;
    }

    [XmlType(Namespace = Ns.Ship)]
    public partial class BillThirdPartyChargeType
    {
        public string AccountNumber;
        public AccountAddressType Address;
    }

    [XmlType(Namespace = Ns.Ship)]
    public partial class AccountAddressType
    {
        public string PostalCode;
        public string CountryCode;
    }

    [XmlType(AnonymousType = true, Namespace = Ns.Ship)]
    [XmlRoot(Namespace = Ns.Ship, IsNullable = false)]
    public partial class ShipmentResponse
    {
        /// <summary>
        /// Only these response fields are kept; the deserializer skips any other elements the
        /// service returns.
        /// </summary>
        public ShipmentResultsType ShipmentResults;
    }

    [XmlType(Namespace = Ns.Ship)]
    public partial class ShipmentResultsType
    {
        public string ShipmentIdentificationNumber;
        [XmlElement("PackageResults")]
        public PackageResultsType[] PackageResults;
    }

    [XmlType(Namespace = Ns.Ship)]
    public partial class PackageResultsType
    {
        public string TrackingNumber;
        public LabelType ShippingLabel;
    }

    [XmlType(Namespace = Ns.Ship)]
    public partial class LabelType
    {
        /// <summary>
        /// The label image arrives as element text and is kept as a string; turning it into an
        /// image is left to the caller.
        /// </summary>
        public string GraphicImage;
    }
}

/*
 * Holds one party's address and contact details as plain strings, so an instance can be built in
 * one call or filled property by property; [Serializable] marks it for runtime serialization.
 */
using System;

namespace i_KurierUPS {
	[Serializable]
	public class _DaneAdresoweUPS {
		#region Właściwości

		public String Name { get; set; }

		public String AccountNumber { get; set; }

		public String CountryCode { get; set; }

		public String Adres1 { get; set; }

		public String Adres2 { get; set; }

		public String Adres3 { get; set; }

		public String ZipCode { get; set; }

		public String City { get; set; }

		public String Phone { get; set; }

		public String PhoneInternal { get; set; }

		public String Email { get; set; }

		public String Contact { get; set; }
		#endregion

		#region metody

		/// <summary>
		/// AccNo is the only optional argument and goes last, so callers that omit it get an empty
		/// account number rather than null.
		/// </summary>
		public _DaneAdresoweUPS(string Name, 
								string CountryCode, 
								string Adres1, 
								string Adres2, 
								string Adres3, 
								string ZipCode, 
								string City, 
								string Phone, 
								string PhoneInternal, 
								string Email,
								string Contact,
								string AccNo = ""
								) {
			this.Name = Name;
			this.AccountNumber = AccNo;
			this.CountryCode = CountryCode;
			this.Adres1 = Adres1;
			this.Adres2 = Adres2;
			this.Adres3 = Adres3;
			this.ZipCode = ZipCode;
			this.City = City;
			this.Phone = Phone;
			this.PhoneInternal = PhoneInternal;
			this.Email = Email;
			this.Contact = Contact;
		}

		/// <summary>
		/// Every property stays null until it is set.
		/// </summary>
		public _DaneAdresoweUPS() {
		}
		#endregion
	}
}

/*
 * Records who pays for a shipment (shipper, receiver or another party) along with an account
 * number and payer postal code. The parameterless constructor defaults to the shipper paying, with
 * empty strings.
 */
using System;

namespace i_KurierUPS {
	[Serializable]
	public class _PlatnikUPS {
		public _PlatnikUPS() {
			CzyNadawca			= true;
			CzyOdbiorca			= false;
			CzyInny				= false;
			AccountNumber		= "";
			KodPocztowyPlatnika = "";
		}

		/// <summary>
		/// The three flags are separate booleans; nothing here keeps exactly one of them true.
		/// </summary>
		public bool CzyNadawca { get; set; }

		public bool CzyOdbiorca { get; set; }

		public bool CzyInny { get; set; }

		public string AccountNumber { get; set; }

		public string KodPocztowyPlatnika { get; set; }

		#region metody

		public _PlatnikUPS(bool CzyNadawca, bool CzyOdbiorca, bool CzyInny, string sAccountNumber, string sKodPocztowyPlatnika) {
			this.CzyNadawca			= CzyNadawca;
			this.CzyOdbiorca		= CzyOdbiorca;
			this.CzyInny			= CzyInny;
			this.AccountNumber		= sAccountNumber;
			this.KodPocztowyPlatnika = sKodPocztowyPlatnika;
		}
		#endregion
	}
}

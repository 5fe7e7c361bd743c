/*
 * Loads UPS login data and shipper identity for one record from the database table
 * [__UPS_Identyfikacja], chosen by its id. The loading constructor opens its own connection, reads
 * the matching row into the properties and disposes everything before returning. Any error is
 * shown in a message box and not rethrown, so the caller still gets an object, possibly with empty
 * fields.
 */
using System;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace i_KurierUPS {
	[Serializable]
	public class _IdentyfikacjaUPS {
		#region Właściwości

		public int ID { get; set; }

		public String Username { get; set; }

		public String Password { get; set; }

		public String AccessLicenseNumber { get; set; }

		public String ShipperNumber { get; set; }

		public String ShipperName { get; set; }

		public String ShipperFax { get; set; }

		public String ShipperEmail { get; set; }
		#endregion

		#region metody

		public _IdentyfikacjaUPS() {
		}

		/// <summary>
		/// If no row has this id, ID stays 0 and the strings stay null.
		/// </summary>
		public _IdentyfikacjaUPS(String sConStr, int id_id) {
			try {
				string	sCmdText = String.Format("SELECT Username, Password, AccessLicenseNumber, ShipperNumber, ShipperName " +
												 "FROM [__UPS_Identyfikacja] " +
												 "WHERE id={0}", 
												 id_id);
				using (SqlConnection connection = new SqlConnection(sConStr)) {
					// A newly created SqlConnection is always closed, so this opens it every time.
					if (connection.State.ToString() == "Closed") {
						connection.Open();
					}

					using (SqlCommand command = new SqlCommand(sCmdText, connection)) {
						using (SqlDataReader dataReader = command.ExecuteReader()) {
							if (dataReader.HasRows) {
								// When more than one row matches, each row overwrites the last, so
								// the final row wins.
								while (dataReader.Read()) {
									this.ID											= id_id;
									// Convert.ToString turns a database NULL (DBNull) into an
									// empty string, not null.
									this.Username									= Convert.ToString(dataReader["Username"]);
									this.Password									= Convert.ToString(dataReader["Password"]);
									this.AccessLicenseNumber						= Convert.ToString(dataReader["AccessLicenseNumber"]);
									this.ShipperNumber								= Convert.ToString(dataReader["ShipperNumber"]);
									this.ShipperName								= Convert.ToString(dataReader["ShipperName"]);
									// Fax and email are not in the query, so they become empty
									// strings whenever a row is read.
									this.ShipperFax									= "";
									this.ShipperEmail								= "";
								}
							}
						}
					}
				}
			} catch (Exception err) {
				MessageBox.Show(err.Message);
			}
		}
		#endregion
	}
}

using System.Data;
using System.Data.SqlClient;
using Telerik.WinControls.UI;

namespace PomocneRad
{
	/// <summary>
	/// Operacje na listach rozwijanych.
	/// </summary>
	public static class PomocneDropDownList
	{
		/// <summary>
		/// Zaznacza pozycję o podanej wartości.
		/// </summary>
		public static void UstawWybrany(ref RadDropDownList lista, string sWartosc)
		{
			lista.SelectedValue = sWartosc;
		}

		/// <summary>
		/// Wypełnia listę wynikiem zapytania na otwartym połączeniu.
		/// </summary>
		public static void ZasilKontrolke(ref RadDropDownList lista, SqlConnection conn, string sZapytanie, string sWartosc, string sOpis)
		{
			DataTable dt;
			using (SqlCommand cmd = new SqlCommand(sZapytanie, conn))
			{
				dt = Pomocne.Pomocne.GetData(cmd);
			}
			lista.DisplayMember = sOpis;
			lista.ValueMember = sWartosc;
			lista.DataSource = dt;
		}
	}
}

/*
 * Edits a table of user records in a Telerik grid and passes each insert, update and delete to
 * DB_UPS_Uzytkownicy. The host sets the connection string through UstawConnectionString and then
 * calls ZasilGrida, which loads the name list into lista and binds the grid to the user rows.
 * OddajIdUz searches that shared lista to turn a chosen Nazwa into the id_user stored with a
 * record, so the add and edit handlers need it loaded first. Clicking a cell refreshes lista and
 * binds it to the Nazwa combo column, and each insert or delete reloads the grid.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Data.SqlClient;
using Telerik.WinControls.UI;

namespace i_KurierUPS
{
    public class ctrUzytkownicyUPS : UserControl
    {
        private GridViewComboBoxColumn nazwa = new GridViewComboBoxColumn();
        private List<ListDef> lista = new List<ListDef>();
        /// <summary>
        /// Empty until UstawConnectionString is set; every database call passes it, so the setter
        /// must run before ZasilGrida or any edit.
        /// </summary>
        private string sConStr = "";

        #region Private variables
        private System.ComponentModel.IContainer components;
        private Telerik.WinControls.UI.RadGridView radGridUzytkownicy;
        #endregion

        #region Public properties
        /// <summary>
        /// Write-only; it stores the string and does not reload the grid.
        /// </summary>
        public string UstawConnectionString
        {
            set
            {
                this.sConStr = value;
            }
        }       
        #endregion

        #region Constructor
        public ctrUzytkownicyUPS()
        {
            InitializeComponent();
            // The key columns stay in the grid, only hidden, because the handlers read id and
            // id_user from row cells; the Usuń delete button stays hidden until a row is clicked
            // or added.
            this.radGridUzytkownicy.Columns["id"].IsVisible = false;
            this.radGridUzytkownicy.Columns["id_user"].IsVisible = false;
            this.radGridUzytkownicy.Columns["Usuń"].IsVisible = false;
        }
        #endregion

        #region Main Methods

        public void ZasilGrida()
        {
            DB_UPS_Uzytkownicy xDB_UPS = new DB_UPS_Uzytkownicy();
            lista = xDB_UPS.ZasilListe(this.sConStr);

            
            // Only the grid is bound here; the Nazwa combo gets lista as its list of choices in
            // MasterTemplate_CellClick.
            nazwa = (GridViewComboBoxColumn)this.radGridUzytkownicy.Columns["Nazwa"];
            this.radGridUzytkownicy.DataSource = xDB_UPS.DajUzytkownikow(this.sConStr);
        }

        #endregion

        #region Events

        private void MasterTemplate_CellClick(object sender, Telerik.WinControls.UI.GridViewCellEventArgs e)
        {
            // A click with row index -1 hides the delete column and a click on any other row shows
            // it.
            if (e.RowIndex == -1)
            {
                this.radGridUzytkownicy.Columns["Usuń"].IsVisible = false;
            }
            else
            {
                this.radGridUzytkownicy.Columns["Usuń"].IsVisible = true;
            }

            DB_UPS_Uzytkownicy xDB_UPS = new DB_UPS_Uzytkownicy();
            lista = xDB_UPS.ZasilListe(this.sConStr);

            nazwa = (GridViewComboBoxColumn)this.radGridUzytkownicy.Columns["Nazwa"];
            // With DisplayMember sNazwa the combo shows names from the ListDef items; the handlers
            // later pass the Nazwa cell text to OddajIdUz with this same list to find the id.
            nazwa.DataSource = lista;
            nazwa.DisplayMember = "sNazwa";
        }

        private void radGridUzytkownicy_UserAddedRow(object sender, GridViewRowEventArgs e)
        {
            // Relies on UserAddingRow having checked that every cell is non-null, since each value
            // is read with ToString.
            DB_UPS_Uzytkownicy.Uzytkownik user = new DB_UPS_Uzytkownicy.Uzytkownik();
            DB_UPS_Uzytkownicy UPS = new DB_UPS_Uzytkownicy();

            user.Username = e.Row.Cells["Username"].Value.ToString();
            user.Password = e.Row.Cells["Password"].Value.ToString();
            user.AccessLicenseNumber = e.Row.Cells["AccessLicenseNumber"].Value.ToString();
            user.ShipperNumber = e.Row.Cells["ShipperNumber"].Value.ToString();
            user.ShipperName = e.Row.Cells["ShipperName"].Value.ToString();
            user.AttentionName = e.Row.Cells["AttentionName"].Value.ToString();
            user.iduser = UPS.OddajIdUz(lista,e.Row.Cells["Nazwa"].Value.ToString());

            
            UPS.DodajUzytkownika(user, sConStr);
            this.radGridUzytkownicy.Columns["Usuń"].IsVisible = true;

            // Reloading replaces the grid contents from the database and also refreshes lista.
            ZasilGrida();
        }

        private void radGridUzytkownicy_CellEndEdit(object sender, GridViewCellEventArgs e)
        {
            // For an existing row the whole record, not just the edited cell, is rebuilt from the
            // cells and written with AktualizujUzytkownika; Convert.ToString turns a null cell
            // into an empty string instead of throwing.
            if (e.RowIndex != -1)
            {
                DB_UPS_Uzytkownicy.Uzytkownik user = new DB_UPS_Uzytkownicy.Uzytkownik();

                DB_UPS_Uzytkownicy UPS = new DB_UPS_Uzytkownicy();

                user.id = int.Parse(e.Row.Cells["id"].Value.ToString());

                user.Username = Convert.ToString(e.Row.Cells["Username"].Value);
                user.Password = Convert.ToString(e.Row.Cells["Password"].Value);
                user.AccessLicenseNumber = Convert.ToString(e.Row.Cells["AccessLicenseNumber"].Value);
                user.ShipperNumber = Convert.ToString(e.Row.Cells["ShipperNumber"].Value);
                user.ShipperName = Convert.ToString(e.Row.Cells["ShipperName"].Value);
                user.AttentionName = Convert.ToString(e.Row.Cells["AttentionName"].Value);
                user.iduser = UPS.OddajIdUz(lista, Convert.ToString(e.Row.Cells["Nazwa"].Value));

                UPS.AktualizujUzytkownika(user, sConStr);
            }

            if (e.RowIndex == -1)
            {
                if (e.Column.Name == "Nazwa")
                {
                    DB_UPS_Uzytkownicy xDB_UPS = new DB_UPS_Uzytkownicy();

                    // If the Nazwa lookup throws, the exception is swallowed and id_user is set to
                    // 0.
                    int idek = 0;

                    try
                    {
                        idek = xDB_UPS.OddajIdUz(lista, e.Row.Cells["Nazwa"].Value.ToString());
                    }
                    catch (Exception)
                    {           
                    }

                    e.Row.Cells["id_user"].Value = idek;
                }
            }

        }

        private void radGridUzytkownicy_CommandCellClick(object sender, EventArgs e)
        {
            DB_UPS_Uzytkownicy xDB_UPS = new DB_UPS_Uzytkownicy();
            // The id comes from the grid's current row, not from the event arguments, and nothing
            // is deleted unless the user confirms with OK.
            int Id = int.Parse(this.radGridUzytkownicy.CurrentRow.Cells["id"].Value.ToString());
            DialogResult result = MessageBox.Show("Potwierdź usunięcie użytkownika", "", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);

            if (result == DialogResult.OK)
            {
                xDB_UPS.UsunUzytkownika(Id,this.sConStr);
                ZasilGrida();
            }
        }

        private void radGridUzytkownicy_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyData == Keys.Escape)
            {

                // Escape discards whatever was typed into the add-new row and makes that row no
                // longer current.
                radGridUzytkownicy.MasterView.TableAddNewRow.CancelAddNewRow();
                this.radGridUzytkownicy.MasterView.TableAddNewRow.IsCurrent = false;

            }
        }

        private void radGridUzytkownicy_UserAddingRow(object sender, GridViewRowCancelEventArgs e)
        {
            // All seven fields must be non-null for the add to go through, though empty strings
            // pass this check. Answering Yes cancels the commit so the user stays in the row to
            // finish it; No discards the row.
            if (e.Rows[0].Cells["Username"].Value == null || e.Rows[0].Cells["Password"].Value == null || e.Rows[0].Cells["AccessLicenseNumber"].Value  == null ||  e.Rows[0].Cells["AttentionName"].Value == null || e.Rows[0].Cells["ShipperNumber"].Value == null ||  e.Rows[0].Cells["ShipperName"].Value == null || e.Rows[0].Cells["Nazwa"].Value == null)
            {
                DialogResult result = MessageBox.Show("Wszystkie pola muszą być wypełnione. Kontynuować?" , "Błąd", MessageBoxButtons.YesNo);
                if (result == DialogResult.Yes)
                {
                    e.Cancel = true;
                }
                else
                {
                    radGridUzytkownicy.MasterView.TableAddNewRow.CancelAddNewRow();
                    this.radGridUzytkownicy.MasterView.TableAddNewRow.IsCurrent = false;
                }
            }
        }

        #endregion

        #region Clean up
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // InitializeComponent never assigns components, so it stays null and only base.Dispose
            // runs, which releases the grid as a child control.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            Telerik.WinControls.UI.GridViewDecimalColumn gridViewDecimalColumn1 = new Telerik.WinControls.UI.GridViewDecimalColumn();
            Telerik.WinControls.UI.GridViewDecimalColumn gridViewDecimalColumn2 = new Telerik.WinControls.UI.GridViewDecimalColumn();
            Telerik.WinControls.UI.GridViewComboBoxColumn gridViewComboBoxColumn1 = new Telerik.WinControls.UI.GridViewComboBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn1 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn2 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn3 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn4 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn5 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn6 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewCommandColumn gridViewCommandColumn1 = new Telerik.WinControls.UI.GridViewCommandColumn();
            this.radGridUzytkownicy = new Telerik.WinControls.UI.RadGridView();
            ((System.ComponentModel.ISupportInitialize)(this.radGridUzytkownicy)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radGridUzytkownicy.MasterTemplate)).BeginInit();
            this.SuspendLayout();
            // 
            // radGridUzytkownicy
            // 
            this.radGridUzytkownicy.BackColor = System.Drawing.SystemColors.Control;
            this.radGridUzytkownicy.Cursor = System.Windows.Forms.Cursors.Default;
            this.radGridUzytkownicy.Dock = System.Windows.Forms.DockStyle.Fill;
            this.radGridUzytkownicy.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.radGridUzytkownicy.ForeColor = System.Drawing.SystemColors.ControlText;
            this.radGridUzytkownicy.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.radGridUzytkownicy.Location = new System.Drawing.Point(0, 0);
            // 
            // radGridUzytkownicy
            // 
            this.radGridUzytkownicy.MasterTemplate.AllowDragToGroup = false;
            this.radGridUzytkownicy.MasterTemplate.AutoSizeColumnsMode = Telerik.WinControls.UI.GridViewAutoSizeColumnsMode.Fill;
            gridViewDecimalColumn1.EnableExpressionEditor = false;
            gridViewDecimalColumn1.FieldName = "id";
            gridViewDecimalColumn1.HeaderText = "id";
            gridViewDecimalColumn1.Name = "id";
            gridViewDecimalColumn1.Width = 72;
            gridViewDecimalColumn2.EnableExpressionEditor = false;
            gridViewDecimalColumn2.FieldName = "id_user";
            gridViewDecimalColumn2.HeaderText = "id_user";
            gridViewDecimalColumn2.Name = "id_user";
            gridViewDecimalColumn2.Width = 72;
            gridViewComboBoxColumn1.EnableExpressionEditor = false;
            gridViewComboBoxColumn1.FieldName = "Nazwa";
            gridViewComboBoxColumn1.HeaderText = "Nazwa";
            gridViewComboBoxColumn1.Name = "Nazwa";
            gridViewComboBoxColumn1.Width = 72;
            gridViewTextBoxColumn1.EnableExpressionEditor = false;
            gridViewTextBoxColumn1.FieldName = "Username";
            gridViewTextBoxColumn1.HeaderText = "Username";
            gridViewTextBoxColumn1.Name = "Username";
            gridViewTextBoxColumn1.Width = 72;
            gridViewTextBoxColumn2.EnableExpressionEditor = false;
            gridViewTextBoxColumn2.FieldName = "Password";
            gridViewTextBoxColumn2.HeaderText = "Password";
            gridViewTextBoxColumn2.Name = "Password";
            gridViewTextBoxColumn2.Width = 72;
            gridViewTextBoxColumn3.EnableExpressionEditor = false;
            gridViewTextBoxColumn3.FieldName = "AccessLicenseNumber";
            gridViewTextBoxColumn3.HeaderText = "AccessLicenseNumber";
            gridViewTextBoxColumn3.Name = "AccessLicenseNumber";
            gridViewTextBoxColumn3.Width = 72;
            gridViewTextBoxColumn4.EnableExpressionEditor = false;
            gridViewTextBoxColumn4.FieldName = "ShipperNumber";
            gridViewTextBoxColumn4.HeaderText = "ShipperNumber";
            gridViewTextBoxColumn4.Name = "ShipperNumber";
            gridViewTextBoxColumn4.Width = 72;
            gridViewTextBoxColumn5.EnableExpressionEditor = false;
            gridViewTextBoxColumn5.FieldName = "ShipperName";
            gridViewTextBoxColumn5.HeaderText = "ShipperName";
            gridViewTextBoxColumn5.Name = "ShipperName";
            gridViewTextBoxColumn5.Width = 72;
            gridViewTextBoxColumn6.EnableExpressionEditor = false;
            gridViewTextBoxColumn6.FieldName = "AttentionName";
            gridViewTextBoxColumn6.HeaderText = "AttentionName";
            gridViewTextBoxColumn6.Name = "AttentionName";
            gridViewTextBoxColumn6.Width = 60;
            gridViewCommandColumn1.DefaultText = "Usuń";
            gridViewCommandColumn1.EnableExpressionEditor = false;
            gridViewCommandColumn1.FieldName = "Usuń";
            gridViewCommandColumn1.HeaderText = "Usuń";
            gridViewCommandColumn1.Name = "Usuń";
            gridViewCommandColumn1.UseDefaultText = true;
            gridViewCommandColumn1.Width = 52;
            gridViewCommandColumn1.WrapText = true;
            this.radGridUzytkownicy.MasterTemplate.Columns.Add(gridViewDecimalColumn1);
            this.radGridUzytkownicy.MasterTemplate.Columns.Add(gridViewDecimalColumn2);
            this.radGridUzytkownicy.MasterTemplate.Columns.Add(gridViewComboBoxColumn1);
            this.radGridUzytkownicy.MasterTemplate.Columns.Add(gridViewTextBoxColumn1);
            this.radGridUzytkownicy.MasterTemplate.Columns.Add(gridViewTextBoxColumn2);
            this.radGridUzytkownicy.MasterTemplate.Columns.Add(gridViewTextBoxColumn3);
            this.radGridUzytkownicy.MasterTemplate.Columns.Add(gridViewTextBoxColumn4);
            this.radGridUzytkownicy.MasterTemplate.Columns.Add(gridViewTextBoxColumn5);
            this.radGridUzytkownicy.MasterTemplate.Columns.Add(gridViewTextBoxColumn6);
            this.radGridUzytkownicy.MasterTemplate.Columns.Add(gridViewCommandColumn1);
            this.radGridUzytkownicy.Name = "radGridUzytkownicy";
            this.radGridUzytkownicy.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.radGridUzytkownicy.Size = new System.Drawing.Size(699, 240);
            this.radGridUzytkownicy.TabIndex = 0;
            this.radGridUzytkownicy.Text = "radGridView1";
            this.radGridUzytkownicy.CellEndEdit += new Telerik.WinControls.UI.GridViewCellEventHandler(this.radGridUzytkownicy_CellEndEdit);
            this.radGridUzytkownicy.UserAddingRow += new Telerik.WinControls.UI.GridViewRowCancelEventHandler(this.radGridUzytkownicy_UserAddingRow);
            this.radGridUzytkownicy.UserAddedRow += new Telerik.WinControls.UI.GridViewRowEventHandler(this.radGridUzytkownicy_UserAddedRow);
            this.radGridUzytkownicy.CellClick += new Telerik.WinControls.UI.GridViewCellEventHandler(this.MasterTemplate_CellClick);
            this.radGridUzytkownicy.CommandCellClick += new Telerik.WinControls.UI.CommandCellClickEventHandler(this.radGridUzytkownicy_CommandCellClick);
            this.radGridUzytkownicy.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.radGridUzytkownicy_PreviewKeyDown);
            // 
            // ctrUzytkownicyUPS
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.radGridUzytkownicy);
            this.Name = "ctrUzytkownicyUPS";
            this.Size = new System.Drawing.Size(699, 240);
            ((System.ComponentModel.ISupportInitialize)(this.radGridUzytkownicy.MasterTemplate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radGridUzytkownicy)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
        
    }
}

namespace i_KurierUPS
{
    partial class ctrPaczkiUPS
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.radPanel1 = new Telerik.WinControls.UI.RadPanel();
            this.radLabel15 = new Telerik.WinControls.UI.RadLabel();
            this.radMaskedWagaWymiarowa = new Telerik.WinControls.UI.RadMaskedEditBox();
            this.radLabel16 = new Telerik.WinControls.UI.RadLabel();
            this.radCBWymiary = new Telerik.WinControls.UI.RadCheckBox();
            this.radGBWymiary = new Telerik.WinControls.UI.RadGroupBox();
            this.radLabel4 = new Telerik.WinControls.UI.RadLabel();
            this.radLabel8 = new Telerik.WinControls.UI.RadLabel();
            this.radLabel7 = new Telerik.WinControls.UI.RadLabel();
            this.radMaskedDlugosc = new Telerik.WinControls.UI.RadMaskedEditBox();
            this.radMaskedSzerokosc = new Telerik.WinControls.UI.RadMaskedEditBox();
            this.radMaskedWysokosc = new Telerik.WinControls.UI.RadMaskedEditBox();
            this.radLabel5 = new Telerik.WinControls.UI.RadLabel();
            this.radLabel6 = new Telerik.WinControls.UI.RadLabel();
            this.radLabel9 = new Telerik.WinControls.UI.RadLabel();
            this.radLabel14 = new Telerik.WinControls.UI.RadLabel();
            this.radCheckDodatkowa = new Telerik.WinControls.UI.RadCheckBox();
            this.radCheckDuza = new Telerik.WinControls.UI.RadCheckBox();
            this.radLabel2 = new Telerik.WinControls.UI.RadLabel();
            this.radMaskedSztukiNaPalecie = new Telerik.WinControls.UI.RadMaskedEditBox();
            this.radMaskedWartosc = new Telerik.WinControls.UI.RadMaskedEditBox();
            this.radLabel11 = new Telerik.WinControls.UI.RadLabel();
            this.radLabel10 = new Telerik.WinControls.UI.RadLabel();
            this.radLabel13 = new Telerik.WinControls.UI.RadLabel();
            this.radMaskedWaga = new Telerik.WinControls.UI.RadMaskedEditBox();
            this.radLiczbaPaczek = new Telerik.WinControls.UI.RadSpinEditor();
            this.radLabel12 = new Telerik.WinControls.UI.RadLabel();
            this.radLabel1 = new Telerik.WinControls.UI.RadLabel();
            this.radDDLOpakowania = new Telerik.WinControls.UI.RadDropDownList();
            ((System.ComponentModel.ISupportInitialize)(this.radPanel1)).BeginInit();
            this.radPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel15)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radMaskedWagaWymiarowa)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel16)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radCBWymiary)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radGBWymiary)).BeginInit();
            this.radGBWymiary.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radMaskedDlugosc)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radMaskedSzerokosc)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radMaskedWysokosc)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel14)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radCheckDodatkowa)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radCheckDuza)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radMaskedSztukiNaPalecie)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radMaskedWartosc)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel11)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel13)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radMaskedWaga)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLiczbaPaczek)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel12)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radDDLOpakowania)).BeginInit();
            this.SuspendLayout();
            // 
            // radPanel1
            // 
            this.radPanel1.Controls.Add(this.radLabel15);
            this.radPanel1.Controls.Add(this.radMaskedWagaWymiarowa);
            this.radPanel1.Controls.Add(this.radLabel16);
            this.radPanel1.Controls.Add(this.radCBWymiary);
            this.radPanel1.Controls.Add(this.radGBWymiary);
            this.radPanel1.Controls.Add(this.radLabel14);
            this.radPanel1.Controls.Add(this.radCheckDodatkowa);
            this.radPanel1.Controls.Add(this.radCheckDuza);
            this.radPanel1.Controls.Add(this.radLabel2);
            this.radPanel1.Controls.Add(this.radMaskedSztukiNaPalecie);
            this.radPanel1.Controls.Add(this.radMaskedWartosc);
            this.radPanel1.Controls.Add(this.radLabel11);
            this.radPanel1.Controls.Add(this.radLabel10);
            this.radPanel1.Controls.Add(this.radLabel13);
            this.radPanel1.Controls.Add(this.radMaskedWaga);
            this.radPanel1.Controls.Add(this.radLiczbaPaczek);
            this.radPanel1.Controls.Add(this.radLabel12);
            this.radPanel1.Controls.Add(this.radLabel1);
            this.radPanel1.Controls.Add(this.radDDLOpakowania);
            this.radPanel1.Location = new System.Drawing.Point(0, 0);
            this.radPanel1.Name = "radPanel1";
            this.radPanel1.Size = new System.Drawing.Size(516, 120);
            this.radPanel1.TabIndex = 0;
            // 
            // radLabel15
            // 
            this.radLabel15.Location = new System.Drawing.Point(182, 72);
            this.radLabel15.Name = "radLabel15";
            this.radLabel15.Size = new System.Drawing.Size(18, 18);
            this.radLabel15.TabIndex = 51;
            this.radLabel15.Text = "kg";
            // 
            // radMaskedWagaWymiarowa
            // 
            this.radMaskedWagaWymiarowa.Location = new System.Drawing.Point(129, 70);
            this.radMaskedWagaWymiarowa.Mask = "N2";
            this.radMaskedWagaWymiarowa.MaskType = Telerik.WinControls.UI.MaskType.Numeric;
            this.radMaskedWagaWymiarowa.Name = "radMaskedWagaWymiarowa";
            this.radMaskedWagaWymiarowa.Size = new System.Drawing.Size(47, 20);
            this.radMaskedWagaWymiarowa.TabIndex = 53;
            this.radMaskedWagaWymiarowa.TabStop = false;
            this.radMaskedWagaWymiarowa.Text = "0,00";
            this.radMaskedWagaWymiarowa.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // radLabel16
            // 
            this.radLabel16.Location = new System.Drawing.Point(8, 71);
            this.radLabel16.Name = "radLabel16";
            this.radLabel16.Size = new System.Drawing.Size(116, 18);
            this.radLabel16.TabIndex = 52;
            this.radLabel16.Text = "Całkowita waga wym.:";
            // 
            // radCBWymiary
            // 
            this.radCBWymiary.Location = new System.Drawing.Point(283, 24);
            this.radCBWymiary.Name = "radCBWymiary";
            this.radCBWymiary.Size = new System.Drawing.Size(93, 18);
            this.radCBWymiary.TabIndex = 55;
            this.radCBWymiary.Text = "Podaj wymiary";
            this.radCBWymiary.ToggleStateChanged += new Telerik.WinControls.UI.StateChangedEventHandler(this.radCBWymiary_ToggleStateChanged);
            // 
            // radGBWymiary
            // 
            this.radGBWymiary.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.radGBWymiary.Controls.Add(this.radLabel4);
            this.radGBWymiary.Controls.Add(this.radLabel8);
            this.radGBWymiary.Controls.Add(this.radLabel7);
            this.radGBWymiary.Controls.Add(this.radMaskedDlugosc);
            this.radGBWymiary.Controls.Add(this.radMaskedSzerokosc);
            this.radGBWymiary.Controls.Add(this.radMaskedWysokosc);
            this.radGBWymiary.Controls.Add(this.radLabel5);
            this.radGBWymiary.Controls.Add(this.radLabel6);
            this.radGBWymiary.Controls.Add(this.radLabel9);
            this.radGBWymiary.HeaderText = "";
            this.radGBWymiary.Location = new System.Drawing.Point(275, 31);
            this.radGBWymiary.Name = "radGBWymiary";
            this.radGBWymiary.Size = new System.Drawing.Size(228, 60);
            this.radGBWymiary.TabIndex = 54;
            this.radGBWymiary.Visible = false;
            // 
            // radLabel4
            // 
            this.radLabel4.Location = new System.Drawing.Point(14, 12);
            this.radLabel4.Name = "radLabel4";
            this.radLabel4.Size = new System.Drawing.Size(49, 18);
            this.radLabel4.TabIndex = 37;
            this.radLabel4.Text = "Długość:";
            // 
            // radLabel8
            // 
            this.radLabel8.Location = new System.Drawing.Point(131, 31);
            this.radLabel8.Name = "radLabel8";
            this.radLabel8.Size = new System.Drawing.Size(11, 18);
            this.radLabel8.TabIndex = 41;
            this.radLabel8.Text = "x";
            // 
            // radLabel7
            // 
            this.radLabel7.Location = new System.Drawing.Point(67, 31);
            this.radLabel7.Name = "radLabel7";
            this.radLabel7.Size = new System.Drawing.Size(11, 18);
            this.radLabel7.TabIndex = 40;
            this.radLabel7.Text = "x";
            // 
            // radMaskedDlugosc
            // 
            this.radMaskedDlugosc.Location = new System.Drawing.Point(15, 30);
            this.radMaskedDlugosc.MaskType = Telerik.WinControls.UI.MaskType.Numeric;
            this.radMaskedDlugosc.Name = "radMaskedDlugosc";
            this.radMaskedDlugosc.Size = new System.Drawing.Size(50, 20);
            this.radMaskedDlugosc.TabIndex = 34;
            this.radMaskedDlugosc.TabStop = false;
            this.radMaskedDlugosc.Text = "0";
            this.radMaskedDlugosc.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // radMaskedSzerokosc
            // 
            this.radMaskedSzerokosc.Location = new System.Drawing.Point(80, 30);
            this.radMaskedSzerokosc.MaskType = Telerik.WinControls.UI.MaskType.Numeric;
            this.radMaskedSzerokosc.Name = "radMaskedSzerokosc";
            this.radMaskedSzerokosc.Size = new System.Drawing.Size(50, 20);
            this.radMaskedSzerokosc.TabIndex = 35;
            this.radMaskedSzerokosc.TabStop = false;
            this.radMaskedSzerokosc.Text = "0";
            this.radMaskedSzerokosc.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // radMaskedWysokosc
            // 
            this.radMaskedWysokosc.Location = new System.Drawing.Point(145, 30);
            this.radMaskedWysokosc.MaskType = Telerik.WinControls.UI.MaskType.Numeric;
            this.radMaskedWysokosc.Name = "radMaskedWysokosc";
            this.radMaskedWysokosc.Size = new System.Drawing.Size(50, 20);
            this.radMaskedWysokosc.TabIndex = 36;
            this.radMaskedWysokosc.TabStop = false;
            this.radMaskedWysokosc.Text = "0";
            this.radMaskedWysokosc.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // radLabel5
            // 
            this.radLabel5.Location = new System.Drawing.Point(77, 12);
            this.radLabel5.Name = "radLabel5";
            this.radLabel5.Size = new System.Drawing.Size(59, 18);
            this.radLabel5.TabIndex = 38;
            this.radLabel5.Text = "Szerokość:";
            // 
            // radLabel6
            // 
            this.radLabel6.Location = new System.Drawing.Point(142, 12);
            this.radLabel6.Name = "radLabel6";
            this.radLabel6.Size = new System.Drawing.Size(58, 18);
            this.radLabel6.TabIndex = 39;
            this.radLabel6.Text = "Wysokość:";
            // 
            // radLabel9
            // 
            this.radLabel9.Location = new System.Drawing.Point(199, 31);
            this.radLabel9.Name = "radLabel9";
            this.radLabel9.Size = new System.Drawing.Size(21, 18);
            this.radLabel9.TabIndex = 42;
            this.radLabel9.Text = "cm";
            // 
            // radLabel14
            // 
            this.radLabel14.Location = new System.Drawing.Point(15, 48);
            this.radLabel14.Name = "radLabel14";
            this.radLabel14.Size = new System.Drawing.Size(84, 18);
            this.radLabel14.TabIndex = 50;
            this.radLabel14.Text = "Waga przesyłki:";
            // 
            // radCheckDodatkowa
            // 
            this.radCheckDodatkowa.Location = new System.Drawing.Point(368, 95);
            this.radCheckDodatkowa.Name = "radCheckDodatkowa";
            this.radCheckDodatkowa.Size = new System.Drawing.Size(120, 18);
            this.radCheckDodatkowa.TabIndex = 49;
            this.radCheckDodatkowa.Text = "Dodatkowa obsługa";
            // 
            // radCheckDuza
            // 
            this.radCheckDuza.Location = new System.Drawing.Point(283, 95);
            this.radCheckDuza.Name = "radCheckDuza";
            this.radCheckDuza.Size = new System.Drawing.Size(83, 18);
            this.radCheckDuza.TabIndex = 48;
            this.radCheckDuza.Text = "Duża paczka";
            // 
            // radLabel2
            // 
            this.radLabel2.Location = new System.Drawing.Point(206, 95);
            this.radLabel2.Name = "radLabel2";
            this.radLabel2.Size = new System.Drawing.Size(26, 18);
            this.radLabel2.TabIndex = 47;
            this.radLabel2.Text = "PLN";
            // 
            // radMaskedSztukiNaPalecie
            // 
            this.radMaskedSztukiNaPalecie.Location = new System.Drawing.Point(243, 24);
            this.radMaskedSztukiNaPalecie.MaskType = Telerik.WinControls.UI.MaskType.Numeric;
            this.radMaskedSztukiNaPalecie.Name = "radMaskedSztukiNaPalecie";
            this.radMaskedSztukiNaPalecie.Size = new System.Drawing.Size(21, 20);
            this.radMaskedSztukiNaPalecie.TabIndex = 46;
            this.radMaskedSztukiNaPalecie.TabStop = false;
            this.radMaskedSztukiNaPalecie.Text = "0";
            this.radMaskedSztukiNaPalecie.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // radMaskedWartosc
            // 
            this.radMaskedWartosc.Location = new System.Drawing.Point(129, 93);
            this.radMaskedWartosc.Mask = "n2";
            this.radMaskedWartosc.MaskType = Telerik.WinControls.UI.MaskType.Numeric;
            this.radMaskedWartosc.Name = "radMaskedWartosc";
            this.radMaskedWartosc.Size = new System.Drawing.Size(70, 20);
            this.radMaskedWartosc.TabIndex = 45;
            this.radMaskedWartosc.TabStop = false;
            this.radMaskedWartosc.Text = "0,00";
            this.radMaskedWartosc.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // radLabel11
            // 
            this.radLabel11.Location = new System.Drawing.Point(151, 26);
            this.radLabel11.Name = "radLabel11";
            this.radLabel11.Size = new System.Drawing.Size(89, 18);
            this.radLabel11.TabIndex = 44;
            this.radLabel11.Text = "Sztuk na palecie:";
            // 
            // radLabel10
            // 
            this.radLabel10.Location = new System.Drawing.Point(8, 95);
            this.radLabel10.Name = "radLabel10";
            this.radLabel10.Size = new System.Drawing.Size(115, 18);
            this.radLabel10.TabIndex = 43;
            this.radLabel10.Text = "Deklarowana wartość:";
            // 
            // radLabel13
            // 
            this.radLabel13.Location = new System.Drawing.Point(143, 49);
            this.radLabel13.Name = "radLabel13";
            this.radLabel13.Size = new System.Drawing.Size(18, 18);
            this.radLabel13.TabIndex = 32;
            this.radLabel13.Text = "kg";
            // 
            // radMaskedWaga
            // 
            this.radMaskedWaga.Location = new System.Drawing.Point(100, 47);
            this.radMaskedWaga.Mask = "N2";
            this.radMaskedWaga.MaskType = Telerik.WinControls.UI.MaskType.Numeric;
            this.radMaskedWaga.Name = "radMaskedWaga";
            this.radMaskedWaga.Size = new System.Drawing.Size(40, 20);
            this.radMaskedWaga.TabIndex = 31;
            this.radMaskedWaga.TabStop = false;
            this.radMaskedWaga.Text = "0,00";
            this.radMaskedWaga.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // radLiczbaPaczek
            // 
            this.radLiczbaPaczek.Location = new System.Drawing.Point(100, 24);
            this.radLiczbaPaczek.Maximum = new decimal(new int[] {
            20,
            0,
            0,
            0});
            this.radLiczbaPaczek.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.radLiczbaPaczek.Name = "radLiczbaPaczek";
            this.radLiczbaPaczek.Size = new System.Drawing.Size(43, 20);
            this.radLiczbaPaczek.TabIndex = 29;
            this.radLiczbaPaczek.TabStop = false;
            this.radLiczbaPaczek.TextAlignment = System.Windows.Forms.HorizontalAlignment.Right;
            this.radLiczbaPaczek.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.radLiczbaPaczek.ValueChanged += new System.EventHandler(this.radLiczbaPaczek_ValueChanged);
            // 
            // radLabel12
            // 
            this.radLabel12.Location = new System.Drawing.Point(22, 26);
            this.radLabel12.Name = "radLabel12";
            this.radLabel12.Size = new System.Drawing.Size(77, 18);
            this.radLabel12.TabIndex = 28;
            this.radLabel12.Text = "Liczba paczek:";
            // 
            // radLabel1
            // 
            this.radLabel1.Location = new System.Drawing.Point(1, 3);
            this.radLabel1.Name = "radLabel1";
            this.radLabel1.Size = new System.Drawing.Size(90, 18);
            this.radLabel1.TabIndex = 5;
            this.radLabel1.Text = "Typ opakowania:";
            // 
            // radDDLOpakowania
            // 
            this.radDDLOpakowania.DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDownList;
            this.radDDLOpakowania.Location = new System.Drawing.Point(100, 1);
            this.radDDLOpakowania.Name = "radDDLOpakowania";
            this.radDDLOpakowania.Size = new System.Drawing.Size(200, 20);
            this.radDDLOpakowania.TabIndex = 4;
            this.radDDLOpakowania.Text = "radDropDownList1";
            this.radDDLOpakowania.SelectedIndexChanged += new Telerik.WinControls.UI.Data.PositionChangedEventHandler(this.radDDLOpakowania_SelectedIndexChanged);
            this.radDDLOpakowania.Click += new System.EventHandler(this.radDDLOpakowania_Click);
            // 
            // ctrPaczkiUPS
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.radPanel1);
            this.Name = "ctrPaczkiUPS";
            this.Size = new System.Drawing.Size(516, 120);
            this.Load += new System.EventHandler(this.ctrPaczkiUPS_Load);
            ((System.ComponentModel.ISupportInitialize)(this.radPanel1)).EndInit();
            this.radPanel1.ResumeLayout(false);
            this.radPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel15)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radMaskedWagaWymiarowa)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel16)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radCBWymiary)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radGBWymiary)).EndInit();
            this.radGBWymiary.ResumeLayout(false);
            this.radGBWymiary.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radMaskedDlugosc)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radMaskedSzerokosc)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radMaskedWysokosc)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel14)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radCheckDodatkowa)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radCheckDuza)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radMaskedSztukiNaPalecie)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radMaskedWartosc)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel11)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel13)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radMaskedWaga)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLiczbaPaczek)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel12)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radDDLOpakowania)).EndInit();
            this.ResumeLayout(false);

        }

        private Telerik.WinControls.UI.RadPanel radPanel1;
        private Telerik.WinControls.UI.RadLabel radLabel1;
        private Telerik.WinControls.UI.RadDropDownList radDDLOpakowania;
        private Telerik.WinControls.UI.RadSpinEditor radLiczbaPaczek;
        private Telerik.WinControls.UI.RadLabel radLabel12;
        private Telerik.WinControls.UI.RadLabel radLabel2;
        private Telerik.WinControls.UI.RadMaskedEditBox radMaskedSztukiNaPalecie;
        private Telerik.WinControls.UI.RadMaskedEditBox radMaskedWartosc;
        private Telerik.WinControls.UI.RadLabel radLabel11;
        private Telerik.WinControls.UI.RadLabel radLabel10;
        private Telerik.WinControls.UI.RadLabel radLabel9;
        private Telerik.WinControls.UI.RadLabel radLabel8;
        private Telerik.WinControls.UI.RadLabel radLabel7;
        private Telerik.WinControls.UI.RadLabel radLabel6;
        private Telerik.WinControls.UI.RadLabel radLabel5;
        private Telerik.WinControls.UI.RadLabel radLabel4;
        private Telerik.WinControls.UI.RadMaskedEditBox radMaskedWysokosc;
        private Telerik.WinControls.UI.RadMaskedEditBox radMaskedSzerokosc;
        private Telerik.WinControls.UI.RadMaskedEditBox radMaskedDlugosc;
        private Telerik.WinControls.UI.RadLabel radLabel13;
        private Telerik.WinControls.UI.RadMaskedEditBox radMaskedWaga;
        private Telerik.WinControls.UI.RadCheckBox radCheckDodatkowa;
        private Telerik.WinControls.UI.RadCheckBox radCheckDuza;
        private Telerik.WinControls.UI.RadLabel radLabel14;
        private Telerik.WinControls.UI.RadCheckBox radCBWymiary;
        private Telerik.WinControls.UI.RadGroupBox radGBWymiary;
        private Telerik.WinControls.UI.RadLabel radLabel15;
        private Telerik.WinControls.UI.RadMaskedEditBox radMaskedWagaWymiarowa;
        private Telerik.WinControls.UI.RadLabel radLabel16;
    }
}

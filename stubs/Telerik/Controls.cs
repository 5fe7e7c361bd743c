// Stand-in for Telerik UI for WinForms: the message box, enums and simple editors that
// i_KurierUPS uses, built on the standard WinForms controls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;
using Telerik.WinControls.Enumerations;
using Telerik.WinControls.UI.Data;

namespace Telerik.WinControls
{
	public enum ElementVisibility { Visible, Hidden, Collapsed }
	public enum RadDropDownStyle { DropDown, DropDownList }
	public enum RadMessageIcon { Info, Error }

	public static class RadMessageBox
	{
		public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, RadMessageIcon icon)
		{
			// Shows the plain WinForms MessageBox rather than Telerik's own themed dialog form.
			return MessageBox.Show(text, caption, buttons, icon == RadMessageIcon.Error ? MessageBoxIcon.Error : MessageBoxIcon.Information);
		}
	}
}

namespace Telerik.WinControls.Enumerations
{
	public enum ToggleState { Off, On, Indeterminate }
}

namespace Telerik.WinControls.UI.Data
{
	public class PositionChangedEventArgs : EventArgs
	{
		public PositionChangedEventArgs(int position) { Position = position; }
		public int Position { get; private set; }
	}
	public delegate void PositionChangedEventHandler(object sender, PositionChangedEventArgs e);
}

namespace Telerik.WinControls.UI
{
	public enum MaskType { None, Standard, Numeric }

	public class RadPanel : Panel, ISupportInitialize
	{
		public RadPanel() { BorderStyle = BorderStyle.FixedSingle; PanelElement = new RadPanelElement(this); }
		public RadPanelElement PanelElement { get; private set; }
		public void BeginInit() { }
		public void EndInit() { }
	}

	public class RadPanelElement
	{
		internal RadPanelElement(Panel p) { PanelBorder = new BorderPrimitive(p); }
		public BorderPrimitive PanelBorder { get; private set; }
	}

	public class BorderPrimitive
	{
		readonly Panel p;
		internal BorderPrimitive(Panel p) { this.p = p; }
		public ElementVisibility Visibility
		{
			// Hidden and Collapsed both remove the border in this stub, and both read back as
			// Collapsed, whereas Telerik keeps and returns the value that was set.
			get { return p.BorderStyle == BorderStyle.None ? ElementVisibility.Collapsed : ElementVisibility.Visible; }
			set { p.BorderStyle = value == ElementVisibility.Visible ? BorderStyle.FixedSingle : BorderStyle.None; }
		}
	}

	public class RadLabel : Label, ISupportInitialize
	{
		public RadLabel() { AutoSize = true; }
		public void BeginInit() { }
		public void EndInit() { }
	}

	public class RadGroupBox : GroupBox, ISupportInitialize
	{
		public string HeaderText { get { return Text; } set { Text = value; } }
		public void BeginInit() { }
		public void EndInit() { }
	}

	public class StateChangedEventArgs : EventArgs
	{
		public StateChangedEventArgs(ToggleState state) { ToggleState = state; }
		public ToggleState ToggleState { get; private set; }
	}
	public delegate void StateChangedEventHandler(object sender, StateChangedEventArgs args);

	public class RadCheckBox : CheckBox, ISupportInitialize
	{
		public event StateChangedEventHandler ToggleStateChanged;
		// A handler that sets Checked again gets a nested ToggleStateChanged, as in Telerik.
		protected override void OnCheckedChanged(EventArgs e)
		{
			base.OnCheckedChanged(e);
			// Only On or Off is reported, taken from Checked, so a three-state box never reports
			// Indeterminate here, unlike Telerik's RadCheckBox.
			if (ToggleStateChanged != null) ToggleStateChanged(this, new StateChangedEventArgs(Checked ? ToggleState.On : ToggleState.Off));
		}
		public void BeginInit() { }
		public void EndInit() { }
	}

	public class RadSpinEditor : NumericUpDown
	{
		// Out-of-range values are clamped instead of throwing.
		public new decimal Value
		{
			get { return base.Value; }
			set { base.Value = Math.Max(Minimum, Math.Min(Maximum, value)); }
		}
		// Mono's NumericUpDown draws right-aligned text out of sight, so the alignment is only kept.
		public HorizontalAlignment TextAlignment { get; set; }
	}

	/// <summary>Numeric box: Value is a decimal shown with Mask ("N2"; none = whole number) in the current culture.</summary>
	public class RadMaskedEditBox : TextBox, ISupportInitialize
	{
		public string Mask { get; set; }
		public MaskType MaskType { get; set; }
		string Fmt { get { return string.IsNullOrEmpty(Mask) ? "n0" : Mask; } }
		public object Value
		{
			get
			{
				decimal d;
				decimal.TryParse(Text, NumberStyles.Number, CultureInfo.CurrentCulture, out d);
				return decimal.Parse(d.ToString(Fmt), NumberStyles.Number);
			}
			set { Text = Convert.ToDecimal(value).ToString(Fmt); }
		}
		protected override void OnLeave(EventArgs e) { Value = Value; base.OnLeave(e); }
		public void BeginInit() { }
		public void EndInit() { }
	}

	public class RadListDataItem
	{
		public RadListDataItem(string text, object value) { Text = text; Value = value; }
		public string Text { get; set; }
		public object Value { get; set; }
		public override string ToString() { return Text; }
	}

	/// <summary>Drop-down list over a ComboBox; items are read from DataSource by DisplayMember/ValueMember.</summary>
	public class RadDropDownList : UserControl, ISupportInitialize
	{
		readonly ComboBox cb = new ComboBox { Dock = DockStyle.Fill, DropDownStyle = ComboBoxStyle.DropDownList };
		object ds;
		string dm = "", vm = "";
		bool filling;

		public RadDropDownList()
		{
			Items = new List<RadListDataItem>();
			Controls.Add(cb);
			Height = cb.Height;
			cb.SelectedIndexChanged += (s, e) => { if (!filling && SelectedIndexChanged != null) SelectedIndexChanged(this, new PositionChangedEventArgs(cb.SelectedIndex)); };
			cb.Click += (s, e) => OnClick(e);
		}

		public event PositionChangedEventHandler SelectedIndexChanged;
		/// <summary>
		/// This is a plain list, so adding or removing items after binding does not change what the
		/// combo shows, unlike Telerik, whose Items collection updates the control; only Fill
		/// refills the inner combo.
		/// </summary>
		public List<RadListDataItem> Items { get; private set; }
		public RadDropDownStyle DropDownStyle
		{
			get { return cb.DropDownStyle == ComboBoxStyle.DropDownList ? RadDropDownStyle.DropDownList : RadDropDownStyle.DropDown; }
			set { cb.DropDownStyle = value == RadDropDownStyle.DropDownList ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown; }
		}
		public object DataSource { get { return ds; } set { ds = value; Fill(); } }
		public string DisplayMember { get { return dm; } set { dm = value ?? ""; Fill(); } }
		public string ValueMember { get { return vm; } set { vm = value ?? ""; Fill(); } }
		public int SelectedIndex { get { return cb.SelectedIndex; } set { cb.SelectedIndex = value; } }
		public RadListDataItem SelectedItem { get { return cb.SelectedItem as RadListDataItem; } }
		// Setting a value that no item has leaves the selection as it is.
		public object SelectedValue
		{
			get { return SelectedItem == null ? null : SelectedItem.Value; }
			set
			{
				int i = Items.FindIndex(it => Convert.ToString(it.Value) == Convert.ToString(value));
				if (i >= 0) SelectedIndex = i;
			}
		}

		// Rebinding selects the first item and raises SelectedIndexChanged once.
		void Fill()
		{
			filling = true;
			Items.Clear();
			cb.Items.Clear();
			IList list = ds is IListSource ? ((IListSource)ds).GetList() : ds as IList;
			if (list != null)
				foreach (object o in list) Items.Add(new RadListDataItem(Convert.ToString(Member(o, dm)), Member(o, vm)));
			cb.Items.AddRange(Items.ToArray());
			filling = false;
			if (Items.Count > 0) cb.SelectedIndex = 0;
		}

		internal static object Member(object o, string name)
		{
			PropertyDescriptor p = name == "" ? null : TypeDescriptor.GetProperties(o).Find(name, true);
			return p == null ? o : p.GetValue(o);
		}

		public void BeginInit() { }
		public void EndInit() { }
	}
}

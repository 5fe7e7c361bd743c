// Stand-in for Telerik UI for WinForms: RadGridView, as i_KurierUPS uses it, over an inner
// DataGridView (the control's only child). Row 0 of the inner grid is Telerik's "new row"
// (RowIndex -1); the rows after it are the bound DataTable's rows (RowIndex = row - 1).
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace Telerik.WinControls.UI
{
	public enum GridViewAutoSizeColumnsMode { None, Fill }

	public abstract class GridViewDataColumn
	{
		internal readonly DataGridViewColumn Col;
		/// <summary>
		/// Every column is made not sortable, so a header click never sorts in this stub, whereas
		/// Telerik's grid sorts on a header click by default.
		/// </summary>
		protected GridViewDataColumn(DataGridViewColumn col) { Col = col; col.SortMode = DataGridViewColumnSortMode.NotSortable; }
		public string Name { get { return Col.Name; } set { Col.Name = value; } }
		public string FieldName { get; set; }
		public string HeaderText { get { return Col.HeaderText; } set { Col.HeaderText = value; } }
		public int Width { get { return Col.Width; } set { Col.Width = value; Col.FillWeight = value; } }
		public bool IsVisible { get { return Col.Visible; } set { Col.Visible = value; } }
		public bool WrapText
		{
			get { return Col.DefaultCellStyle.WrapMode == DataGridViewTriState.True; }
			set { Col.DefaultCellStyle.WrapMode = value ? DataGridViewTriState.True : DataGridViewTriState.False; }
		}
		public bool EnableExpressionEditor { get; set; }
	}

	public class GridViewTextBoxColumn : GridViewDataColumn { public GridViewTextBoxColumn() : base(new DataGridViewTextBoxColumn()) { } }

	public class GridViewDecimalColumn : GridViewDataColumn
	{
		public GridViewDecimalColumn() : base(new DataGridViewTextBoxColumn()) { Col.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight; }
	}

	/// <summary>The list's DisplayMember texts are the items, so a cell's Value is the display text.</summary>
	public class GridViewComboBoxColumn : GridViewDataColumn
	{
		object ds;
		string dm = "";
		public GridViewComboBoxColumn() : base(new DataGridViewComboBoxColumn()) { }
		public object DataSource { get { return ds; } set { ds = value; Fill(); } }
		public string DisplayMember { get { return dm; } set { dm = value ?? ""; Fill(); } }
		internal void Fill()
		{
			var nowe = new List<string>();
			var list = ds is IListSource ? ((IListSource)ds).GetList() : ds as System.Collections.IList;
			if (list != null)
				foreach (object o in list) Add(nowe, Convert.ToString(RadDropDownList.Member(o, dm)));
			// Values already in the grid stay valid even when the list lacks them.
			if (Col.DataGridView != null)
				foreach (DataGridViewRow r in Col.DataGridView.Rows) Add(nowe, r.Cells[Col.Index].Value as string);
			var items = ((DataGridViewComboBoxColumn)Col).Items;
			if (items.Cast<object>().Select(Convert.ToString).SequenceEqual(nowe)) return;
			// Mono's combo editor fails when its items change under it, so an open one is closed first.
			var g = Col.DataGridView;
			if (g != null && g.IsCurrentCellInEditMode && g.CurrentCell.ColumnIndex == Col.Index) g.EndEdit();
			items.Clear();
			foreach (string s in nowe) items.Add(s);
		}
		static void Add(List<string> nowe, string s)
		{
			if (!string.IsNullOrEmpty(s) && !nowe.Contains(s)) nowe.Add(s);
		}
	}

	/// <summary>Button column; a click on a stored row's button raises RadGridView.CommandCellClick.</summary>
	public class GridViewCommandColumn : GridViewDataColumn
	{
		public GridViewCommandColumn() : base(new DataGridViewButtonColumn()) { }
		DataGridViewButtonColumn B { get { return (DataGridViewButtonColumn)Col; } }
		public string DefaultText { get { return B.Text; } set { B.Text = value; } }
		public bool UseDefaultText { get { return B.UseColumnTextForButtonValue; } set { B.UseColumnTextForButtonValue = value; } }
	}

	public class GridViewColumnCollection : Collection<GridViewDataColumn>
	{
		readonly RadGridView g;
		internal GridViewColumnCollection(RadGridView g) { this.g = g; }
		public GridViewDataColumn this[string name] { get { return this.FirstOrDefault(c => c.Name == name); } }
		/// <summary>
		/// Only insertion is copied into the inner grid, so removing or replacing a column changes
		/// this collection alone, unlike Telerik, where the column also leaves the grid.
		/// </summary>
		protected override void InsertItem(int index, GridViewDataColumn item)
		{
			base.InsertItem(index, item);
			g.Grid.Columns.Insert(index, item.Col);
			if (g.Grid.Rows.Count == 0) g.Rebuild();
		}
	}

	public class MasterGridViewTemplate : ISupportInitialize
	{
		readonly RadGridView g;
		internal MasterGridViewTemplate(RadGridView g) { this.g = g; Columns = new GridViewColumnCollection(g); }
		public GridViewColumnCollection Columns { get; private set; }
		/// <summary>
		/// This value is only stored: this stub has no group panel, so dragging a header never
		/// groups rows, whereas Telerik shows a group panel that allows this by default.
		/// </summary>
		public bool AllowDragToGroup { get; set; }
		public GridViewAutoSizeColumnsMode AutoSizeColumnsMode
		{
			get { return g.Grid.AutoSizeColumnsMode == DataGridViewAutoSizeColumnsMode.Fill ? GridViewAutoSizeColumnsMode.Fill : GridViewAutoSizeColumnsMode.None; }
			set { g.Grid.AutoSizeColumnsMode = value == GridViewAutoSizeColumnsMode.Fill ? DataGridViewAutoSizeColumnsMode.Fill : DataGridViewAutoSizeColumnsMode.None; }
		}
		public void BeginInit() { }
		public void EndInit() { }
	}

	public class GridViewCellInfo
	{
		readonly GridViewRowInfo r;
		readonly GridViewDataColumn c;
		internal GridViewCellInfo(GridViewRowInfo r, GridViewDataColumn c) { this.r = r; this.c = c; }
		public object Value { get { return r.Get(c); } set { r.Set(c, value); } }
	}

	public class GridViewCellInfoCollection
	{
		readonly GridViewRowInfo r;
		internal GridViewCellInfoCollection(GridViewRowInfo r) { this.r = r; }
		public GridViewCellInfo this[string name] { get { return new GridViewCellInfo(r, r.G.Columns[name]); } }
	}

	/// <summary>A row: its inner-grid row and/or its DataRow. Stored rows read from the DataRow; an empty cell is null.</summary>
	public class GridViewRowInfo
	{
		internal readonly RadGridView G;
		internal readonly DataGridViewRow Row;
		internal readonly DataRow Data;
		internal GridViewRowInfo(RadGridView g, DataGridViewRow row, DataRow data) { G = g; Row = row; Data = data; Cells = new GridViewCellInfoCollection(this); }
		public GridViewCellInfoCollection Cells { get; private set; }
		bool Bound(GridViewDataColumn c) { return Data != null && Data.Table.Columns.Contains(c.FieldName ?? ""); }
		internal object Get(GridViewDataColumn c)
		{
			if (Bound(c)) return Data[c.FieldName];
			object v = Row == null ? null : Row.Cells[c.Col.Index].Value;
			return v as string == "" ? null : v;
		}
		internal void Set(GridViewDataColumn c, object v)
		{
			if (Row != null) Row.Cells[c.Col.Index].Value = v;
			if (Bound(c)) Data[c.FieldName] = RadGridView.Db(v);
		}
	}

	public class GridViewNewRowInfo : GridViewRowInfo
	{
		internal GridViewNewRowInfo(RadGridView g) : base(g, g.Grid.Rows.Count > 0 ? g.Grid.Rows[0] : null, null) { }
		/// <summary>Discards what was typed into the new row; it is not added.</summary>
		public void CancelAddNewRow() { G.ClearNewRow(true); }
		public bool IsCurrent
		{
			get { return G.Grid.CurrentCell != null && G.Grid.CurrentCell.RowIndex == 0; }
			set { G.SetNewRowCurrent(value); }
		}
	}

	public class GridViewInfo
	{
		readonly RadGridView g;
		internal GridViewInfo(RadGridView g) { this.g = g; }
		public GridViewNewRowInfo TableAddNewRow { get { return new GridViewNewRowInfo(g); } }
	}

	public class GridViewCellEventArgs : EventArgs
	{
		internal GridViewCellEventArgs(GridViewRowInfo row, GridViewDataColumn col, int rowIndex, int colIndex)
		{ Row = row; Column = col; RowIndex = rowIndex; ColumnIndex = colIndex; }
		public GridViewRowInfo Row { get; private set; }
		public GridViewDataColumn Column { get; private set; }
		public int RowIndex { get; private set; }
		public int ColumnIndex { get; private set; }
	}

	public class GridViewRowEventArgs : EventArgs
	{
		internal GridViewRowEventArgs(GridViewRowInfo row) { Row = row; }
		public GridViewRowInfo Row { get; private set; }
	}

	public class GridViewRowCancelEventArgs : CancelEventArgs
	{
		internal GridViewRowCancelEventArgs(GridViewRowInfo row) { Rows = new[] { row }; }
		public GridViewRowInfo[] Rows { get; private set; }
	}

	public delegate void GridViewCellEventHandler(object sender, GridViewCellEventArgs e);
	public delegate void GridViewRowEventHandler(object sender, GridViewRowEventArgs e);
	public delegate void GridViewRowCancelEventHandler(object sender, GridViewRowCancelEventArgs e);
	public delegate void CommandCellClickEventHandler(object sender, GridViewCellEventArgs e);

	/// <summary>
	/// Grid bound to a DataTable. Leaving a filled new row raises UserAddingRow; unless cancelled the row
	/// is added to the DataTable and UserAddedRow follows. A DataSource set from inside a grid event is
	/// shown after that event (BeginInvoke), so handlers may rebind.
	/// </summary>
	public class RadGridView : UserControl, ISupportInitialize
	{
		internal readonly DataGridView Grid = new DataGridView();
		object ds;
		int busy, curRow = -1, curCol = -1;
		bool quiet, pending, discarded;

		public RadGridView()
		{
			MasterTemplate = new MasterGridViewTemplate(this);
			MasterView = new GridViewInfo(this);
			Grid.Dock = DockStyle.Fill;
			Grid.AllowUserToAddRows = false;
			// Users cannot delete rows in this stub, whereas Telerik's grid allows deleting rows
			// by default.
			Grid.AllowUserToDeleteRows = false;
			Grid.DataError += (s, e) => e.ThrowException = false;
			Grid.CellClick += (s, e) => Raise(() => Clicked(e.RowIndex, e.ColumnIndex));
			Grid.CellEndEdit += (s, e) => Raise(() => EndEdit(e.RowIndex, e.ColumnIndex));
			Grid.CurrentCellChanged += (s, e) => CurrentChanged();
			Grid.PreviewKeyDown += (s, e) => OnPreviewKeyDown(e);
			// Enter on the new row commits it, also when there is no other row to move to.
			Grid.KeyDown += (s, e) => { if (e.KeyCode == Keys.Enter && curRow == 0 && !quiet) CommitNewRow(); };
			Controls.Add(Grid);
		}

		public MasterGridViewTemplate MasterTemplate { get; private set; }
		public GridViewInfo MasterView { get; private set; }
		public GridViewColumnCollection Columns { get { return MasterTemplate.Columns; } }
		public GridViewRowInfo CurrentRow { get { return Grid.CurrentRow == null ? null : Info(Grid.CurrentRow.Index); } }
		public object DataSource
		{
			get { return ds; }
			set
			{
				ds = value;
				if (busy == 0) Rebuild();
				else if (!pending) { pending = true; Later(Rebuild); }
			}
		}

		public event GridViewCellEventHandler CellClick, CellEndEdit;
		public event CommandCellClickEventHandler CommandCellClick;
		public event GridViewRowCancelEventHandler UserAddingRow;
		public event GridViewRowEventHandler UserAddedRow;

		/// <summary>
		/// Only a DataTable supplies rows here, so any other DataSource shows just the new row,
		/// unlike Telerik, which binds other lists too.
		/// </summary>
		DataTable Table { get { return ds as DataTable; } }
		internal static object Db(object v) { return v == null || v as string == "" ? DBNull.Value : v; }
		GridViewRowInfo Info(int i) { return i == 0 ? new GridViewNewRowInfo(this) : new GridViewRowInfo(this, Grid.Rows[i], Grid.Rows[i].Tag as DataRow); }
		GridViewCellEventArgs Args(int r, int c)
		{
			return new GridViewCellEventArgs(r >= 0 ? Info(r) : null, c >= 0 ? Columns[c] : null, r > 0 ? r - 1 : -1, c);
		}
		void Raise(Action a) { busy++; try { a(); } finally { busy--; } }
		void Later(Action a) { if (IsHandleCreated) BeginInvoke(a); else a(); }

		internal void Rebuild()
		{
			pending = false;
			quiet = true;
			try
			{
				Grid.Rows.Clear();
				// With no columns nothing is shown, because this stub never builds columns from
				// the DataTable, whereas Telerik's AutoGenerateColumns does so by default.
				if (Grid.Columns.Count == 0) return;
				Grid.Rows.Add();
				Grid.Rows[0].HeaderCell.Value = "*";
				if (Table != null)
					foreach (DataRow dr in Table.Rows)
					{
						if (dr.RowState == DataRowState.Deleted) continue;
						DataGridViewRow row = Grid.Rows[Grid.Rows.Add()];
						row.Tag = dr;
						foreach (GridViewDataColumn c in Columns)
							if (Table.Columns.Contains(c.FieldName ?? "")) row.Cells[c.Col.Index].Value = dr[c.FieldName];
					}
				foreach (GridViewComboBoxColumn c in Columns.OfType<GridViewComboBoxColumn>()) c.Fill();
			}
			finally { quiet = false; }
		}

		void Clicked(int r, int c)
		{
			// A real click has already made the cell current; a programmatic one does it here.
			if (r >= 0 && c >= 0 && Grid.CurrentCell != Grid[c, r] && Grid[c, r].Visible) Grid.CurrentCell = Grid[c, r];
			if (CellClick != null) CellClick(this, Args(r, c));
			if (r > 0 && c >= 0 && Columns[c] is GridViewCommandColumn && CommandCellClick != null) CommandCellClick(this, Args(r, c));
		}

		void EndEdit(int r, int c)
		{
			var info = Info(r);
			if (info.Data != null) info.Set(Columns[c], Grid[c, r].Value);
			if (CellEndEdit != null) CellEndEdit(this, Args(r, c));
		}

		// Leaving the new row commits it; when UserAddingRow cancels, the new row is made current again.
		void CurrentChanged()
		{
			int pr = curRow, pc = curCol;
			curRow = Grid.CurrentCell == null ? -1 : Grid.CurrentCell.RowIndex;
			curCol = Grid.CurrentCell == null ? -1 : Grid.CurrentCell.ColumnIndex;
			if (pr == 0 && curRow != 0 && !quiet && !CommitNewRow()) Later(() => Grid.CurrentCell = Grid[pc, 0]);
		}

		// Returns false when UserAddingRow cancelled, to keep the new row current.
		bool CommitNewRow()
		{
			var row = Info(0);
			if (!Columns.Any(c => !(c is GridViewCommandColumn) && row.Get(c) != null)) return true;
			busy++;
			quiet = true;
			try
			{
				discarded = false;
				var a = new GridViewRowCancelEventArgs(row);
				if (UserAddingRow != null) UserAddingRow(this, a);
				if (discarded) return true;
				if (a.Cancel) return false;
				DataRow dr = Table.NewRow();
				foreach (GridViewDataColumn c in Columns)
					if (Table.Columns.Contains(c.FieldName ?? "")) dr[c.FieldName] = Db(row.Get(c));
				Table.Rows.Add(dr);
				ClearNewRow(false);
				DataSource = ds;
				if (UserAddedRow != null) UserAddedRow(this, new GridViewRowEventArgs(new GridViewRowInfo(this, null, dr)));
				return true;
			}
			finally { quiet = false; busy--; }
		}

		internal void ClearNewRow(bool discard)
		{
			discarded |= discard;
			if (Grid.Rows.Count == 0) return;
			if (IsNewRowEditing()) Grid.CancelEdit();
			foreach (DataGridViewCell cell in Grid.Rows[0].Cells) cell.Value = null;
		}

		bool IsNewRowEditing() { return Grid.IsCurrentCellInEditMode && Grid.CurrentCell.RowIndex == 0; }

		internal void SetNewRowCurrent(bool value)
		{
			if (busy > 0 || Grid.Rows.Count == 0) return;   // while the grid is leaving the row it stops being current anyway
			if (!value) { if (Grid.CurrentCell != null && Grid.CurrentCell.RowIndex == 0) Grid.CurrentCell = null; }
			else Grid.CurrentCell = Grid.Rows[0].Cells.Cast<DataGridViewCell>().FirstOrDefault(x => x.Visible);
		}

		public void BeginInit() { }
		public void EndInit() { }
	}
}

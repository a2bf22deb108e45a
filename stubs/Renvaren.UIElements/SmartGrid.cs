// Stand-in for the third-party grid control (Renvaren.Controls.SmartGrid): an owner-drawn Windows Forms
// table with a header row, text cells, row selection, key navigation, vertical scrolling and a cell
// click event. Only the members that the project calls.
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Renvaren.Drawing;

namespace Renvaren.Controls.SmartGrid
{
    public delegate void CellClickHandler(object sender, CellEventArgs e);

    /// <summary>How AutoResizeColumns sizes the columns (the displayed cells' modes: again as rows come, all rows measured).</summary>
    public enum AutoSizeColumnsMode { None = 1, ColumnHeader = 2, AllCellsExceptHeader = 4, AllCells = 6, DisplayedCellsExceptHeader = 8, DisplayedCells = 10 }

    /// <summary>How AutoResizeRows sizes the rows.</summary>
    public enum AutoSizeRowsMode { None = 1, HeaderRow = 2, AllCellsExceptHeaderRow = 4, AllCells = 6 }

    public class CellEventArgs : EventArgs
    {
        public CellEventArgs(Cell cell) { Cell = cell; }
        public Cell Cell { get; private set; }
    }

    /// <summary>A column: header text, width and alignment of its cells.</summary>
    public class Column
    {
        public Column() { Width = 100; Alignment = Alignment.MiddleLeft; }
        public string Name { get; set; }
        public string HeaderText { get; set; }
        public int Width { get; set; }
        public int MinimumWidth { get; set; }
        /// <summary>Width of its cells and its header's longest word (AutoResizeColumns): its least once headers wrap.</summary>
        internal int m_least;
        /// <summary>Share of the width left over by the other columns (0: none).</summary>
        public float FillWeight { get; set; }
        /// <summary>Name of the Style that draws the header.</summary>
        public string HeaderStyle { get; set; }
        public Alignment Alignment { get; set; }
    }

    /// <summary>A row: its height (0: the grid's) and the text of its cells.</summary>
    public class Row
    {
        internal SmartGrid m_grid;
        public Row() { StringData = new string[0]; }
        public Row(int height, string[] data) { Height = height; StringData = data ?? new string[0]; }
        public int Height { get; set; }
        public string[] StringData { get; set; }
        public int Index { get { return m_grid == null ? -1 : m_grid.Rows.IndexOf(this); } }
    }

    /// <summary>A named font for headers or cells.</summary>
    public class Style
    {
        public string Name { get; set; }
        public Font Font { get; set; }
    }

    /// <summary>One cell: reads and writes the row's text at the column.</summary>
    public class Cell
    {
        internal Cell(Row row, int column) { Row = row; ColumnIndex = column; }
        public Row Row { get; private set; }
        public int ColumnIndex { get; private set; }

        public object Data
        {
            get { return ColumnIndex < Row.StringData.Length ? Row.StringData[ColumnIndex] : null; }
            set
            {
                if (ColumnIndex >= Row.StringData.Length)
                {
                    string[] data = Row.StringData;
                    Array.Resize(ref data, ColumnIndex + 1);
                    Row.StringData = data;
                }
                Row.StringData[ColumnIndex] = value == null ? null : value.ToString();
                if (Row.m_grid != null) Row.m_grid.Invalidate();
            }
        }
    }

    /// <summary>A list that repaints its grid when it changes.</summary>
    public class GridCollection<T> : Collection<T>
    {
        readonly SmartGrid m_grid;
        internal GridCollection(SmartGrid grid) { m_grid = grid; }
        protected override void InsertItem(int index, T item) { base.InsertItem(index, item); m_grid.OnItemsChanged(item, true); }
        protected override void SetItem(int index, T item) { base.SetItem(index, item); m_grid.OnItemsChanged(item, true); }
        protected override void RemoveItem(int index) { T item = this[index]; base.RemoveItem(index); m_grid.OnItemsChanged(item, false); }
        protected override void ClearItems() { base.ClearItems(); m_grid.OnItemsChanged(default(T), false); }
    }

    /// <summary>Cells by row and column.</summary>
    public class CellCollection
    {
        readonly SmartGrid m_grid;
        internal CellCollection(SmartGrid grid) { m_grid = grid; }
        public Cell this[int row, int column] { get { return new Cell(m_grid.Rows[row], column); } }
    }

    /// <summary>The grid control.</summary>
    public class SmartGrid : Control
    {
        readonly GridCollection<Column> m_columns;
        readonly GridCollection<Row> m_rows;
        readonly Collection<Style> m_styles = new Collection<Style>();
        int m_activeRow = -1, m_activeColumn = -1, m_top, m_rowHeight = 20, m_headerHeight = 24, m_wrappedLinesHeight;
        object m_dataSource;
        AutoSizeColumnsMode m_displayedSizing;
        bool m_headersVisible = true;
        BorderStyle m_borderStyle = BorderStyle.FixedSingle;

        public event CellClickHandler CellClick;
        public event EventHandler SelectionChanged;

        public SmartGrid()
        {
            m_columns = new GridCollection<Column>(this);
            m_rows = new GridCollection<Row>(this);
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer
                | ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
            BackgroundColor = SystemColors.Window;
            HeaderBackColor = SystemColors.Control;
            HeaderForeColor = SystemColors.ControlText;
            SelectionBackColor = SystemColors.Highlight;
            SelectionForeColor = SystemColors.HighlightText;
            BorderColor = Color.Gray;
            GridLines = true;
            KeyNavigation = true;
        }

        public GridCollection<Column> Columns { get { return m_columns; } }
        public GridCollection<Row> Rows { get { return m_rows; } }
        public Collection<Style> Styles { get { return m_styles; } }
        public CellCollection Cells { get { return new CellCollection(this); } }

        public bool AllowResize { get; set; }
        public bool FullRowSelect { get; set; }
        public bool KeyNavigation { get; set; }
        public bool GridLines { get { return m_gridLines; } set { m_gridLines = value; Invalidate(); } }
        bool m_gridLines;
        public ScrollBars ScrollBars { get; set; }
        public Color HeaderBackColor { get; set; }
        public Color HeaderForeColor { get; set; }
        public Font HeaderFont { get; set; }
        public Color SelectionBackColor { get; set; }
        public Color SelectionForeColor { get; set; }
        public Color BackgroundColor { get; set; }
        public Color BorderColor { get; set; }
        public BorderStyle BorderStyle { get { return m_borderStyle; } set { m_borderStyle = value; Invalidate(); } }
        public int RowHeight { get { return m_rowHeight; } set { m_rowHeight = value; Invalidate(); } }
        public int ColumnHeaderHeight { get { return m_headerHeight; } set { m_headerHeight = value; Invalidate(); } }
        public bool ColumnHeadersVisible { get { return m_headersVisible; } set { m_headersVisible = value; Invalidate(); } }

        /// <summary>A DataTable whose columns and rows the grid shows.</summary>
        public object DataSource
        {
            get { return m_dataSource; }
            set
            {
                m_dataSource = value;
                var table = value as DataTable;
                if (table == null) return;
                m_rows.Clear(); m_columns.Clear();
                foreach (DataColumn c in table.Columns) m_columns.Add(new Column { Name = c.ColumnName, HeaderText = c.Caption });
                foreach (DataRow r in table.Rows)
                {
                    var data = new string[table.Columns.Count];
                    for (int i = 0; i < data.Length; i++) data[i] = Convert.ToString(r[i]);
                    m_rows.Add(new Row(0, data));
                }
            }
        }

        public int ActiveRowIndex
        {
            get { return m_activeRow; }
            set { SetActive(value, m_activeColumn); }
        }

        public int ActiveColumnIndex
        {
            get { return m_activeColumn; }
            set { SetActive(m_activeRow, value); }
        }

        /// <summary>Index of the first row shown.</summary>
        public int TopmostRowIndex
        {
            get { return m_top; }
            set { m_top = Math.Max(0, Math.Min(value, Math.Max(0, m_rows.Count - 1))); Invalidate(); }
        }

        internal void OnItemsChanged(object item, bool added)
        {
            var row = item as Row;
            if (row != null) row.m_grid = added ? this : null;
            if (row != null && added && m_displayedSizing != 0) AutoResizeColumns(m_displayedSizing);
            if (m_activeRow >= m_rows.Count) m_activeRow = m_rows.Count - 1;
            if (m_top >= m_rows.Count) m_top = Math.Max(0, m_rows.Count - 1);
            Invalidate();
        }

        void SetActive(int row, int column)
        {
            row = Math.Max(-1, Math.Min(row, m_rows.Count - 1));
            if (row == m_activeRow && column == m_activeColumn) return;
            m_activeRow = row; m_activeColumn = column;
            if (row >= 0)
            {
                if (row < m_top) m_top = row;
                while (m_top < row && RowTop(row) + HeightOf(m_rows[row]) > ClientSize.Height) m_top++;
            }
            Invalidate();
            if (SelectionChanged != null) SelectionChanged(this, EventArgs.Empty);
        }

        int HeightOf(Row r) { return r.Height > 0 ? r.Height : m_rowHeight; }
        /// <summary>The header row's height: ColumnHeaderHeight, taller by the lines that a header wraps onto in its column (at the last paint).</summary>
        int HeaderHeight { get { return m_headersVisible ? m_headerHeight + m_wrappedLinesHeight : 0; } }

        int RowTop(int index)
        {
            int y = HeaderHeight;
            for (int i = m_top; i < index; i++) y += HeightOf(m_rows[i]);
            return y;
        }

        /// <summary>Column widths: fixed widths, the rest shared by fill weights (all the width when they exceed the grid, which doesn't scroll sideways: then from their least widths, headers wrapped).</summary>
        int[] Widths()
        {
            int[] w = new int[m_columns.Count];
            int used = 0, least = 0; float weights = 0;
            for (int i = 0; i < w.Length; i++)
            {
                w[i] = Math.Max(m_columns[i].Width, m_columns[i].MinimumWidth);
                used += w[i]; least += Math.Max(m_columns[i].MinimumWidth, m_columns[i].m_least); weights += m_columns[i].FillWeight;
            }
            int rest = ClientSize.Width - used;
            if (rest < 0 && weights > 0)
            {
                rest = ClientSize.Width - least;
                for (int i = 0; i < w.Length; i++) w[i] = Math.Max(m_columns[i].MinimumWidth, m_columns[i].m_least);
            }
            if (rest > 0 && weights > 0)
                for (int i = 0; i < w.Length; i++) w[i] += (int)(rest * m_columns[i].FillWeight / weights);
            return w;
        }

        Font HeaderFontOf(Column c)
        {
            foreach (Style s in m_styles) if (s.Name == c.HeaderStyle && s.Font != null) return s.Font;
            return HeaderFont ?? Font;
        }

        public void AutoResizeColumns(AutoSizeColumnsMode mode)
        {
            if (mode == AutoSizeColumnsMode.None) return;
            if ((mode & AutoSizeColumnsMode.DisplayedCellsExceptHeader) != 0) m_displayedSizing = mode;
            using (Graphics g = CreateGraphics())
                for (int c = 0; c < m_columns.Count; c++)
                {
                    int w = m_columns[c].MinimumWidth, least = w;
                    if ((mode & AutoSizeColumnsMode.ColumnHeader) != 0)
                    {
                        w = Math.Max(w, TextWidth(g, m_columns[c].HeaderText, HeaderFontOf(m_columns[c])));
                        foreach (string word in (m_columns[c].HeaderText ?? "").Split(' ')) least = Math.Max(least, TextWidth(g, word, HeaderFontOf(m_columns[c])));
                    }
                    if ((mode & (AutoSizeColumnsMode.AllCellsExceptHeader | AutoSizeColumnsMode.DisplayedCellsExceptHeader)) != 0)
                        foreach (Row r in m_rows)
                            if (c < r.StringData.Length) least = Math.Max(least, TextWidth(g, r.StringData[c], Font));
                    m_columns[c].Width = Math.Max(w, least);
                    m_columns[c].m_least = least;
                }
            Invalidate();
        }

        public void AutoResizeRows(AutoSizeRowsMode mode)
        {
            if (mode == AutoSizeRowsMode.None) return;
            using (Graphics g = CreateGraphics())
            {
                if ((mode & AutoSizeRowsMode.HeaderRow) != 0) m_headerHeight = (HeaderFont ?? Font).Height + 6;
                if ((mode & AutoSizeRowsMode.AllCellsExceptHeaderRow) != 0)
                    foreach (Row r in m_rows) r.Height = Font.Height + 6;
            }
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            using (Brush back = new SolidBrush(BackgroundColor)) g.FillRectangle(back, ClientRectangle);
            int[] widths = Widths();
            m_wrappedLinesHeight = 0;
            for (int c = 0; c < widths.Length; c++)
            {
                string text = m_columns[c].HeaderText ?? ""; Font font = HeaderFontOf(m_columns[c]);
                m_wrappedLinesHeight = Math.Max(m_wrappedLinesHeight, (int)Math.Ceiling(g.MeasureString(text, font, Math.Max(1, widths[c] - 6)).Height - g.MeasureString(text, font).Height));
            }
            using (Pen line = new Pen(BorderColor))
            {
                int x = 0;
                if (m_headersVisible)
                    for (int c = 0; c < widths.Length; c++)
                    {
                        Rectangle r = new Rectangle(x, 0, widths[c], HeaderHeight);
                        using (Brush b = new SolidBrush(HeaderBackColor)) g.FillRectangle(b, r);
                        using (Brush f = new SolidBrush(HeaderForeColor))
                            GraphicsEx.DrawAlignedString(g, m_columns[c].HeaderText, HeaderFontOf(m_columns[c]), f, null, Inset(r), Alignment.MiddleCenter, DrawStringOptions.Default);
                        if (m_gridLines) g.DrawRectangle(line, r.X, r.Y, r.Width - 1, r.Height - 1);
                        x += widths[c];
                    }
                int y = HeaderHeight;
                for (int i = m_top; i < m_rows.Count && y < ClientSize.Height; i++)
                {
                    Row row = m_rows[i];
                    int h = HeightOf(row);
                    x = 0;
                    for (int c = 0; c < widths.Length; c++)
                    {
                        Rectangle r = new Rectangle(x, y, widths[c], h);
                        bool selected = i == m_activeRow && (FullRowSelect || c == m_activeColumn);
                        if (selected) using (Brush b = new SolidBrush(SelectionBackColor)) g.FillRectangle(b, r);
                        string text = c < row.StringData.Length ? row.StringData[c] : null;
                        using (Brush f = new SolidBrush(selected ? SelectionForeColor : ForeColor))
                            GraphicsEx.DrawAlignedString(g, text, Font, f, null, Inset(r), m_columns[c].Alignment, DrawStringOptions.FormatNoWrap);
                        if (m_gridLines) g.DrawRectangle(line, r.X, r.Y, r.Width - 1, r.Height - 1);
                        x += widths[c];
                    }
                    y += h;
                }
                if (m_borderStyle != BorderStyle.None) g.DrawRectangle(line, 0, 0, ClientSize.Width - 1, ClientSize.Height - 1);
            }
        }

        static Rectangle Inset(Rectangle r) { return new Rectangle(r.X + 3, r.Y, Math.Max(0, r.Width - 6), r.Height); }
        static int TextWidth(Graphics g, string text, Font font) { return (int)Math.Ceiling(g.MeasureString(text ?? "", font).Width) + 6; }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Focus();
            if (e.Y < HeaderHeight) return;
            int y = HeaderHeight, row = -1;
            for (int i = m_top; i < m_rows.Count; i++)
            {
                int h = HeightOf(m_rows[i]);
                if (e.Y < y + h) { row = i; break; }
                y += h;
            }
            if (row < 0) return;
            int[] widths = Widths();
            int x = 0, column = -1;
            for (int c = 0; c < widths.Length; c++) { if (e.X < x + widths[c]) { column = c; break; } x += widths[c]; }
            SetActive(row, column);
            if (CellClick != null && column >= 0) CellClick(this, new CellEventArgs(new Cell(m_rows[row], column)));
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            TopmostRowIndex = m_top - Math.Sign(e.Delta);
        }

        protected override bool IsInputKey(Keys keyData)
        {
            Keys k = keyData & Keys.KeyCode;
            return KeyNavigation && (k == Keys.Up || k == Keys.Down || k == Keys.Left || k == Keys.Right) || base.IsInputKey(keyData);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (!KeyNavigation || e.Handled) return;
            switch (e.KeyCode)
            {
                case Keys.Up: SetActive(Math.Max(0, m_activeRow - 1), m_activeColumn); break;
                case Keys.Down: SetActive(m_activeRow + 1, m_activeColumn); break;
                case Keys.Left: SetActive(m_activeRow, Math.Max(0, m_activeColumn - 1)); break;
                case Keys.Right: SetActive(m_activeRow, Math.Min(m_columns.Count - 1, m_activeColumn + 1)); break;
            }
        }
    }
}

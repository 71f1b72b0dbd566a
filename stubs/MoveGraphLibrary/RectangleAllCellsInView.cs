// Stand-in for the outside MoveGraphLibrary: an area of equal cells, all shown, resized by its borders.
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;

namespace MoveGraphLibrary
{
	public class RectangleAllCellsInView : GraphicalObject
	{
		// <fields>
		// ¯¯¯¯¯¯¯¯
		Point m_ptLT;
		int m_cells;
		int m_columns, m_rows;		// m_columns * m_rows >= m_cells
		int m_cellW, m_cellH;
		Delegate_Draw m_draw;
		Cursor m_cursor = Cursors.SizeAll;
		/// <summary>
		/// Half the width of the resizing strips on the right and bottom borders.
		/// </summary>
		const int m_strip = 3;
		const int m_version = 618;
		// </fields>

		/// <summary>
		/// As many columns as fit into area.Width, but not more than cells; the rows are as many
		/// as needed for all the cells.
		/// </summary>
		public RectangleAllCellsInView(Rectangle area, int cells, int cellWidth, int cellHeight, Delegate_Draw draw) {
			m_ptLT = area.Location;
			m_cells = cells;
			m_cellW = cellWidth;
			m_cellH = cellHeight;
			m_draw = draw;
			SetColumns(Math.Min(cells, Math.Max(1, area.Width / cellWidth)));
		}

		public Cursor AreaCursor { set { m_cursor = value; DefineCover(); } }
		public Rectangle Area { get { return new Rectangle(m_ptLT.X, m_ptLT.Y, m_columns * m_cellW, m_rows * m_cellH); } }
		public int Columns { get { return m_columns; } }
		public int Rows { get { return m_rows; } }
		public int CellWidth { get { return m_cellW; } }
		public int CellHeight { get { return m_cellH; } }
		public int NodesCount { get { return cover.NodesCount; } }

		/// <summary>
		/// Cells go by rows, left to right.
		/// </summary>
		public Rectangle CellArea(int i) {
			return new Rectangle(m_ptLT.X + (i % m_columns) * m_cellW, m_ptLT.Y + (i / m_columns) * m_cellH, m_cellW, m_cellH);
		}
		/// <summary>
		/// -1 off the area and on the empty places of a partly filled last row.
		/// </summary>
		public int CellOrderByPoint(Point pt, out int row, out int col) {
			if (!Area.Contains(pt)) {
				row = -1;
				col = -1;
				return -1;
			}
			row = (pt.Y - m_ptLT.Y) / m_cellH;
			col = (pt.X - m_ptLT.X) / m_cellW;
			int i = row * m_columns + col;
			return (i < m_cells) ? i : -1;
		}
		/// <summary>
		/// Rows follow the columns; false when the columns stay as they were.
		/// </summary>
		bool SetColumns(int columns) {
			if (columns == m_columns) {
				return false;
			}
			m_columns = columns;
			m_rows = (m_cells + m_columns - 1) / m_columns;
			return true;
		}

		public void Draw(Graphics grfx) {
			m_draw(grfx);
		}
		/// <summary>
		/// Node 0 is the strip on the right border, node 1 on the bottom border, the last node the
		/// whole area.
		/// </summary>
		public override void DefineCover() {
			Rectangle rc = Area;
			cover = new Cover(new CoverNode [] {
			                  	new CoverNode(0, Rectangle.FromLTRB(rc.Right - m_strip, rc.Top, rc.Right + m_strip, rc.Bottom), Behaviour.Moveable, Cursors.SizeWE),
			                  	new CoverNode(1, Rectangle.FromLTRB(rc.Left, rc.Bottom - m_strip, rc.Right, rc.Bottom + m_strip), Behaviour.Moveable, Cursors.SizeNS),
			                  	new CoverNode(2, rc, Behaviour.Moveable, m_cursor)
			                  });
		}
		public override void Move(int dx, int dy) {
			m_ptLT += new Size(dx, dy);
		}
		/// <summary>
		/// A left drag of a border sets the columns (or rows) nearest to the mouse; of the area,
		/// moves it. True only when something changed.
		/// </summary>
		public override bool MoveNode(int i, int dx, int dy, Point ptM, MouseButtons catcher) {
			if (catcher != MouseButtons.Left) {
				return false;
			}
			if (i == 0) {
				int columns = Convert.ToInt32((double) (ptM.X - m_ptLT.X) / m_cellW);
				return SetColumns(Math.Min(Math.Max(1, columns), m_cells));
			}
			if (i == 1) {
				int rows = Math.Min(Math.Max(1, Convert.ToInt32((double) (ptM.Y - m_ptLT.Y) / m_cellH)), m_cells);
				return SetColumns((m_cells + rows - 1) / rows);
			}
			if (dx == 0 && dy == 0) {
				return false;
			}
			Move(dx, dy);
			return true;
		}

		// parameters <-> Registry
		public void IntoRegistry(RegistryKey regkey, string name) {
			try {
				regkey.SetValue(name, new string [] {
				                	m_version.ToString(),
				                	m_ptLT.X.ToString(), m_ptLT.Y.ToString(),
				                	m_columns.ToString(), m_cells.ToString(),
				                	m_cellW.ToString(), m_cellH.ToString()
				                },
				                RegistryValueKind.MultiString);
			} catch { }
		}
		public static RectangleAllCellsInView FromRegistry(RegistryKey regkey, string name, Delegate_Draw draw) {
			try {
				string [] data = (string []) regkey.GetValue(name);
				if ((data != null) && (data.Length >= 7) && (Convert.ToInt32(data[0]) >= m_version)) {
					int columns = Convert.ToInt32(data[3]);
					int cellW = Convert.ToInt32(data[5]);
					return new RectangleAllCellsInView(new Rectangle(Convert.ToInt32(data[1]), Convert.ToInt32(data[2]), columns * cellW, 0),
					                                   Convert.ToInt32(data[4]), cellW, Convert.ToInt32(data[6]), draw);
				}
				return null;
			} catch { return null; }
		}
	}
}

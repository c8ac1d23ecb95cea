// Stand-in for BlazorDatasheet's geometry types (BlazorDatasheet.DataStructures.Geometry), not
// served: a cell position (row, col) and a rectangular region of cells, both ends inclusive.
namespace BlazorDatasheet.DataStructures.Geometry
{
    public struct CellPosition
    {
        public int row;
        public int col;

        public CellPosition(int row, int col)
        {
            this.row = row;
            this.col = col;
        }
    }

    public interface IRegion
    {
        CellPosition Start { get; }
        CellPosition End { get; }
        CellPosition TopLeft { get; }
        int Top { get; }
        int Bottom { get; }
        int Left { get; }
        int Right { get; }
        bool Contains(int row, int col);
    }

    public class Region : IRegion
    {
        /// <summary>Rows rowStart..rowEnd and columns colStart..colEnd (either order).</summary>
        public Region(int rowStart, int rowEnd, int colStart, int colEnd)
        {
            Start = new CellPosition(Math.Min(rowStart, rowEnd), Math.Min(colStart, colEnd));
            End = new CellPosition(Math.Max(rowStart, rowEnd), Math.Max(colStart, colEnd));
        }

        public Region(int row, int col) : this(row, row, col, col)
        {
        }

        public CellPosition Start { get; }
        public CellPosition End { get; }
        public CellPosition TopLeft => Start;
        public int Top => Start.row;
        public int Bottom => End.row;
        public int Left => Start.col;
        public int Right => End.col;

        public bool Contains(int row, int col) => row >= Top && row <= Bottom && col >= Left && col <= Right;

        public override string ToString() => $"({Top},{Left})-({Bottom},{Right})";
    }
}

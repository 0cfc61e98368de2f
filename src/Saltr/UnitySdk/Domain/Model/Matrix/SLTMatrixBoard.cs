namespace Saltr.UnitySdk.Domain.Model.Matrix
{
    /// <summary>
    /// Grid board; Cells[row, col].
    /// </summary>
    public class SLTMatrixBoard : SLTBoard
    {
        public int Rows { get; set; }
        public int Cols { get; set; }
        public SLTCell[,] Cells { get; set; }
    }
}

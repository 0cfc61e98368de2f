namespace Saltr.UnitySdk.Domain.Model.Matrix.Matcher
{
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Finds groups of cells whose assets on a layer have the same token: runs of MatchSize or more
    /// in a row or a column, and 2x2 squares when asked.
    /// </summary>
    public static class SLTMatchManager
    {
        public const int MatchSize = 3;

        public static List<List<SLTCell>> GetMatchGroups(SLTCell[,] cells, string layerToken, int layerIndex, bool squareMatch)
        {
            var matchGroups = new List<List<SLTCell>>();
            int rows = cells.GetLength(0), cols = cells.GetLength(1);
            for (int row = 0; row < rows; row++)
            {
                AddRuns(matchGroups, Enumerable.Range(0, cols).Select(col => cells[row, col]).ToList(), layerToken);
            }
            for (int col = 0; col < cols; col++)
            {
                AddRuns(matchGroups, Enumerable.Range(0, rows).Select(row => cells[row, col]).ToList(), layerToken);
            }
            for (int row = 0; squareMatch && row < rows - 1; row++)
            {
                for (int col = 0; col < cols - 1; col++)
                {
                    var square = new List<SLTCell> { cells[row, col], cells[row, col + 1], cells[row + 1, col], cells[row + 1, col + 1] };
                    if (square.All(cell => Matches(cell, square[0], layerToken)))
                    {
                        matchGroups.Add(square);
                    }
                }
            }
            return matchGroups;
        }

        public static bool IsInAllMatchCells(List<List<SLTCell>> matchGroups, SLTCell cell)
        {
            return matchGroups.Any(group => group.Contains(cell));
        }

        static void AddRuns(List<List<SLTCell>> matchGroups, List<SLTCell> line, string layerToken)
        {
            int start = 0;
            for (int i = 1; i <= line.Count; i++)
            {
                if (i < line.Count && Matches(line[i], line[start], layerToken))
                {
                    continue;
                }
                if (i - start >= MatchSize)
                {
                    matchGroups.Add(line.GetRange(start, i - start));
                }
                start = i;
            }
        }

        static bool Matches(SLTCell cell, SLTCell other, string layerToken)
        {
            var asset = cell.GetAssetByLayerToken(layerToken);
            var otherAsset = other.GetAssetByLayerToken(layerToken);
            return asset != null && otherAsset != null && asset.Token == otherAsset.Token;
        }
    }
}

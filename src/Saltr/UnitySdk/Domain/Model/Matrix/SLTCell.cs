namespace Saltr.UnitySdk.Domain.Model.Matrix
{
    using System.Collections.Generic;

    /// <summary>
    /// One cell of a matrix board; it holds at most one asset per layer.
    /// </summary>
    public class SLTCell
    {
        private readonly Dictionary<string, SLTMatrixAsset> _assetsByLayerToken = new Dictionary<string, SLTMatrixAsset>();

        public SLTCell(int row, int col)
        {
            Row = row;
            Col = col;
        }

        public int Row { get; private set; }
        public int Col { get; private set; }
        public bool IsBlocked { get; set; }
        public Dictionary<string, Dictionary<string, object>> PropertyObjects { get; set; }

        public void SetAsset(string layerToken, int layerIndex, SLTMatrixAsset asset)
        {
            _assetsByLayerToken[layerToken] = asset;
        }

        public void RemoveAsset(string layerToken, int layerIndex)
        {
            _assetsByLayerToken.Remove(layerToken);
        }

        /// <summary>
        /// Null when the layer has no asset in this cell.
        /// </summary>
        public SLTMatrixAsset GetAssetByLayerToken(string layerToken)
        {
            SLTMatrixAsset asset;
            return _assetsByLayerToken.TryGetValue(layerToken, out asset) ? asset : null;
        }
    }
}

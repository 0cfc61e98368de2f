namespace Saltr.UnitySdk.Domain.Model.Canvas
{
    using System.Collections.Generic;
    using System.Linq;
    using Saltr.UnitySdk.Domain.InternalModel;
    using Saltr.UnitySdk.Domain.InternalModel.Canvas;

    public static class SLTCanvasGenerator
    {
        /// <summary>
        /// One canvas asset per rule whose asset type is known, grouped per layer; null for no boards.
        /// </summary>
        public static Dictionary<string, SLTCanvasBoard> RegenerateBoards(
            Dictionary<string, SLTInternalCanvasBoard> internalCanvasBoards,
            Dictionary<string, SLTCanvasAssetType> assetTypes)
        {
            if (internalCanvasBoards == null)
            {
                return null;
            }
            var canvasBoards = new Dictionary<string, SLTCanvasBoard>();
            foreach (SLTInternalCanvasBoard internalBoard in internalCanvasBoards.Values)
            {
                var canvasBoard = new SLTCanvasBoard
                {
                    Token = internalBoard.Token,
                    Width = internalBoard.Width,
                    Height = internalBoard.Height,
                    Checkpoints = internalBoard.Checkpoints,
                    PropertyObjects = internalBoard.PropertyObjects,
                    LayerTokens = new List<string>(),
                    AssetsByLayerToken = new Dictionary<string, List<SLTCanvasAsset>>(),
                    AssetsByLayerIndex = new Dictionary<int, List<SLTCanvasAsset>>()
                };
                foreach (KeyValuePair<string, SLTCheckpoint> pair in canvasBoard.Checkpoints)
                {
                    pair.Value.Token = pair.Key;
                }
                foreach (KeyValuePair<string, SLTCanvasBoardLayer> pair in internalBoard.Layers)
                {
                    pair.Value.Token = pair.Key;
                    var assets = pair.Value.AssetRules
                        .Where(rule => assetTypes.ContainsKey(rule.AssetId))
                        .Select(rule => new SLTCanvasAsset
                        {
                            Token = assetTypes[rule.AssetId].Token,
                            State = assetTypes[rule.AssetId].States[rule.StateId],
                            Tags = rule.Tags,
                            X = rule.X,
                            Y = rule.Y,
                            ScaleX = rule.ScaleX,
                            ScaleY = rule.ScaleY,
                            Rotation = rule.Rotation,
                            AltPositions = rule.AltPositions
                        })
                        .ToList();
                    canvasBoard.LayerTokens.Add(pair.Key);
                    canvasBoard.AssetsByLayerToken[pair.Key] = assets;
                    canvasBoard.AssetsByLayerIndex[pair.Value.Index] = assets;
                }
                canvasBoards.Add(canvasBoard.Token, canvasBoard);
            }
            return canvasBoards;
        }
    }
}

/*
 * Turns parsed matrix board descriptions into playable boards. A grid of cells is built and fixed
 * assets are placed. Each chunk's asset rules are expanded into a pool of concrete assets, which
 * is then scattered over the chunk's cells. Layers are processed one after another on one shared
 * cell grid, so every placement sees what earlier layers and earlier steps put down. On boards
 * listed in the matching rules, chunks that keep matching are filled cell by cell with a match
 * check after each placement, and assets that could not be placed go through two fallback passes.
 */
namespace Saltr.UnitySdk.Domain.Model.Matrix
{

    using System.Collections.Generic;
    using System.Linq;
    using Saltr.UnitySdk.Domain.InternalModel;
    using Saltr.UnitySdk.Domain.InternalModel.Matrix;
    using Saltr.UnitySdk.Utils;
    using UnityEngine;
    using Saltr.UnitySdk.Domain.Model.Matrix.Matcher;

    /// <summary>
    /// Pairs a ratio rule with the fractional part of its ideal asset count, so that cells lost to
    /// rounding down can go to the rules that lost the most.
    /// </summary>
    public struct TempAssetFraction
    {
        public float Fraction { get; set; }

        public SLTChunkAssetRule ChunkAssetRule { get; set; }
    }

    public static class SLTMatrixGenerator
    {
        /// <summary>
        /// Builds one board per entry and keys the result by each board's Token rather than by the
        /// input key, so two boards with the same Token make Dictionary.Add throw. Returns null for
        /// null input, and an entry's value is null when that board's size is not positive.
        /// </summary>
        public static Dictionary<string, SLTMatrixBoard> RegenerateBoards(
            Dictionary<string, SLTInternalMatrixBoard> internalMatrixBoards,
            Dictionary<string, SLTMatrixAssetType> assetTypes,
            SLTMatchingRules matchingRules)
        {
            if (internalMatrixBoards != null)
            {
                Dictionary<string, SLTMatrixBoard> matrixBoardDictionary = new Dictionary<string, SLTMatrixBoard>();
                foreach (KeyValuePair<string, SLTInternalMatrixBoard> pair in internalMatrixBoards)
                {
                    matrixBoardDictionary.Add(pair.Value.Token, RegenerateBoard(pair.Value, assetTypes, matchingRules));
                }
                return matrixBoardDictionary;
            }
            return null;
        }

        /// <summary>
        /// Extension method that creates the cell grid and copies blocked flags and property
        /// objects for listed cells. It then regenerates each layer, in the enumeration order of
        /// Layers, onto that single grid. Returns null when Rows or Cols is zero or negative.
        /// </summary>
        public static SLTMatrixBoard RegenerateBoard(
            this SLTInternalMatrixBoard internalMatrixBoard,
            Dictionary<string, SLTMatrixAssetType> assetTypes,
            SLTMatchingRules matchingRules)
        {
            if (internalMatrixBoard.Rows > 0 && internalMatrixBoard.Cols > 0)
            {
                SLTMatrixBoard matrixBoard = new SLTMatrixBoard();
                matrixBoard.Token = internalMatrixBoard.Token;
                matrixBoard.Rows = internalMatrixBoard.Rows;
                matrixBoard.Cols = internalMatrixBoard.Cols;
                matrixBoard.Cells = new SLTCell[matrixBoard.Rows, matrixBoard.Cols];
                matrixBoard.Checkpoints = internalMatrixBoard.Checkpoints;
                // Matching applies only when rules exist and this board's token is in
                // IncludedBoards; otherwise every chunk is filled without match checks.
                bool isMatchingRuleEnabled = matchingRules != null && matchingRules.IncludedBoards.Contains(matrixBoard.Token); 

                // The checkpoint objects are shared with the internal board, so writing each
                // dictionary key into Token changes them there as well.
                foreach (KeyValuePair<string, SLTCheckpoint> pair in matrixBoard.Checkpoints)
                {
                    pair.Value.Token = pair.Key;
                }

                // cells fill
                for (int i = 0; i < matrixBoard.Cells.GetLength(0); ++i)
                {
                    for (int j = 0; j < matrixBoard.Cells.GetLength(1); ++j)
                    {
                        // Every position gets a default cell first, so the internal cell list only
                        // needs the positions that differ.
                        matrixBoard.Cells[i, j] = new SLTCell(i, j);
                    }
                }
                if (!internalMatrixBoard.Cells.IsNullOrEmpty())
                {
                    foreach (SLTInternalCell internalCell in internalMatrixBoard.Cells)
                    {
                        // Internal cells index the grid as [Row, Col]; a row or column outside the
                        // board size throws IndexOutOfRangeException.
                        matrixBoard.Cells[internalCell.Row, internalCell.Col].IsBlocked = internalCell.IsBlocked;
                        matrixBoard.Cells[internalCell.Row, internalCell.Col].PropertyObjects = internalCell.PropertyObjects;
                    }
                }

                // Layer retrieval
                var layerTokens = new List<string>();
                foreach (KeyValuePair<string, SLTMatrixBoardLayer> pair in internalMatrixBoard.Layers)
                {
                    SLTMatrixBoardLayer boardLayer = pair.Value;
                    // The dictionary key becomes the layer token, and LayerTokens keeps the order
                    // in which the layers were processed.
                    boardLayer.Token = pair.Key;
                    layerTokens.Add(boardLayer.Token);
                    RegenerateLayer(boardLayer, matrixBoard.Cells, assetTypes, matchingRules, isMatchingRuleEnabled);
                }

                matrixBoard.PropertyObjects = internalMatrixBoard.PropertyObjects;
                matrixBoard.LayerTokens = layerTokens;
                return matrixBoard;
            }
            return null;
        }

        /// <summary>
        /// Fills one layer in a fixed order. Fixed assets come first, so later match checks see
        /// them. Next, each chunk's asset pool is built, and the chunks exempt from matching (all
        /// chunks when the board has matching off) are scattered randomly. Only on matching boards
        /// do the other chunks go through the checked fill and, while pooled assets remain
        /// unplaced, the two fallback passes.
        /// </summary>
        static void RegenerateLayer(
            this SLTMatrixBoardLayer boardLayer,
            SLTCell[,] boardCells,
            Dictionary<string, SLTMatrixAssetType> assetTypes,
            SLTMatchingRules matchingRules,
            bool isMatchRuleEnabledForCurrentBoard)
        {
            // set fixed assets
            boardLayer.FixedAssetRules.ForEach(fixedAssetRule =>
            {
                RegenerateLayerFixedAsset(fixedAssetRule, boardCells, assetTypes, boardLayer.Token, boardLayer.Index, matchingRules);
            });

            // chunk content calculation
            var generatedChunkDatas = new List<SLTGeneratedChunkData>();
            boardLayer.Chunks.ForEach(chunk => 
            {

                SLTGeneratedChunkData generatedChunkData = RegenerateChunkContent(chunk, boardLayer.Token, boardLayer.Index, boardCells, assetTypes, matchingRules);
                generatedChunkDatas.Add(generatedChunkData);
            });

            // With matching off for the board the filter keeps every chunk; otherwise it keeps
            // just the chunks that opt out. The next call empties the chosen chunks' pools, which
            // is why later passes find nothing to place for them.
            var matchRuleDisabledGeneratedChunkDatas = generatedChunkDatas.Where(x => !isMatchRuleEnabledForCurrentBoard || x.MatchingRuleDisabled).ToList();

            FillChunksAssetsWithDisabledMatchingRules(boardLayer, boardCells, matchRuleDisabledGeneratedChunkDatas);

            if (!isMatchRuleEnabledForCurrentBoard)
            {
                return;
            }

            // Runs over all chunks, but chunks emptied above have no pooled assets, so their cells
            // are visited and left as they are.
            FillChunksAssetsWithEnabledMatchingRules(boardLayer, boardCells, generatedChunkDatas, matchingRules);

            // Leftover pooled assets mean some chunk cells are still empty; this first fallback
            // looks, per cell, for a rule whose asset forms no match.
            if (GetInsolvenciesCount(generatedChunkDatas) > 0)
            {
                FillChunkWithUniqueChunkAssets(boardLayer, boardCells, generatedChunkDatas, assetTypes, matchingRules);
            }

            // Whatever is still left is placed with no match check, so this last pass can create
            // matches.
            if (GetInsolvenciesCount(generatedChunkDatas) > 0)
            {
                FillRemainingChunksAssets(boardLayer, boardCells, generatedChunkDatas, assetTypes);
            }
        }

        /// <summary>
        /// Places one rule-defined asset at [Row, Col], carrying the rule's name, alternate
        /// positions and tags; an AssetId not found in assetTypes is skipped silently.
        /// </summary>
        private static void RegenerateLayerFixedAsset(SLTMatrixFixedAssetRule fixedAssetRule,
            SLTCell[,] boardCells, Dictionary<string, SLTMatrixAssetType> assetTypes, string layerToken,
            int layerIndex, SLTMatchingRules matchingRules)
        {
            if (assetTypes.ContainsKey(fixedAssetRule.AssetId))
            {
                SLTMatrixAssetType assetType = assetTypes[fixedAssetRule.AssetId];
                SLTCell fixedCell = boardCells[fixedAssetRule.Row, fixedAssetRule.Col];

                var matrixAsset = new SLTMatrixAsset
                {
                    Token = assetType.Token, 
                    Name = fixedAssetRule.Name,
                    State = assetType.States[fixedAssetRule.StateId],
                    AltPositions = fixedAssetRule.AltPositions,
                    Tags = fixedAssetRule.Tags
                };
                fixedCell.SetAsset(layerToken, layerIndex, matrixAsset);
            }
        }

        /// <summary>
        /// Builds the chunk's asset pool without touching any cell. Rules are grouped by
        /// distribution type and expanded in the order count, ratio, random. Each later step sizes
        /// itself against the cells not yet covered by the pool (Cells.Count minus Assets.Count),
        /// so count rules take precedence and random rules get what is left. Rules with no
        /// DistributionType contribute nothing.
        /// </summary>
        public static SLTGeneratedChunkData RegenerateChunkContent(
            this SLTChunk chunk, 
            string layerToken,
            int layerIndex,
            SLTCell[,] boardCells,
            Dictionary<string, SLTMatrixAssetType> assetTypes,
            SLTMatchingRules matchingRules)
        {
            var generatedChunkData = new SLTGeneratedChunkData
            {
                Name = chunk.Name,
                Cells = chunk.Cells,
                AssetRules = chunk.AssetRules,
                MatchingRuleDisabled = chunk.MatchingRuleDisabled
            };

            var assetCountChunkAssets = new List<SLTChunkAssetRule>();
            var ratioChunkAssets = new List<SLTChunkAssetRule>();
            var randomChunkAssets = new List<SLTChunkAssetRule>();

            foreach (var chunkAsset in chunk.AssetRules)
            {
                if (chunkAsset.DistributionType.HasValue)
                {
                    switch (chunkAsset.DistributionType.Value)
                    {
                        case ChunkAssetDistributionType.Count:
                            assetCountChunkAssets.Add(chunkAsset);
                            break;
                        case ChunkAssetDistributionType.Ratio:
                            ratioChunkAssets.Add(chunkAsset);
                            break;
                        case ChunkAssetDistributionType.Random:
                            randomChunkAssets.Add(chunkAsset);
                            break;
                    }
                }
            }
            
            GenerateChunkAssetsByCount(assetCountChunkAssets, generatedChunkData, assetTypes, layerToken, layerIndex, boardCells, matchingRules);
            GenerateChunkAssetsByRatio(ratioChunkAssets, generatedChunkData, assetTypes, layerToken, layerIndex, boardCells, matchingRules);
            GenerateChunkAssetsRandomly(randomChunkAssets, generatedChunkData, assetTypes, layerToken, layerIndex, boardCells, matchingRules);

            return generatedChunkData;
        }

        /// <summary>
        /// Adds DistributionValue assets per rule, using the value as the count as it stands.
        /// </summary>
        static void GenerateChunkAssetsByCount(List<SLTChunkAssetRule> chunkAssetRules, SLTGeneratedChunkData generatedChunkData, 
            Dictionary<string, SLTMatrixAssetType> assetTypes, string layerToken, int layerIndex, SLTCell[,] boardCells, SLTMatchingRules matchingRules)
        {
            if (!chunkAssetRules.IsNullOrEmpty())
            {
                chunkAssetRules.ForEach(chunkAssetRule => { GenerateChunkAssets(chunkAssetRule.DistributionValue, generatedChunkData, chunkAssetRule, assetTypes); });
            }
        }

        /// <summary>
        /// Largest-remainder split of the free cells. Example: 10 free cells with ratios 1 and 2
        /// (sum 3). The first rule gets floor(3.33)=3 and the second floor(6.67)=6, leaving 1 cell.
        /// Sorted by fraction (0.67 before 0.33), the extra asset goes to the second rule, giving 3
        /// and 7. A ratio sum of zero adds nothing.
        /// </summary>
        static void GenerateChunkAssetsByRatio(List<SLTChunkAssetRule> chunkAssetRules, SLTGeneratedChunkData generatedChunkData, 
            Dictionary<string, SLTMatrixAssetType> assetTypes, string layerToken, int layerIndex, SLTCell[,] boardCells, SLTMatchingRules matchingRules)
        {
            if (!chunkAssetRules.IsNullOrEmpty())
            {
                float ratioSum = 0;
                chunkAssetRules.ForEach(chunkAsset => { ratioSum += chunkAsset.DistributionValue; });
                // Cells left after the count rules; chunkCellCount keeps this base for every
                // rule's share while cellCount shrinks.
                int cellCount = generatedChunkData.Cells.Count - generatedChunkData.Assets.Count;
                int chunkCellCount = cellCount;
                if (ratioSum != 0)
                {
                    int assetCount;
                    float assetRatio = 0;
                    var assetFractions = new List<TempAssetFraction>();
                    foreach (var chunkAssetRule in chunkAssetRules)
                    {
                        // When no free cells remain, the method returns at once, skipping the
                        // remainder pass as well.
                        if (cellCount == 0)
                        {
                            return;
                        }
                        assetRatio = chunkAssetRule.DistributionValue * chunkCellCount / ratioSum;
                        assetCount = Mathf.FloorToInt(assetRatio);
                        var assetFraction = new TempAssetFraction
                                            {
                                                Fraction = assetRatio - assetCount,
                                                ChunkAssetRule = chunkAssetRule
                                            };
                        assetFractions.Add(assetFraction); 
                        cellCount -= assetCount;
                        GenerateChunkAssets(assetCount, generatedChunkData, chunkAssetRule, assetTypes);
                    }

                    assetFractions = assetFractions.OrderByDescending(fa => fa.Fraction).ToList();
                    // cellCount now holds the cells lost to rounding; the modulo wraps the index
                    // if it ever exceeds the number of rules.
                    for (int i = 0; i < cellCount; i++)
                    {
                        GenerateChunkAssets(1, generatedChunkData, assetFractions[i % assetFractions.Count].ChunkAssetRule, assetTypes);
                    }
                }
            }
        }

        /// <summary>
        /// Gives each random rule a random count around the average share, and the last rule takes
        /// whatever cells remain. Example: 10 free cells and 3 rules give ratioCoeff 3 and bounds 1
        /// and 5. The first two rules get 1 to 4 each, since Unity's integer Random.Range excludes
        /// the upper bound, and the third gets the rest. With 2 cells and 3 rules, ratioCoeff is 1
        /// and both bounds are 1: the first two rules get one each, and the loop stops before the
        /// third.
        /// </summary>
        static void GenerateChunkAssetsRandomly(List<SLTChunkAssetRule> chunkAssetRules, 
            SLTGeneratedChunkData generatedChunkData, Dictionary<string, SLTMatrixAssetType> assetTypes, 
            string layerToken, int layerIndex, SLTCell[,] boardCells, SLTMatchingRules matchingRules)
        {
            if (!chunkAssetRules.IsNullOrEmpty())
            {
                int assetRulesCount = chunkAssetRules.Count;
                int cellCount = generatedChunkData.Cells.Count - generatedChunkData.Assets.Count;
                if (assetRulesCount > 0)
                {
                    var ratioCoeff = cellCount > assetRulesCount ? cellCount / assetRulesCount : 1;
                    
                    // Keeps the lower bound at 1 for small shares, so no rule before the last is
                    // given zero while cells remain.
                    int lower = ratioCoeff <= 2 ? 1 : ratioCoeff - 2;
                    int upper = ratioCoeff == 1 ? 1 : ratioCoeff + 2;
                    int assetCount;

                    SLTChunkAssetRule chunkAssetRule;
                    assetCount = 0;

                    for (int i = 0; cellCount > 0 && i < assetRulesCount; i++)
                    {
                        chunkAssetRule = chunkAssetRules[i];
                        // The last rule absorbs the remainder, so the random rules together cover
                        // every free cell.
                        if(i == assetRulesCount -1)
                            assetCount = cellCount;
                        else
                            assetCount = Mathf.Min(Random.Range(lower, upper), cellCount);

                        cellCount -= assetCount;
                        GenerateChunkAssets(assetCount, generatedChunkData, chunkAssetRule, assetTypes);
                    }    
                }
            }
        }

        /// <summary>
        /// Appends count copies of the rule's asset, in the rule's state, to the chunk pool. A zero
        /// or negative count adds none, and an AssetId missing from assetTypes adds nothing.
        /// </summary>
        static void GenerateChunkAssets(int count, SLTGeneratedChunkData generatedChunkData, SLTChunkAssetRule chunkAssetRule, 
            Dictionary<string, SLTMatrixAssetType> assetTypes)
        {
            if (assetTypes.ContainsKey(chunkAssetRule.AssetId))
            {
                SLTMatrixAssetType assetType = assetTypes[chunkAssetRule.AssetId];
                for (int i = 0; i < count; i++)
                {
                    var matrixAsset = new SLTMatrixAsset
                    {
                        Token = assetType.Token, 
                        State = assetType.States[chunkAssetRule.StateId]
                    };
                    generatedChunkData.Assets.Add(matrixAsset);
                }
            }
        }

        /// <summary>
        /// Creates a fresh asset for a rule. It looks up AssetId directly, without the ContainsKey
        /// check of GenerateChunkAssets, so the id must exist in assetTypes or the indexer throws
        /// KeyNotFoundException.
        /// </summary>
        static SLTMatrixAsset GenerateAsset(SLTChunkAssetRule chunkAssetRule, Dictionary<string, SLTMatrixAssetType> assetTypes)
        {
            SLTMatrixAssetType assetType = assetTypes[chunkAssetRule.AssetId];
            return new SLTMatrixAsset
            {
                Token = assetType.Token, 
                State = assetType.States[chunkAssetRule.StateId]
            };
        }

        /// <summary>
        /// In case of disabled matching rule for current board this method fills the chunks with assets
        /// </summary>
        static void FillChunksAssetsWithDisabledMatchingRules(
            SLTMatrixBoardLayer boardLayer, 
            SLTCell[,] boardCells,
            List<SLTGeneratedChunkData> generatedChunkDatas
            )
        {
            // chunk generation
            foreach (SLTGeneratedChunkData generatedChunkData in generatedChunkDatas)
            {
                // Copies the chunk's cells so positions can be struck off as they are used; each
                // asset goes to a distinct cell drawn uniformly from those still unused.
                var emptyCells = generatedChunkData.Cells.ToList();

                while (generatedChunkData.Assets.Count > 0)
                {
                    // take one asset type
                    var takenAsset = generatedChunkData.Assets[0];
                    // Taking from the front drains the pool, and later passes read an empty pool
                    // as nothing left to place for this chunk.
                    generatedChunkData.Assets.RemoveAt(0);

                    int randomIndex = Random.Range(0, emptyCells.Count);
                    var cellPosition = emptyCells[randomIndex];
                    // Chunk cells hold [col, row], so index 1 is the row of the [Row, Col] grid.
                    var cell = boardCells[cellPosition[1], cellPosition[0]];
                    cell.SetAsset(boardLayer.Token, boardLayer.Index, takenAsset);
                    emptyCells.RemoveAt(randomIndex);
                }
            }
        }

        /// <summary>
        /// Visits every chunk cell of the layer in random order and tries the pooled assets of that
        /// cell's chunk in pool order, with assetOffset pointing at the candidate. An asset that
        /// completes a match is lifted again, and the same cell retries with the next asset. The
        /// first asset that forms no match stays and leaves the pool. If every remaining asset
        /// forms a match, the cell stays empty and its chunk keeps those assets for the fallback
        /// passes.
        /// </summary>
        static void FillChunksAssetsWithEnabledMatchingRules(
            SLTMatrixBoardLayer boardLayer, 
            SLTCell[,] boardCells,
            List<SLTGeneratedChunkData> generatedChunkDatas,
            SLTMatchingRules matchingRules
            )
        {
            var allChunksCells = GetAllChunksCells(generatedChunkDatas);

            int assetOffset = 0;
            // randomIndex is redrawn only after a cell is finished, so the continue below retries
            // the same cell.
            int randomIndex = Random.Range(0, allChunksCells.Count);
            while (allChunksCells.Count > 0)
            {
                var currentCell = boardCells[allChunksCells[randomIndex][1], allChunksCells[randomIndex][0]];
                var currentCellChunk = GetGeneratedChunkDataByCell(currentCell, generatedChunkDatas);

                if (currentCellChunk != null)
                {
                    var asset = currentCellChunk.Assets.Count > assetOffset ? currentCellChunk.Assets[assetOffset] : null;
                    if (asset != null)
                    {
                        currentCell.SetAsset(boardLayer.Token, boardLayer.Index, asset);

                        // The whole layer is rescanned for match groups after each tentative
                        // placement.
                        var matchGroups = SLTMatchManager.GetMatchGroups(boardCells, boardLayer.Token, boardLayer.Index, matchingRules.SquareMatch);

                        bool isCellInMatch = SLTMatchManager.IsInAllMatchCells(matchGroups, currentCell);
                        if (isCellInMatch)
                        {
                            currentCell.RemoveAsset(boardLayer.Token, boardLayer.Index);
                            // Retries this cell with the next pooled asset; once assetOffset
                            // passes the pool's end the candidate is null and the cell is given
                            // up.
                            assetOffset++;
                            continue;
                        }
                        else
                        {
                            currentCellChunk.Assets.Remove(asset);
                            // A placement succeeded, so the next cell again starts from the front
                            // of its chunk's pool.
                            assetOffset = 0;
                        }
                    }
                    else
                    {
                        assetOffset = 0;
                    }
                }

                allChunksCells.RemoveAt(randomIndex);
                randomIndex = Random.Range(0, allChunksCells.Count);
            }
        }

        /// <summary>
        /// For each chunk that still has unplaced assets, fills its empty cells by trying a fresh
        /// asset for each rule in AssetRules order and keeping the first one that forms no match.
        /// Each kept asset removes one pool entry, so no more cells are filled than were left over.
        /// A cell where every rule forms a match stays empty.
        /// </summary>
        static void FillChunkWithUniqueChunkAssets(
            SLTMatrixBoardLayer boardLayer, 
            SLTCell[,] boardCells,
            List<SLTGeneratedChunkData> generatedChunkDatas,
            Dictionary<string, SLTMatrixAssetType> assetTypes,
            SLTMatchingRules matchingRules
            )
        {
            foreach (var generatedChunkData in generatedChunkDatas.Where(gcd => gcd.Assets.Count > 0))
            {
                foreach (var cellCoords in generatedChunkData.Cells)
                {
                    SLTCell chunkCell = boardCells[cellCoords[1], cellCoords[0]];
                    // check whether cell is empty
                    if (chunkCell.GetAssetByLayerToken(boardLayer.Token) == null && generatedChunkData.Assets.Count > 0)
                    {
                        foreach (var chunkAssetRule in generatedChunkData.AssetRules)
                        {
                            var generatedAsset = GenerateAsset(chunkAssetRule, assetTypes);
                            chunkCell.SetAsset(boardLayer.Token, boardLayer.Index, generatedAsset);

                            var matchGroups = SLTMatchManager.GetMatchGroups(boardCells, boardLayer.Token, boardLayer.Index, matchingRules.SquareMatch);
                            bool isCellInMatch = SLTMatchManager.IsInAllMatchCells(matchGroups, chunkCell);

                            if (isCellInMatch)
                            {
                                chunkCell.RemoveAsset(boardLayer.Token, boardLayer.Index);
                            }
                            else
                            {
                                generatedChunkData.Assets.RemoveAt(0); // we assume the chunk's assets are still ordered as they were generated at time
                                break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Last pass: each still-empty chunk cell gets an asset from a randomly chosen rule, with
        /// no match check, until the chunk's leftover count reaches zero. Only the pool's count
        /// matters here, and pooled entries are dropped from the front.
        /// </summary>
        static void FillRemainingChunksAssets(
            SLTMatrixBoardLayer boardLayer, 
            SLTCell[,] boardCells,
            List<SLTGeneratedChunkData> generatedChunkDatas,
            Dictionary<string, SLTMatrixAssetType> assetTypes
            )
        {
            foreach (var generatedChunkData in generatedChunkDatas)
            {
                foreach (var cellCoords in generatedChunkData.Cells)
                {
                    SLTCell chunkCell = boardCells[cellCoords[1], cellCoords[0]];
                    // check whether cell is empty
                    if (chunkCell.GetAssetByLayerToken(boardLayer.Token) == null && generatedChunkData.Assets.Count > 0)
                    {
                        // AssetRules is not empty here, because the pool being non-empty means
                        // these rules produced assets.
                        var randAssetIndex = Random.Range(0, generatedChunkData.AssetRules.Count);
                        var chunkAssetRule = generatedChunkData.AssetRules[randAssetIndex];
                        var generatedAsset = GenerateAsset(chunkAssetRule, assetTypes);
                        chunkCell.SetAsset(boardLayer.Token, boardLayer.Index, generatedAsset);
                        generatedChunkData.Assets.RemoveAt(0);
                    }
                }
            }
        }

        /// <summary>
        /// Linear search for the chunk that contains the cell, comparing chunk coordinates [col,
        /// row] with Col and Row; returns the first hit, or null when the cell is in no chunk.
        /// </summary>
        static SLTGeneratedChunkData GetGeneratedChunkDataByCell(SLTCell cell, List<SLTGeneratedChunkData> generatedChunkDatas)
        {
            foreach (var generatedChunkData in generatedChunkDatas)
            {
                foreach (var chunkCell in generatedChunkData.Cells)
                {
                    if (chunkCell[0] == cell.Col && chunkCell[1] == cell.Row)
                    {
                        return generatedChunkData;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Total pooled assets not yet placed across the layer's chunks; zero means every chunk is
        /// fully placed.
        /// </summary>
        static int GetInsolvenciesCount(List<SLTGeneratedChunkData> generatedChunkDatas)
        {
            return generatedChunkDatas.Sum(gcd => gcd.Assets.Count);
        }

        /// <summary>
        /// Flattens every chunk's cell coordinates into one list; a cell listed by two chunks
        /// appears twice.
        /// </summary>
        static List<List<int>> GetAllChunksCells(List<SLTGeneratedChunkData> generatedChunkDatas)
        {
            return generatedChunkDatas.SelectMany(gcd => gcd.Cells).ToList();
        }
    }
}

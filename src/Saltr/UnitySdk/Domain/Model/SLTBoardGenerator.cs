/*
 * Converts parsed level content into generated boards, either all of them or just the board with a
 * given token. Matrix boards are delegated to SLTMatrixGenerator and canvas boards to
 * SLTCanvasGenerator. The level's property objects and version are copied onto the result after
 * generation.
 */
namespace Saltr.UnitySdk.Domain.Model
{
    using System.Linq;
    using Saltr.UnitySdk.Domain.InternalModel;
    using Saltr.UnitySdk.Domain.Model.Canvas;
    using Saltr.UnitySdk.Domain.Model.Matrix;
    using Saltr.UnitySdk.Utils;

    public static class SLTBoardGenerator
    {
        /// <summary>
        /// Builds a container holding only the board with this token and generates it, and a matrix
        /// board wins if both dictionaries hold the token. Returns null when the token is empty,
        /// when the level has no board container, or when no board has that token.
        /// </summary>
        public static SLTLevelContent RegenerateBoard(this SLTInternalLevelContent internalLevelContent, string token)
        {
            if (!string.IsNullOrEmpty(token) && internalLevelContent.InternalBoardsContainer != null)
            {
                var filteredInternalBoardsContainer = new SLTInternalBoardsContainer();
                // IsNullOrEmpty is checked first, so ContainsKey is not reached on a null or empty
                // dictionary.
                if (internalLevelContent.InternalBoardsContainer.MatrixBoards.IsNullOrEmpty() == false && internalLevelContent.InternalBoardsContainer.MatrixBoards.ContainsKey(token))
                {
                    filteredInternalBoardsContainer.MatrixBoards = new System.Collections.Generic.Dictionary<string, Saltr.UnitySdk.Domain.InternalModel.Matrix.SLTInternalMatrixBoard>();
                    filteredInternalBoardsContainer.MatrixBoards.Add(token, internalLevelContent.InternalBoardsContainer.MatrixBoards[token]);
                }
                else if (internalLevelContent.InternalBoardsContainer.CanvasBoards.IsNullOrEmpty() == false && internalLevelContent.InternalBoardsContainer.CanvasBoards.ContainsKey(token))
                {
                    filteredInternalBoardsContainer.CanvasBoards = new System.Collections.Generic.Dictionary<string, Saltr.UnitySdk.Domain.InternalModel.Canvas.SLTInternalCanvasBoard>();
                    filteredInternalBoardsContainer.CanvasBoards.Add(token, internalLevelContent.InternalBoardsContainer.CanvasBoards[token]);
                }

                if (filteredInternalBoardsContainer.MatrixBoards.IsNullOrEmpty() == false || filteredInternalBoardsContainer.CanvasBoards.IsNullOrEmpty() == false)
                {
                    SLTMatchingRules matchingRules = null;

                    // Matching rules are passed on only when this board is in IncludedBoards;
                    // otherwise null is passed, which turns matching off for the board.
                    var matchingRulesAvailableForBoard = internalLevelContent.MatchingRules != null && internalLevelContent.MatchingRules.IncludedBoards.Contains(token);
                    if (matchingRulesAvailableForBoard)
                    {
                        matchingRules = internalLevelContent.MatchingRules;
                    }

                    SLTLevelContent generatedLevelContent = RegenerateBoards(filteredInternalBoardsContainer, internalLevelContent.AssetTypesContainer, matchingRules);
                    generatedLevelContent.PropertyObjects = internalLevelContent.PropertyObjects;
                    generatedLevelContent.Version = internalLevelContent.Version;

                    return generatedLevelContent;
                }
            }
            return null;
        }

        /// <summary>
        /// Generates every board. The matching rules are passed as they are, and the matrix
        /// generator checks each board against IncludedBoards itself.
        /// </summary>
        public static SLTLevelContent RegenerateBoards(this SLTInternalLevelContent internalLevelContent)
        {
            var generatedLevelContent = RegenerateBoards(internalLevelContent.InternalBoardsContainer, internalLevelContent.AssetTypesContainer, internalLevelContent.MatchingRules);
            generatedLevelContent.PropertyObjects = internalLevelContent.PropertyObjects;
            generatedLevelContent.Version = internalLevelContent.Version;

            return generatedLevelContent;
        }

        /// <summary>
        /// Both generators receive the container's dictionaries as they are, and the matrix
        /// generator returns null for a null dictionary.
        /// </summary>
        public static SLTLevelContent RegenerateBoards(SLTInternalBoardsContainer internalBoardsContainer, SLTAssetTypesContainer assetTypesContainer, SLTMatchingRules matchingRules)
        {
            return new SLTLevelContent
            {
                MatrixBoards = SLTMatrixGenerator.RegenerateBoards(internalBoardsContainer.MatrixBoards, assetTypesContainer.MatrixAssetTypes, matchingRules),
                CanvasBoards = SLTCanvasGenerator.RegenerateBoards(internalBoardsContainer.CanvasBoards, assetTypesContainer.Canvas2DAssetTypes)
            };
        }
    }
}

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Saltr.UnitySdk.ApiCall;
using Saltr.UnitySdk.Domain.InternalModel;
using Saltr.UnitySdk.Domain.Model;
using Saltr.UnitySdk.Domain.Model.Matrix;
using Saltr.UnitySdk.Network;
using Servers;
using UnityEngine;

namespace Rush.Tests
{
    /// <summary>The Saltr client library against its server stand-in (serving src/Resources/Saltr), and level generation.</summary>
    public class SaltrTests : IDisposable
    {
        readonly Server _server;

        public SaltrTests()
        {
            EngineHost.Reset();
            _server = GameTest.StartServer("1.0.0", out var url);
            Environment.SetEnvironmentVariable("RUSH_SERVER_URL", url);
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("RUSH_SERVER_URL", null);
            _server.Stop();
        }

        static SLTDownloadResult Await(Action<Action<SLTDownloadResult>> start)
        {
            SLTDownloadResult result = null;
            start(r => result = r);
            Assert.Null(result);
            for (int i = 0; result == null && i < 5; i++) EngineHost.Step();
            return result;
        }

        static SLTDownloadResult Download(string url) =>
            Await(callback => SLTDownloadManager.Instance.AddDownload(url, callback, 0f, SLTDownloadResultType.Text));

        static string Token(SLTMatrixBoard board, int row, int col) => board.Cells[row, col].GetAssetByLayerToken("main")?.Token;

        [Fact]
        public void GetAppDataHandsBackTheServedAppDataWhoseLevelContentsLoad()
        {
            var call = new SLTApiCallGetAppData("key", "device");
            var result = Await(callback => call.Execute(callback));
            Assert.Null(result.Error);
            Assert.False(call.IsInProgress);
            var appData = JsonConvert.DeserializeObject<SLTResponse<SLTAppData>>(result.Text).Response.Single();
            Assert.True(appData.Success);
            Assert.Equal(new[] { "GameLevels", "BonusLevels", "Heroes" }, appData.Features.Select(f => f.Token));
            Assert.Equal(0L, ((Dictionary<string, object>)appData.Features[2].Properties["Apple_Droid"])["GemPrice"]);
            Assert.Equal("GemPrices", appData.Experiments.Single().Token);

            var levels = JsonConvert.DeserializeObject<Dictionary<string, List<SLTLevel>>>(appData.Features[0].PropertiesJson)["Levels"];
            Assert.Equal(Enumerable.Range(0, 12), levels.Select(l => l.GlobalIndex));
            var content = SLTInternalLevelContent.Deserialize(Download(levels[11].Url).Text).RegenerateBoards();
            var board = content.MatrixBoards["board0"];
            Assert.Equal((25, 9), (board.Rows, board.Cols));
            Assert.Contains(Token(board, 0, 4), new[] { "Tile", "Gem" });
        }

        [Fact]
        public void AddPropertiesSendsItsArgumentsWithCustomKeysAsTheyAre()
        {
            var customProperties = new Dictionary<string, object> { { "GemBalance", 5 } };
            var call = new SLTApiCallAddProperties("key", "device", customProperties: customProperties);
            var result = Await(callback => call.Execute(callback));
            Assert.True(JsonConvert.DeserializeObject<SLTResponse<SLTBaseEntity>>(result.Text).Response.Single().Success);
            var args = JObject.Parse(_server.Received.Single());
            Assert.Equal("addProperties", (string)args["action"]);
            Assert.Equal("device", (string)args["deviceId"]);
            Assert.Equal(5, (int)args["customProperties"]["GemBalance"]);
        }

        [Fact]
        public void AFailedDownloadHandsBackItsError() =>
            Assert.Equal("404 Not Found", Download("https://api.saltr.com/levels/main/99.json").Error);

        const string Level = @"{'Version': '3',
 'Boards': {
  'Matrix': {
   'b': {'Token': 'b', 'Rows': 2, 'Cols': 6, 'Checkpoints': {}, 'Layers': {'main': {'Index': 0,
    'AssetRules': [{'AssetId': 't', 'StateId': 's', 'Row': 0, 'Col': 0, 'Name': 'start'}],
    'Chunks': [
     {'Cells': [[1,0],[2,0],[3,0]], 'AssetRules': [{'AssetId': 'g', 'StateId': 's', 'DistributionType': 'Count', 'DistributionValue': 2}]},
     {'Cells': [[0,1],[1,1],[2,1],[3,1]], 'AssetRules': [{'AssetId': 'g', 'StateId': 's', 'DistributionType': 'Ratio', 'DistributionValue': 1},
                                                         {'AssetId': 't', 'StateId': 's', 'DistributionType': 'Ratio', 'DistributionValue': 3}]},
     {'Cells': [[4,0],[5,0],[4,1],[5,1]], 'AssetRules': [{'AssetId': 'o', 'StateId': 's', 'DistributionType': 'Random'},
                                                         {'AssetId': 't', 'StateId': 's', 'DistributionType': 'Random'}]}]}}},
   'm': {'Token': 'm', 'Rows': 4, 'Cols': 4, 'Checkpoints': {}, 'Layers': {'main': {'Index': 0, 'AssetRules': [],
    'Chunks': [{'Cells': [[0,0],[1,0],[2,0],[3,0],[0,1],[1,1],[2,1],[3,1],[0,2],[1,2],[2,2],[3,2],[0,3],[1,3],[2,3],[3,3]],
                'AssetRules': [{'AssetId': 't', 'StateId': 's', 'DistributionType': 'Count', 'DistributionValue': 4},
                               {'AssetId': 'g', 'StateId': 's', 'DistributionType': 'Count', 'DistributionValue': 4},
                               {'AssetId': 'o', 'StateId': 's', 'DistributionType': 'Count', 'DistributionValue': 4},
                               {'AssetId': 'x', 'StateId': 's', 'DistributionType': 'Count', 'DistributionValue': 4}]}]}}}},
  'Canvas2D': {
   'c': {'Token': 'c', 'Width': 10, 'Height': 5, 'Checkpoints': {}, 'Layers': {'bg': {'Index': 0, 'AssetRules': [{'AssetId': 'p', 'StateId': 's', 'X': 1.5, 'Y': 2}]}}}}},
 'Assets': {
  'Matrix': {'t': {'Token': 'Tile', 'States': {'s': {}}}, 'g': {'Token': 'Gem', 'States': {'s': {}}},
             'o': {'Token': 'Obstacle', 'States': {'s': {}}}, 'x': {'Token': 'Slider', 'States': {'s': {}}}},
  'Canvas2D': {'p': {'Token': 'Pipe', 'States': {'s': {'Width': 2}}}}},
 'MatchingRules': {'SquareMatch': true, 'MatchSize': 3, 'IncludedBoards': ['m']}}";

        [Fact]
        public void ALevelRegeneratesTheBoardsCellsAndAssetsItDescribes()
        {
            var internalContent = SLTInternalLevelContent.Deserialize(Level);
            var content = internalContent.RegenerateBoards();
            Assert.Equal("3", content.Version);

            var b = content.MatrixBoards["b"];
            Assert.Equal(("Tile", "start"), (Token(b, 0, 0), b.Cells[0, 0].GetAssetByLayerToken("main").Name));
            Assert.Equal(new[] { null, "Gem", "Gem" }, new[] { 1, 2, 3 }.Select(col => Token(b, 0, col)).OrderBy(t => t));
            Assert.Equal(new[] { "Gem", "Tile", "Tile", "Tile" }, new[] { 0, 1, 2, 3 }.Select(col => Token(b, 1, col)).OrderBy(t => t));
            var random = new[] { Token(b, 0, 4), Token(b, 0, 5), Token(b, 1, 4), Token(b, 1, 5) };
            Assert.Equal(new[] { "Obstacle", "Tile" }, random.Distinct().OrderBy(t => t));

            var canvasAsset = content.CanvasBoards["c"].AssetsByLayerToken["bg"].Single();
            Assert.Equal(("Pipe", 1.5f, 2f, 1f), (canvasAsset.Token, canvasAsset.X, canvasAsset.State.Width, canvasAsset.ScaleX));

            // Matching rules: every regeneration of board m is free of matches.
            for (int seed = 0; seed < 20; seed++)
            {
                UnityEngine.Random.InitState(seed);
                var m = internalContent.RegenerateBoard("m").MatrixBoards["m"];
                for (int row = 0; row < 4; row++)
                    for (int col = 0; col < 4; col++)
                    {
                        var token = Token(m, row, col);
                        Assert.NotNull(token);
                        Assert.False(col >= 2 && Token(m, row, col - 1) == token && Token(m, row, col - 2) == token);
                        Assert.False(row >= 2 && Token(m, row - 1, col) == token && Token(m, row - 2, col) == token);
                        Assert.False(row >= 1 && col >= 1 && Token(m, row - 1, col) == token && Token(m, row, col - 1) == token && Token(m, row - 1, col - 1) == token);
                    }
            }
        }

        [Fact]
        public void RatioRulesShareOutTheWholeChunk()
        {
            string Chunk(int row, int count, string rules) =>
                $"{{'Cells': [{string.Join(",", Enumerable.Range(0, count).Select(col => $"[{col},{row}]"))}], 'AssetRules': [{rules}]}}";
            string Rule(string asset, int ratio) => $"{{'AssetId': '{asset}', 'StateId': 's', 'DistributionType': 'Ratio', 'DistributionValue': {ratio}}}";
            var level = $@"{{'Boards': {{'Matrix': {{'r': {{'Token': 'r', 'Rows': 2, 'Cols': 24, 'Checkpoints': {{}}, 'Layers': {{'main': {{'Index': 0, 'AssetRules': [],
                'Chunks': [{Chunk(0, 10, $"{Rule("t", 3)}, {Rule("g", 1)}, {Rule("o", 1)}")}, {Chunk(1, 24, $"{Rule("t", 2)}, {Rule("g", 1)}")}]}}}}}}}}}},
                'Assets': {{'Matrix': {{'t': {{'Token': 'Tile', 'States': {{'s': {{}}}}}}, 'g': {{'Token': 'Gem', 'States': {{'s': {{}}}}}}, 'o': {{'Token': 'Obstacle', 'States': {{'s': {{}}}}}}}}}}}}";
            var r = SLTInternalLevelContent.Deserialize(level).RegenerateBoards().MatrixBoards["r"];
            string Counts(int row, int count) =>
                string.Join(" ", Enumerable.Range(0, count).GroupBy(col => Token(r, row, col)).OrderBy(g => g.Key).Select(g => $"{g.Key}:{g.Count()}"));
            Assert.Equal("Gem:2 Obstacle:2 Tile:6", Counts(0, 10));
            Assert.Equal("Gem:8 Tile:16", Counts(1, 24));
        }

        [Fact]
        public void AChunkNeverTakesMoreAssetsThanItHasCells()
        {
            string Board(string token, string rules) => $@"'{token}': {{'Token': '{token}', 'Rows': 1, 'Cols': 10, 'Checkpoints': {{}}, 'Layers': {{'main': {{'Index': 0, 'AssetRules': [],
                'Chunks': [{{'Cells': [{string.Join(",", Enumerable.Range(0, 10).Select(col => $"[{col},0]"))}], 'AssetRules': [{rules}]}}]}}}}}}";
            string Rule(string asset, string distribution) => $"{{'AssetId': '{asset}', 'StateId': 's', 'DistributionType': {distribution}}}";
            // Random rules whose picks may outnumber the cells; count rules of fewer assets than cells under matching rules.
            var level = SLTInternalLevelContent.Deserialize($@"{{'Boards': {{'Matrix': {{
                {Board("r", string.Join(",", new[] { "t", "g", "o", "t", "g" }.Select(asset => Rule(asset, "'Random'"))))},
                {Board("m", Rule("g", "'Count', 'DistributionValue': 7") + "," + Rule("t", "'Count', 'DistributionValue': 1"))}}}}},
                'Assets': {{'Matrix': {{'t': {{'Token': 'Tile', 'States': {{'s': {{}}}}}}, 'g': {{'Token': 'Gem', 'States': {{'s': {{}}}}}}, 'o': {{'Token': 'Obstacle', 'States': {{'s': {{}}}}}}}}}},
                'MatchingRules': {{'SquareMatch': false, 'MatchSize': 3, 'IncludedBoards': ['m']}}}}");
            for (int seed = 0; seed < 100; seed++)
            {
                UnityEngine.Random.InitState(seed);
                var boards = level.RegenerateBoards().MatrixBoards;
                Assert.All(Enumerable.Range(0, 10), col => Assert.NotNull(Token(boards["r"], 0, col)));
                Assert.Equal(8, Enumerable.Range(0, 10).Count(col => Token(boards["m"], 0, col) != null));
            }
        }

        [Fact]
        public void AMissingBoardTokenRegeneratesNothing() =>
            Assert.Null(SLTInternalLevelContent.Deserialize(Level).RegenerateBoard("none"));
    }
}

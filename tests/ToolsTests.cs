/*
 * Runs the wrapper's tool buttons by calling their private click handlers through GameFolder.Call
 * over a temporary game folder. Clearing the cache must delete exactly the Blueprints.pak files
 * two folders below Assets, even read-only ones. The asset editor button must start the engine in
 * depot mode.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using WrapperNS;
using Xunit;

namespace Tests
{
    public class ToolsTests
    {
        [Fact]
        public void ClearCacheDeletesEachBlueprintsPakTwoFoldersBelowAssetsOnly()
        {
            using (GameFolder game = new GameFolder())
            using (Wrapper wrapper = new Wrapper())
            {
                // These sit exactly two levels below Assets; the files kept sit one or three
                // levels down, have another name, or lie under another root.
                string[] cleared = { game.Write("Assets/A/B/Blueprints.pak", "x"), game.Write("Assets/C/D/Blueprints.pak", "x") };
                string[] kept = { game.Write("Assets/A/Blueprints.pak", "x"), game.Write("Assets/A/B/E/Blueprints.pak", "x"),
                    game.Write("Assets/A/B/Other.pak", "x"), game.Write("Content/A/B/Blueprints.pak", "x") };
                // A read-only file must still be deleted.
                File.SetAttributes(cleared[1], FileAttributes.ReadOnly);
                GameFolder.Call(wrapper, "ClearCacheBtn_Click", null, EventArgs.Empty);
                Assert.All(cleared, path => Assert.False(File.Exists(path)));
                Assert.All(kept, path => Assert.True(File.Exists(path)));
            }
        }

        [Fact]
        public void AssetEditorButtonStartsTheAssetEditorOnTheSavedSettings()
        {
            using (GameFolder game = new GameFolder())
            using (Wrapper wrapper = new Wrapper())
            {
                // The log is deleted first so that it holds only what this click produces.
                File.Delete(game.PathOf("GameManager.log"));
                GameFolder.Call(wrapper, "DepotBtn_Click", null, EventArgs.Empty);
                Stopwatch waited = Stopwatch.StartNew();
                // The log may fill after the handler returns, so the test polls for RWRun for up
                // to 60 seconds.
                while (!game.Log.Contains("RWRun") && waited.Elapsed < TimeSpan.FromSeconds(60))
                    Thread.Sleep(100);
                // Depot mode sets assetEditor=true and passes the default resolution as option0.
                Assert.StartsWith("RWInitForWrapper\ncommandLine=start_up_mode=depot\nassetEditor=true\noption0=1024x768\n", game.Log);
            }
        }
    }
}

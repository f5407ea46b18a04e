/*
 * Runs the global biome replace on one dimension of the shared test world with two rules and
 * checks the Biomes array of every written chunk, so the first rule that matches a biome decides
 * its new value.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using MCCToolChest.controls;
using MCCToolChest.forms;
using MCCToolChest.model;
using Substrate.Nbt;
using Xunit;
using static MCCToolChest.Tests.EntityEditorDialogTests;

namespace MCCToolChest.Tests
{
    public class BiomeReplaceGlobalTests
    {
        [Fact]
        public void RulesChangeTheBiomesOfEveryChunkInTheDimensionFirstMatchFirst()
        {
            using (SearchReplaceWorld world = new SearchReplaceWorld())
            {
                // The lambda runs on the form opened through the named main-form handler; the
                // outer assertion needs SaveEnabledAfter to return true afterwards.
                Assert.True(MainFormTests.SaveEnabledAfter<BiomeReplaceGlobal>(world.Folder, "OnBiomeReplaceGlobalClick", form =>
                {
                    Field<ComboBox>(form, "comboDimension").SelectedValue = world.Dimension;
                    // Biome 2 becomes 5; every other biome matches the "any" rule (1000) and becomes 8.
                    Field<ReplaceBiomeConfig>(form, "replaceBiomeConfig1").DisplayBiomeChangeList(new List<BiomeChange>
                    {
                        new BiomeChange { FromBiome = 2, ToBiome = 5 }, new BiomeChange { FromBiome = 1000, ToBiome = 8 }
                    });
                    Label status = Field<Label>(form, "labelStatus");
                    Field<Button>(form, "button1").PerformClick();
                    // The replace finishes after the click returns, so the chunks are read only
                    // once the status text reports completion.
                    SearchReplaceWorld.PumpUntil(() => status.Text == "replacement complete");
                    Assert.True(form.ChangesMade);

                    // Per chunk, index i holds 5 where i % 3 == 2 (2, 5, 8 …) and 8 everywhere
                    // else.
                    byte[] expected = Enumerable.Range(0, 256).Select(i => (byte)(i % 3 == 2 ? 5 : 8)).ToArray();
                    // Eight chunks must have been written, and each one is read back by its key.
                    Assert.Equal(8, world.Written.Count);
                    foreach (var chunk in world.Written.Keys)
                        Assert.Equal(expected, (byte[])(TagNodeByteArray)world.Read(chunk.Item1, chunk.Item2)["Biomes"]);
                }));
            }
        }
    }
}

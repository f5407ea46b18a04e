/*
 * Drives the biome editor without showing it: a left click in the 16 x 16 grid paints the left
 * selector's biome, and only the OK handler writes the result into the caller's array.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using MCCToolChest.controls;
using MCCToolChest.forms;
using Xunit;
using static MCCToolChest.Tests.EntityEditorDialogTests;

namespace MCCToolChest.Tests
{
    public class BiomeEditorTests
    {
        [Fact]
        public void ABiomePaintedInTheGridIsWrittenToItsIndexOnOk()
        {
            Startup.Run();
            byte[] biomes = new byte[256];
            using (var editor = new BiomeEditor(biomes, 4, -3))
            {
                BindingFlags hidden = BindingFlags.Instance | BindingFlags.NonPublic;
                // Field, imported from EntityEditorDialogTests, reads a private field of the form
                // by its name.
                var selector = Field<BiomeSelector>(editor, "biomeSelectorLeft");
                var grid = Field<BiomeUI>(editor, "biomeUI");
                selector.Biome = 6;

                // Cells are 27 pixels wide from 10, x across and z down: column 2, row 1 is index 2 * 16 + 1.
                typeof(Control).GetMethod("OnMouseDown", hidden).Invoke(grid, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 10 + 54 + 5, 10 + 27 + 5, 0) });
                // Before OK the painted cell is still 0 in the array handed to the editor, so
                // painting alone does not write it.
                Assert.Equal(0, biomes[33]);

                typeof(BiomeEditor).GetMethod("okButton_Click", hidden).Invoke(editor, new object[] { null, EventArgs.Empty });
                Assert.Equal(DialogResult.OK, editor.DialogResult);
                Assert.Equal(6, biomes[2 * 16 + 1]);
                // Exactly one of the 256 entries changed.
                Assert.Equal(255, Array.FindAll(biomes, b => b == 0).Length);
            }
        }
    }
}

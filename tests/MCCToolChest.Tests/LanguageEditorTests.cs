/*
 * Builds a temporary world holding a game-rules file, makes it the current folder, and drives the
 * language editor as a user would: pick the second language, retype its first message and press
 * OK. The file is then reloaded and described again, and it must match the original description
 * with only that one message changed. The previous current folder is restored and the world
 * deleted even when an assertion fails.
 */
using System;
using System.IO;
using System.Windows.Forms;
using LanguagesEditor;
using MCCToolChest.model;
using MCCToolChest.utils;
using Xunit;
using static MCCToolChest.Tests.EntityEditorDialogTests;

namespace MCCToolChest.Tests
{
    public class LanguageEditorTests
    {
        [Fact]
        public void AMessageEditedInTheLanguageEditorIsWrittenToTheOpenWorldsGameRulesFile()
        {
            string folder = GRFEditorTests.WorldWithGrf(GRFEditorTests.BuildGrf(false));
            string before = GRFEditorTests.Describe(GRFEditorTests.Parse(GRFUtils.LoadGRF(folder)));
            string current = Working.GetCurrentFolder();
            // The editor is built with no arguments, so the world reaches it only through this
            // current folder.
            Working.SetCurrentFolder(folder);
            try
            {
                using (LanguageEditor editor = new LanguageEditor())
                {
                    editor.Show();
                    Field<ComboBox>(editor, "languageBox").SelectedIndex = 1;
                    DataGridView grid = Field<DataGridView>(editor, "messageGrid");
                    Assert.Equal("Hallo", grid.Rows[0].Cells[1].Value);
                    grid.CurrentCell = grid.Rows[0].Cells[1];
                    grid.BeginEdit(true);
                    grid.EditingControl.Text = "Servus";
                    Field<Button>(editor, "okButton").PerformClick();
                    Assert.Equal(DialogResult.OK, editor.DialogResult);
                }

                Assert.Equal(before.Replace("=Hallo]", "=Servus]"), GRFEditorTests.Describe(GRFEditorTests.Parse(GRFUtils.LoadGRF(folder))));
            }
            finally
            {
                Working.SetCurrentFolder(current);
                Directory.Delete(folder, true);
            }
        }
    }
}

/*
 * Builds game rules files byte by byte, writes them into temporary world folders and drives the
 * GRF editor control and its dialogs. The checks cover edits made through the UI: a changed rule
 * value, a changed message, a rule dragged into a container and a rule deleted, each read back
 * from the saved file with nothing else changed. WithDialogs answers the modal dialogs these
 * actions open by polling the open forms on a timer. Describe flattens a parsed file to one line,
 * so each test predicts the saved file by string replacement on the description of the original.
 * BuildGrf with Block, Int and Str writes big-endian lengths and UTF-8 text.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using GrfExport;
using MCCToolChest.controls;
using MCCToolChest.forms;
using MCCToolChest.MCSBCode.GRFSupport;
using MCCToolChest.utils;
using Xunit;

namespace MCCToolChest.Tests
{
    public class GRFEditorTests
    {
        /// <summary>
        /// Looked up names used as the names of rules 1 and 4 in the built file.
        /// </summary>
        private static readonly string Container = StringLookup.StringTable.GetString(50438);
        private static readonly string LongRule = StringLookup.StringTable.GetString(45946);
        /// <summary>
        /// The editor's event handlers are private, so the tests reach them by reflection with
        /// these flags.
        /// </summary>
        private const BindingFlags Hidden = BindingFlags.Instance | BindingFlags.NonPublic;

        /// <summary>
        /// Runs once with an owner per message and once with one owner shared by all, the two
        /// layouts BuildGrf writes.
        /// </summary>
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void ARuleAndAMessageEditedInTheEditorAreSavedAndNothingElseChanges(bool oneOwner)
        {
            string folder = WorldWithGrf(BuildGrf(oneOwner));
            byte[] file = GRFUtils.LoadGRF(folder);
            GRFParser before = Parse(file);
            // Parsing and serializing the untouched file gives back the same bytes, so any later
            // difference comes from the edits.
            Assert.Equal(file, new GrfSerializer().Serialize(before.Rules, before.RuleItems, before.Messages, folder));

            List<string> dialogs = new List<string>();
            string edited = null;
            using (GRFEditorUI editor = new GRFEditorUI())
            {
                WithDialogs(dialogs, () =>
                {
                    editor.InitGRFEditor(folder);
                    TreeView rules = Find<TreeView>(editor, "treeViewGRFSetting");
                    // The first child of the first root node is rule 2, holding x=1 inside the
                    // outer container; its node text is the rule name, " <=> " and the value.
                    rules.SelectedNode = rules.Nodes[0].Nodes[0];
                    typeof(GRFEditorUI).GetMethod("GRFRuleEdit_DoubleClick", Hidden).Invoke(editor, null);
                    Assert.Equal(Describe(2) + " <=> x=2", rules.Nodes[0].Nodes[0].Text);

                    TreeView messages = Find<TreeView>(editor, "treeViewMessages");
                    // The second language node is "de", and its first message is Hallo.
                    messages.SelectedNode = messages.Nodes[1].Nodes[0];
                    typeof(GRFEditorUI).GetMethod("MessageEdit_DoubleClick", Hidden).Invoke(editor, null);
                    // The node text starts with the owner or message id and " <=> ", which is cut
                    // off to leave the message as the editor shows it.
                    edited = messages.Nodes[1].Nodes[0].Text.Substring((oneOwner ? "owner" : "m1").Length + " <=> ".Length);
                    Assert.True(editor.GrfChanged);
                    // UpdateGRF writes the edited rules and messages back to the world's file, and
                    // opens the message box noted as "Game rules".
                    editor.UpdateGRF();
                }, dialog =>
                {
                    if (dialog is EditGRFRule)
                    {
                        Find<TextBox>(dialog, "txtValue").Text = "x=2";
                        Find<Button>(dialog, "btnOK").PerformClick();
                    }
                    else if (dialog is EditGRFMessage)
                    {
                        Find<RichTextBox>(dialog, "txtMessage").Text = "Auf Wiedersehen";
                        Find<Button>(dialog, "btnOK").PerformClick();
                    }
                    else
                    {
                        // Any other dialog, such as the message box after saving, is simply
                        // closed.
                        dialog.Close();
                    }
                });
            }

            Assert.Equal(new[] { "EditGRFRule", "EditGRFMessage", "Game rules" }, dialogs);
            // Mono's rich text box ends the text it gives back with a line break.
            Assert.StartsWith("Auf Wiedersehen", edited);
            // Only the rule's value and the German message should change, so the description of
            // the original with those two parts replaced is what the saved file must give.
            string expected = Describe(before).Replace("2=x=1", "2=x=2").Replace("=Hallo]", "=" + edited + "]");
            // Shows that both replacements found their text, so the final check can't pass on an
            // unchanged file.
            Assert.NotEqual(Describe(before), expected);
            Assert.Equal(expected, Describe(Parse(GRFUtils.LoadGRF(folder))));
        }

        [Fact]
        public void ARuleDraggedIntoAContainerAndARuleDeletedAreSaved()
        {
            string folder = WorldWithGrf(BuildGrf(false));
            GRFParser before = Parse(GRFUtils.LoadGRF(folder));
            List<string> dialogs = new List<string>();
            // The editor sits in a shown form, so the tree view is laid out and its node bounds
            // and screen points are set.
            using (Form host = new Form())
            using (GRFEditorUI editor = new GRFEditorUI())
            {
                editor.Dock = DockStyle.Fill;
                host.Controls.Add(editor);
                host.Show();
                WithDialogs(dialogs, () =>
                {
                    editor.InitGRFEditor(folder);
                    TreeView rules = Find<TreeView>(editor, "treeViewGRFSetting");
                    ListView list = Find<ListView>(editor, "listViewGRFRules");
                    // The dragged item is the list entry of rule 1, the container rule.
                    list.Items.Cast<ListViewItem>().First(i => ((GRFRule)i.Tag).Id == 1).Selected = true;

                    // Dropped on the inner container, the container rule goes in at its end.
                    TreeNode inner = rules.Nodes[0].Nodes[2];
                    rules.SelectedNode = inner;
                    inner.EnsureVisible();
                    // The drop point is 2 pixels inside the inner node's bounds, turned into
                    // screen coordinates since DragEventArgs carries screen positions.
                    System.Drawing.Point at = rules.PointToScreen(new System.Drawing.Point(inner.Bounds.Left + 2, inner.Bounds.Top + 2));
                    DataObject data = new DataObject(typeof(ListView.SelectedListViewItemCollection).FullName, list.SelectedItems);
                    typeof(GRFEditorUI).GetMethod("treeViewGRFSetting_DragDrop", Hidden).Invoke(editor,
                        new object[] { rules, new DragEventArgs(data, 0, at.X, at.Y, DragDropEffects.Copy, DragDropEffects.Copy) });

                    rules.SelectedNode = rules.Nodes[0].Nodes[0];
                    // The drop added to the end of the inner container, so index 0 is still rule
                    // 2, which is deleted here.
                    typeof(GRFEditorUI).GetMethod("GRFRuleDelete", Hidden).Invoke(editor, null);
                    editor.UpdateGRF();
                }, dialog => dialog.Close());
            }

            Assert.Equal(new[] { "Game rules" }, dialogs);
            // Before: 2=x=1, 4 and the inner container with 3=hello. After: rule 2 is gone and the
            // inner container also holds an empty container 1.
            string expected = Describe(before).Replace("{2=x=1,4=,1={3=hello}}", "{4=,1={3=hello,1={}}}");
            Assert.NotEqual(Describe(before), expected);
            Assert.Equal(expected, Describe(Parse(GRFUtils.LoadGRF(folder))));
        }

        [Fact]
        public void TheRuleListShowsOnlyTheRulesOfTheWorldOpenedLast()
        {
            using (GRFEditorUI editor = new GRFEditorUI())
            {
                editor.InitGRFEditor(WorldWithGrf(BuildGrf(false)));
                // The second world replaces the first's rules, so the list shows four entries, not
                // the same ones repeated.
                editor.InitGRFEditor(WorldWithGrf(BuildGrf(true)));
                ListView list = Find<ListView>(editor, "listViewGRFRules");
                Assert.Equal(new[] { "01", "02", "03", "04" }, list.Items.Cast<ListViewItem>().Select(i => i.Text));
            }
        }

        [Fact]
        public void AMessageWithARunOfSpacesOpensAgainWithItsSpaces()
        {
            MessageItem item = new MessageItem("m1", "Hallo");
            string reopened = null;
            // The dialog opens twice on the same item: the first pass types text with two spaces,
            // the second reads what it shows.
            foreach (bool again in new[] { false, true })
            {
                using (EditGRFMessage dialog = new EditGRFMessage(item))
                {
                    WithDialogs(new List<string>(), () => dialog.ShowDialog(), shown =>
                    {
                        RichTextBox text = Find<RichTextBox>(shown, "txtMessage");
                        if (again)
                            reopened = text.Text;
                        else
                            text.Text = "Auf  Wiedersehen";
                        Find<Button>(shown, "btnOK").PerformClick();
                    });
                }
            }

            // StartsWith, since the rich text box may add a line break at the end.
            Assert.StartsWith("Auf  Wiedersehen", reopened);
        }

        /// <summary>
        /// Runs the action while a timer answers each modal dialog it opens, and notes the
        /// dialog's type, or a message box's caption.
        /// </summary>
        internal static void WithDialogs(List<string> seen, Action action, Action<Form> answer)
        {
            // A dialog stays open over several ticks, so the set makes sure each one is noted and
            // answered only once.
            HashSet<Form> answered = new HashSet<Form>();
            // A Windows Forms timer ticks on the UI thread, and a modal dialog's message loop
            // keeps it ticking while ShowDialog blocks the action.
            using (Timer timer = new Timer { Interval = 50 })
            {
                timer.Tick += (s, e) =>
                {
                    // Copied with ToList because answering a dialog closes it and changes
                    // Application.OpenForms while it is being walked.
                    foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible).ToList())
                    {
                        if (answered.Add(dialog))
                        {
                            seen.Add(dialog is EditGRFRule || dialog is EditGRFMessage ? dialog.GetType().Name : dialog.Text);
                            answer(dialog);
                        }
                    }
                };
                timer.Start();
                // Runs on the calling thread; the timer is disposed once the action returns.
                action();
            }
        }

        private static T Find<T>(Control parent, string name) where T : Control
        {
            // Single throws unless exactly one control with that name is found anywhere under the
            // parent.
            return (T)parent.Controls.Find(name, true).Single();
        }

        internal static string WorldWithGrf(byte[] grf)
        {
            // The folder name ends with a separator, and a new GUID keeps each test's world apart.
            string folder = Path.Combine(Path.GetTempPath(), "grf" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
            // Creates the folder GetGRFPath places the file in, since WriteAllBytes does not
            // create folders.
            Directory.CreateDirectory(Path.GetDirectoryName(GRFUtils.GetGRFPath(folder)));
            File.WriteAllBytes(GRFUtils.GetGRFPath(folder), grf);
            return folder;
        }

        internal static GRFParser Parse(byte[] file)
        {
            GRFParser parser = new GRFParser();
            parser.Parse(file);
            return parser;
        }

        private static string Describe(int rule)
        {
            // Index 0 is an empty name, and 1 to 4 are the names BuildGrf writes for rules 1 to 4.
            return new[] { "", Container, "Give", "Spawn", LongRule }[rule];
        }

        /// <summary>
        /// The parsed rules, rule items and messages in one line.
        /// </summary>
        internal static string Describe(GRFParser parser)
        {
            // Gives rules as id:name, then the nested rule items, then each language with its
            // messages, such as en[m1=Hello,m2=Bye].
            return string.Join(",", parser.Rules.Values.Select(r => r.Id + ":" + r.Name)) + " " + Describe(parser.RuleItems) + " " +
                string.Join(",", parser.Messages.Select(l => l.Language + "[" + string.Join(",", l.Messages.Select(m => m.MessageId + "=" + m.Message)) + "]"));
        }

        private static string Describe(List<GRFRuleItem> items)
        {
            // A container's rules follow its value in braces, e.g. 1={3=hello} for a container
            // holding rule 3 with value hello.
            return "{" + string.Join(",", items.Select(i => i.Id + "=" + i.Value + (i.Rules == null ? "" : Describe(i.Rules)))) + "}";
        }

        /// <summary>
        /// A game rules file as the parser reads it: header words, two languages of messages (each
        /// with its owner, or one owner for all), bytes the parser skips, the rule names, and the
        /// rule items - a container holding a rule with a value, the rule read with five zero
        /// bytes, and a container with one rule - then a rule at the top and bytes after them.
        /// </summary>
        internal static byte[] BuildGrf(bool oneOwner)
        {
            MemoryStream s = new MemoryStream();
            // A placeholder word, overwritten below once the position of the rule names is known.
            Int(s, 0);
            Int(s, 0x01020304);
            Int(s, 2);
            if (oneOwner)
            {
                Int(s, 0);
                s.WriteByte(9);
                Str(s, "owner");
            }
            // The blocks are built first, so their lengths can be written in the language index
            // that comes before them.
            byte[] en = Block("en", oneOwner, "m1", "Hello", "m2", "Bye");
            byte[] de = Block("de", oneOwner, "m1", "Hallo");
            Str(s, "en");
            Int(s, en.Length);
            Str(s, "de");
            Int(s, de.Length);
            s.Write(en, 0, en.Length);
            s.Write(de, 0, de.Length);
            s.Write(new byte[] { 0xAA, 0xBB, 0xCC }, 0, 3);

            // The first word is set to where the rule names start, less 15, and writing resumes
            // there.
            long rulesAt = s.Position;
            s.Position = 0;
            Int(s, (int)rulesAt - 15);
            s.Position = rulesAt;
            Int(s, 5);
            // Five names, for rules 0 to 4, with rule 0's name empty.
            for (int i = 0; i < 5; i++)
            {
                Str(s, Describe(i));
            }
            s.Write(new byte[] { 1, 2, 3, 4, 5, 6, 7 }, 0, 7);

            // The items parse as a container 1 holding 2=x=1, 4 and a container 1 holding 3=hello,
            // followed by 3=top at the top level, the text the tests' replacements edit.
            Bytes(s, 1, 0, 0, 0);
            Bytes(s, 2); Str(s, "x=1"); Bytes(s, 0, 0, 0);
            Bytes(s, 4, 0, 0, 0, 0, 0);
            Bytes(s, 1, 0, 0, 0);
            Bytes(s, 3); Str(s, "hello"); Bytes(s, 0, 0, 0);
            Bytes(s, 0, 0, 0, 0);
            Bytes(s, 3); Str(s, "top"); Bytes(s, 0, 0, 0);
            // Bytes after the rule items.
            Bytes(s, 0, 0, 0, 9, 9);
            return s.ToArray();
        }

        private static byte[] Block(string language, bool oneOwner, params string[] messages)
        {
            MemoryStream s = new MemoryStream();
            s.WriteByte(8);
            Str(s, language);
            // The message count is half the strings, since they come in id and text pairs.
            Int(s, messages.Length / 2);
            for (int i = 0; i < messages.Length; i += 2)
            {
                // With a shared owner, each message is stored without its own id.
                if (!oneOwner)
                {
                    Str(s, messages[i]);
                }
                Str(s, messages[i + 1]);
            }
            MemoryStream block = new MemoryStream();
            // Each block starts with its own length in a big-endian word, and BuildGrf writes the
            // whole block's length in the index.
            Int(block, (int)s.Length);
            s.WriteTo(block);
            return block.ToArray();
        }

        private static void Bytes(MemoryStream s, params byte[] bytes)
        {
            s.Write(bytes, 0, bytes.Length);
        }

        private static void Int(MemoryStream s, int value)
        {
            // Writes the int big-endian, high byte first.
            Bytes(s, (byte)(value >> 24), (byte)(value >> 16), (byte)(value >> 8), (byte)value);
        }

        private static void Str(MemoryStream s, string value)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(value);
            // A two-byte big-endian length of the UTF-8 bytes, not of the characters, comes before
            // the text.
            Bytes(s, (byte)(bytes.Length >> 8), (byte)bytes.Length);
            Bytes(s, bytes);
        }
    }
}

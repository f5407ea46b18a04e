/*
 * A Windows Forms dialog that edits a MessageItem's id and its text, where colour runs are marked
 * with two-character '§' codes and a "{*}" token reads as a line break. On opening,
 * parseAndApplyGRF turns the stored text into coloured characters in a RichTextBox, and on OK
 * getGRFfromRtf walks the box one character at a time and writes the codes back. PopulateLists
 * indexes the colour table twice, by colour name for writing and by code for reading, and both
 * conversions need those lookups to be built first. Two radio buttons switch between the coloured
 * view and a plain view of the raw codes, going through the same two conversions. Picture groups
 * are removed from the RTF before saving, and images pasted from the list carry a counter in their
 * bottom-right pixel.
 */
#pragma warning disable CS0436
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using System.Windows.Forms;

using NBTExplorer;

using App.Credentials;
using BiomeMapEditor;
using MCCToolChest.utils;
using MCCToolChest.controls;
using MCCToolChest.MCSBCode.GRFSupport;

namespace MCCToolChest.forms
{

    /// <summary>
    /// Summary description for EditGRFMessage.
    /// </summary>
    public class EditGRFMessage : System.Windows.Forms.Form
    {
        /// <summary>
        /// Colour table: Key is the code that opens a coloured run, Owner is the code written to
        /// close it, Description is the colour name passed to Color.FromName and matched against
        /// Color.Name, and Title goes to the drop-down. Keys and Descriptions must each be unique,
        /// because PopulateLists adds them with Dictionary.Add, which throws on a duplicate key.
        /// </summary>
        private List<ApiCredentials> mcsbColorMessageItems = new List<ApiCredentials>
        {
            new ApiCredentials("§0", "§z", "White", "White"),
            new ApiCredentials("§1", "§z", "Dark Blue", "799509579"),
            new ApiCredentials("§2", "§z", "Dark Green", "799114377"),
            new ApiCredentials("§3", "§z", "Dark Aqua", "Darker blue-green"),
            new ApiCredentials("§4", "§z", "Dark Red", "Dirt brown"),
            new ApiCredentials("§5", "§z", "Dark Purple", "Magenta purple"),
            new ApiCredentials("§6", "§z", "Gold", "Gold"),
            new ApiCredentials("§7", "§z", "Gray", "Gray"),
            new ApiCredentials("§8", "§z", "Dark Gray", "Dark Neutral"),
            new ApiCredentials("§9", "§z", "Blue", "Blue"),
            new ApiCredentials("§a", "§y", "Green", "Green"),
            new ApiCredentials("§b", "§y", "Darker blue-green", "Cyan"),
            new ApiCredentials("§c", "§y", "Red", "Red")
        };

        /// <summary>
        /// Codes that, when read back, reset the colour to White instead of selecting a table
        /// entry.
        /// </summary>
        private List<string> reservedColorItemList = new List<string>
        {
            "§z",    //MCN color code
            "§y"     //MCN color code
        };

        /// <summary>
        /// Keyed by Description, so getGRFfromRtf can find the entry for a RichTextBox colour
        /// through Color.Name.
        /// </summary>
        private Dictionary<string, ApiCredentials> GRFColorCodes = new Dictionary<string, ApiCredentials>();
        /// <summary>
        /// Keyed by Key, so parseAndApplyGRF can turn a '§' code back into a colour.
        /// </summary>
        private Dictionary<string, ApiCredentials> GRFColorChars = new Dictionary<string, ApiCredentials>();

        private List<DropDownItem> DropDownColors = new List<DropDownItem>();
        /// <summary>
        /// Shared by both radio-button handlers, so a CheckedChanged raised while one of them is
        /// running is ignored.
        /// </summary>
        private bool inRecursion = false;

        /// <summary>
        /// Grey level stamped into the bottom-right pixel of each image pasted from the list. It
        /// starts at 1 and rises by one per paste.
        /// </summary>
        int imgCount = 1;

        /// <summary>
        /// The message being edited. It is changed only in btnOK_Click, so Cancel leaves it as it
        /// was.
        /// </summary>
        private MessageItem item;
        private Label lblMessageId;
        private TextBox txtMessageId;
        private Label label2;
        private Button btnCancel;
        private Button btnOK;
        private RichTextBox txtMessage;
        private Label lblFormat;
        private Label lblTest;
        private Button btnLinks;
        private RadioButton rbRTF;
        private RadioButton rbASCIlvl;
        private Label label1;
        private TabControl tabsSuggest;
        private TabPage tabImages;
        private ListView lvwImages;
        private ImageList imageList1;
        private System.ComponentModel.IContainer components;
        private BiomeComboBox cboColors;
        private TabPage TAB_SPECIAL_SYMBOLS;

        /// <summary>
        /// PopulateLists must run before the combo is bound and before parseAndApplyGRF, which
        /// reads GRFColorChars to decode the stored text.
        /// </summary>
        public EditGRFMessage(MessageItem messageItem)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            PopulateLists();

            cboColors.DataSource = DropDownColors;

            item = messageItem;

            txtMessageId.Text = messageItem.MessageId;
            parseAndApplyGRF(messageItem.Message);
        }

        /// <summary>
        /// Fills both lookups and the drop-down list from the colour table in one pass. A second
        /// call would throw, because every key would already be present.
        /// </summary>
        private void PopulateLists()
        {
            for (int i = 0; i < mcsbColorMessageItems.Count; i++)
            {
                GRFColorCodes.Add(mcsbColorMessageItems[i].Description, mcsbColorMessageItems[i]);
                GRFColorChars.Add(mcsbColorMessageItems[i].Key, mcsbColorMessageItems[i]);
                DropDownColors.Add(new DropDownItem(mcsbColorMessageItems[i].Key, mcsbColorMessageItems[i].Description, mcsbColorMessageItems[i].Title));
            }
        }

        /// <summary>
        /// getGRFfromRtf also rewrites the editor's RTF without its pictures and moves the
        /// selection, which does not matter here because the dialog closes next.
        /// </summary>
        private void btnOK_Click(object sender, System.EventArgs e)
        {
            item.MessageId = txtMessageId.Text;
            item.Message = getGRFfromRtf();
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Swaps each "{*}" token for the RTF paragraph control word, the reverse of the first step
        /// of convertRTFtoASCII.
        /// </summary>
        private string convertASCIItoRTF(string MessageText)
        {
            MessageText = MessageText.Replace("{*}", "\\par");

            return MessageText;
        }

        /// <summary>
        /// The literal \par and /par sequences become "{*}" first, so the later patterns only match
        /// a "par" with no slash before it. For example, "\pard**newline**" becomes
        /// "{*}d**newline**", and the last replacement does not touch it.
        /// </summary>
        private string convertRTFtoASCII(string MessageText)
        {
            MessageText = MessageText.Replace("\\par", "{*}");
            MessageText = MessageText.Replace("/par", "{*}");
            MessageText = MessageText.Replace("\\par", "{*}");
            MessageText = MessageText.Replace("par**newline**", "**newline**");
            MessageText = MessageText.Replace("pard**newline**", "**newline**");

            return MessageText;
        }

        private void EditGRFMessage_Load(object sender, System.EventArgs e)
        {
            this.Icon = MCCToolChest.Properties.Resources.icon1;
        }

        /// <summary>
        /// Shows a 1-based caret position. With the caret at index 10 on the second line, which
        /// starts at index 7, it reads "Line=2, Column=4".
        /// </summary>
        private void checkCaretPosition()
        {
            int StartPos = txtMessage.SelectionStart;
            int y = txtMessage.GetLineFromCharIndex(StartPos);
            int start_of_line = txtMessage.GetFirstCharIndexFromLine(y);
            int x = StartPos - start_of_line;
            lblFormat.Text = "Line=" + (++y) + ", Column=" + (++x);

            // Mirrors the selection's colour name into the combo text so the drop-down follows the
            // caret.
            Color color = txtMessage.SelectionColor;
            cboColors.Text = color.Name;
        }

        private void txtMessage_CursorChanged(object sender, System.EventArgs e)
        {
            checkCaretPosition();
        }

        private void txtMessage_SelectionChanged(object sender, System.EventArgs e)
        {
            checkCaretPosition();
        }

        /// <summary>
        /// Only the rich-text view applies the chosen colour. In both views focus goes back to the
        /// editor.
        /// </summary>
        private void cboColors_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (rbRTF.Checked)
            {
                string ColorName = cboColors.Text;
                Color c = Color.FromName(ColorName);
                txtMessage.SelectionColor = c;
            }

            txtMessage.Focus();
        }

        /// <summary>
        /// Rebuilds the coded text by reading each character's colour, opening a run with the
        /// entry's Key when the colour changes and closing it with its Owner. For "ab", with 'a' in
        /// a colour whose name is a Description and 'b' in White, the result is Key + "a" + Owner +
        /// "b".
        /// </summary>
        private string getGRFfromRtf()
        {
            char PreviousChar = 'z';
            //Get the contents from the richTextBox. 
            //This contains RTF text(not ASCII text).
            txtMessage.Rtf = ignorePicFromTextEditor(txtMessage.Rtf);
            StringBuilder messageAscii = new StringBuilder();

            Color PreviousColor = Color.FromName("White");
            int length = txtMessage.TextLength;
            for (int i = 0; i < length; i++)
            {
                // Selecting one character is how this loop reads its colour. Each step can also
                // raise SelectionChanged and so update the caret label and combo.
                txtMessage.SelectionStart = i;
                txtMessage.SelectionLength = 1;

                Color CurrentColor = Color.FromName("White");
                char chr = txtMessage.Text[i];

                // A space next to another space counts as part of a run of spaces. It is written
                // as "__" and treated as White, so "a  b" becomes "a____b". The i < length - 1
                // test keeps the look-ahead inside the text.
                bool isSpecialSpace = chr == ' ' && (PreviousChar == ' ' || (i < length - 1 && txtMessage.Text[i + 1] == ' '));

                if (!isSpecialSpace)
                {
                    CurrentColor = txtMessage.SelectionColor;
                }

                // On a colour change the open run is closed first. A colour with no entry in
                // GRFColorCodes leaves PreviousColor at White, so its characters are written
                // without codes.
                if (CurrentColor != PreviousColor)
                {
                    // PreviousColor is only ever White or a colour found in GRFColorCodes, so this
                    // lookup always finds its entry.
                    if (PreviousColor.Name != "White")
                    {
                        messageAscii.Append(GRFColorCodes[PreviousColor.Name].Owner);
                    }

                    PreviousColor = Color.FromName("White");

                    if (CurrentColor.Name != "White")
                    {
                        if (GRFColorCodes.ContainsKey(CurrentColor.Name))
                        {
                            messageAscii.Append(GRFColorCodes[CurrentColor.Name].Key);
                            PreviousColor = CurrentColor;
                        }
                    }
                }

                if (isSpecialSpace)
                {
                    messageAscii.Append("__");
                }
                else
                {
                    messageAscii.Append(chr);
                }
                PreviousChar = chr;
            }

            // This closes a run still open at the end of the text with the run's own Owner code.
            if (PreviousColor.Name != "White")
            {
                messageAscii.Append(GRFColorCodes[PreviousColor.Name].Owner);
            }

            //Return the ASCII string.
            return convertRTFtoASCII(messageAscii.ToString());
        }

        /// <summary>
        /// Copies the RTF with every group that starts with "{\pict" removed. Each removed group,
        /// up to and including the next '}', is handed to parseImage as it ends.
        /// </summary>
        private string ignorePicFromTextEditor(string rtf)
        {
            StringBuilder result = new StringBuilder();

            bool isPICStarted = false;
            StringBuilder builder = new StringBuilder();

            for (int i = 0; i < rtf.Length; i++)
            {
                char ch = rtf[i];

                if (isPICStarted || (ch == '{' && rtf[i + 1] == '\\'
                                    && rtf[i + 2] == 'p'
                                    && rtf[i + 3] == 'i'
                                    && rtf[i + 4] == 'c'
                                    && rtf[i + 5] == 't'))
                {
                    isPICStarted = true;

                    builder.Append(ch);

                    //End of PIC marker.
                    if (ch == '}')
                    {
                        parseImage(builder.ToString());
                        builder.Clear();
                        isPICStarted = false;
                    }

                    continue;
                }

                result.Append(ch);
            }

            return result.ToString();
        }

        /// <summary>
        /// Reads the display size from the picwgoal and pichgoal control words, which are in twips,
        /// and divides by 15, the number of twips per pixel at 96 DPI, so picwgoal480 gives 32. The
        /// hex data after the first space, minus the closing '}', is decoded into a bitmap at that
        /// size, and its bottom-right pixel is read; this is the pixel that lvwImages_DoubleClick
        /// stamps with its counter.
        /// </summary>
        private string parseImage(string rtfPIC)
        {
            char[] spearators = { '\\' };
            string spisok = "";

            //get PIC settings
            string picprefix = rtfPIC.Substring(2, rtfPIC.IndexOf(' ') - 2);
            string[] s1 = picprefix.Split(spearators);

            int picheight = 0;
            int picwidth = 0;
            for (int i = 0; i < s1.Length; i++)
            {
                string tmp = s1[i];
                // picwgoal and pichgoal are tested before picw and pich because they also start
                // with those shorter prefixes.
                if (tmp.StartsWith("picwgoal"))
                {
                    picwidth = getNumFromString(tmp, 8);
                }
                else if (tmp.StartsWith("pichgoal"))
                {
                    picheight = getNumFromString(tmp, 8);
                }
                else if (tmp.StartsWith("picw"))
                {
                    getNumFromString(tmp, 4);
                }
                else if (tmp.StartsWith("pich"))
                {
                    getNumFromString(tmp, 4);
                }
            }

            string pic = rtfPIC.Substring(rtfPIC.IndexOf(' ') + 1);
            pic = pic.Remove(pic.Length - 1);

            byte[] arr1 = HexStringToByteArray(pic.Trim());
            MemoryStream ms1 = new MemoryStream(arr1);
            Bitmap bmp1 = new Bitmap(new Bitmap(ms1), picwidth / 15, picheight / 15);
            Color pixel =  bmp1.GetPixel(bmp1.Width-1,bmp1.Height-1);

            return spisok;
        }

        /// <summary>
        /// Turns pairs of hex digits into bytes and skips whitespace, so "4f 0a" and "4f0a" both
        /// give 0x4F, 0x0A. A lone final digit stays in the buffer and is ignored, and a non-hex
        /// character makes Byte.Parse throw.
        /// </summary>
        private byte[] HexStringToByteArray(string s)
        {
            if (s == null)
            {
                throw new ArgumentNullException("s");
            }
            int len = s.Length;
            Int32 arrayLength = len / 2;
            byte[] arr = new byte[arrayLength];

            //Note: This ensures that we can accept strings with or without white space.
            StringBuilder hex = new StringBuilder(2);
            int counter = 0;
            for (int i = 0; i < len; i++)
            {
                char c = s[i];
                if (char.IsWhiteSpace(c))
                    continue;

                hex.Append(s[i]);

                if (hex.Length == 2)
                {
                    arr[counter] = Byte.Parse(hex.ToString(), System.Globalization.NumberStyles.HexNumber);
                    counter++;
                    hex.Remove(0, 2);
                }
            }

            return arr;
        }

        /// <summary>
        /// Drops RTF paragraph markers from the hex text before handing it to the NBTExplorer
        /// converter.
        /// </summary>
        private byte[] HexStringToByteArrayOld(string input)
        {
            input = input.Replace("/par", "").Replace("\\par", "");
            byte[] data = NBTExplorer.Windows.Utils.ConvertHexStringToByteArray(input);
            return data;
        }

        /// <summary>
        /// Parses the digits after the control word's name, so ("picwgoal480", 8) gives 480. Text
        /// that is not a number gives 0, and a pos past the end of the string makes Substring
        /// throw.
        /// </summary>
        private int getNumFromString(string prefix, int pos)
        {
            int num = 0;
            int.TryParse(prefix.Substring(pos), out num);
            return num;
        }
        

        /// <summary>
        /// Clears the editor and rebuilds it from coded text: '§' codes and "{*}" tokens change the
        /// colour or add a line break, and every other character is appended in the current colour.
        /// For K + "Hi§z{*}x", where K is a table Key, "Hi" takes that entry's colour, §z resets to
        /// White, and then a line break and "x" follow.
        /// </summary>
        private void parseAndApplyGRF(string MessageText)
        {
            // A null message leaves the editor as the designer set it.
            if (MessageText == null) return;

            // Switches to a monospace font at the current size.
            txtMessage.Font = new Font(FontFamily.GenericMonospace, txtMessage.Font.Size);

            bool recording = false;
            string recordedText = "";
            Color resetColor = Color.FromName("White");

            txtMessage.Clear();
            txtMessage.SelectionColor = resetColor;

            // "__" is turned back into a space before the loop, so runs of spaces saved by
            // getGRFfromRtf come back as spaces.
            MessageText = MessageText.Replace("__", " ");

            for (int i = 0; i < MessageText.Length; i++)
            {
                char chr = MessageText[i];

                // A two-character colour code sets the selection colour and is not shown.
                if (!recording && chr == '§' && i < MessageText.Length - 1)
                {
                    string code = MessageText.Substring(i, 2);
                    // A '§' pair that is neither reserved nor a Key falls through and is shown as
                    // ordinary text. The i < Length - 1 test also keeps a '§' at the very end as
                    // text.
                    if (reservedColorItemList.Contains(code) || GRFColorChars.ContainsKey(code))
                    {
                        txtMessage.SelectionColor = reservedColorItemList.Contains(code) ? resetColor : Color.FromName(GRFColorChars[code].Description);
                        // Skips the code's second character.
                        i++;
                        continue;
                    }
                }

                // Only a token starting "{*" is buffered up to its '}'. Any other character,
                // apart from a colour code, is appended as it stands.
                if (recording || (i < MessageText.Length - 1 && chr == '{' && MessageText[i + 1] == '*'))
                {
                    recordedText += chr;
                    if (chr == '{') recording = true;
                    if (chr == '}')
                    {

                        // Any "{*...}" token other than "{*}" is shown as it stands.
                        if (recordedText == "{*}")
                        {
                            // The colour is saved and put back around the line break so the text
                            // after it keeps the run's colour.
                            Color selColor = txtMessage.SelectionColor;
                            txtMessage.AppendText(Environment.NewLine);
                            txtMessage.SelectionColor = selColor;
                        }
                        else if (reservedColorItemList.Contains(recordedText))
                        {
                            txtMessage.SelectionColor = resetColor;
                        }
                        else if (GRFColorChars.ContainsKey(recordedText))
                        {
                            Color c = Color.FromName(GRFColorChars[recordedText].Description);
                            txtMessage.SelectionColor = c;
                        }
                        else
                            txtMessage.AppendText(recordedText);

                        recordedText = "";
                        recording = false;
                    }
                }
                else
                    txtMessage.AppendText(chr.ToString());

            }
        }

        /// <summary>
        /// Opens the help page through CallBrowser.
        /// </summary>
        private void btnLinks_Click(object sender, System.EventArgs e)
        {
            string s = "http://wiki.vg/MinecraftWiki/W/User:-FUNCOM-/Server/MCSB/Sandbox";
            CallBrowser browser = new CallBrowser();
            browser.Call(s);
        }

        /// <summary>
        /// Both radio buttons raise CheckedChanged on a switch, so each handler acts only for the
        /// button that became checked. Switching to rich text reparses whatever codes the plain
        /// view holds into coloured text.
        /// </summary>
        private void rbRTF_CheckedChanged(object sender, System.EventArgs e)
        {
            if (!inRecursion)
            {
                inRecursion = true;
                if (rbRTF.Checked)
                {
                    txtMessage.BackColor = Color.FromName("DarkGray");

                    string MessageText = txtMessage.Text;
                    parseAndApplyGRF(MessageText);

                    cboColors.Enabled = true;
                    lblFormat.Visible = true;

                    // The rich-text view fixes the editor at 295 pixels wide, and
                    // txtMessage_SizeChanged keeps it there against the anchors.
                    txtMessage.Width = 295;
                }
                inRecursion = false;
            }
        }

        /// <summary>
        /// Switching to the plain view first converts the coloured text to codes, then shows them
        /// in Gray in an editor widened to 30 pixels short of label1.
        /// </summary>
        private void rbASCIlvl_CheckedChanged(object sender, System.EventArgs e)
        {
            if (!inRecursion)
            {
                inRecursion = true;
                if (rbASCIlvl.Checked)
                {
                    txtMessage.BackColor = Color.FromName("White");

                    string MessageText = getGRFfromRtf();
                    convertFromRtfToAscii(MessageText);

                    cboColors.Enabled = false;
                    lblFormat.Visible = false;

                    txtMessage.Width = label1.Left - 30;
                }
                inRecursion = false;
            }
        }

        private void convertFromRtfToAscii(string MessageText)
        {
            txtMessage.Clear();
            txtMessage.SelectionColor = Color.FromName("Gray");
            txtMessage.Text = MessageText;
        }

        /// <summary>
        /// The clipboard's contents are saved first and restored after pasting, so inserting an
        /// image does not replace what the user had copied.
        /// </summary>
        private void paste(Image img)
        {
            IDataObject clpBak = Clipboard.GetDataObject();
            Clipboard.SetImage(img);
            txtMessage.Paste();
            Clipboard.SetDataObject(clpBak);
        }

        /// <summary>
        /// Stamps the image's bottom-right pixel with grey level imgCount before pasting, so
        /// successive pastes differ in that pixel. Color.FromArgb accepts only 0 to 255, so the
        /// counter must stay within that range.
        /// </summary>
        private void lvwImages_DoubleClick(object sender, EventArgs e)
        {
            if (lvwImages.SelectedItems.Count > 0)
            {
                ListViewItem itm = lvwImages.SelectedItems[0];
                Bitmap p = (Bitmap)imageList1.Images[itm.ImageIndex];
                Color pixel = p.GetPixel(p.Width - 1, p.Height - 1);
                pixel = Color.FromArgb(255, imgCount, imgCount, imgCount);
                p.SetPixel(p.Width - 1, p.Height - 1, pixel);
                paste(p);
                imgCount++;
            }
        }

        /// <summary>
        /// Anchoring resizes the editor with the form, and in the rich-text view this puts the
        /// width back to 295. Setting the same width again does not change the size, so the event
        /// does not repeat.
        /// </summary>
        private void txtMessage_SizeChanged(object sender, EventArgs e)
        {
            if (rbRTF.Checked)
                txtMessage.Width = 295;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-built layout. The rich-text view starts checked, matching the coloured text the
        /// constructor loads, and the image tabs start hidden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditGRFMessage));
            this.lblMessageId = new System.Windows.Forms.Label();
            this.txtMessageId = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.txtMessage = new System.Windows.Forms.RichTextBox();
            this.lblFormat = new System.Windows.Forms.Label();
            this.lblTest = new System.Windows.Forms.Label();
            this.btnLinks = new System.Windows.Forms.Button();
            this.rbRTF = new System.Windows.Forms.RadioButton();
            this.rbASCIlvl = new System.Windows.Forms.RadioButton();
            this.label1 = new System.Windows.Forms.Label();
            this.tabsSuggest = new System.Windows.Forms.TabControl();
            this.tabImages = new System.Windows.Forms.TabPage();
            this.lvwImages = new System.Windows.Forms.ListView();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.TAB_SPECIAL_SYMBOLS = new System.Windows.Forms.TabPage();
            this.cboColors = new BiomeComboBox();
            this.tabsSuggest.SuspendLayout();
            this.tabImages.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblMessageId
            // 
            this.lblMessageId.AutoSize = true;
            this.lblMessageId.Location = new System.Drawing.Point(12, 9);
            this.lblMessageId.Name = "lblMessageId";
            this.lblMessageId.Size = new System.Drawing.Size(62, 13);
            this.lblMessageId.TabIndex = 0;
            this.lblMessageId.Text = "Message Id:";
            // 
            // txtMessageId
            // 
            this.txtMessageId.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtMessageId.Location = new System.Drawing.Point(12, 25);
            this.txtMessageId.Name = "txtMessageId";
            this.txtMessageId.Size = new System.Drawing.Size(462, 20);
            this.txtMessageId.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 57);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(50, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Message:";
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(424, 525);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(50, 23);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.Location = new System.Drawing.Point(365, 525);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(50, 23);
            this.btnOK.TabIndex = 4;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // txtMessage
            // 
            this.txtMessage.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtMessage.BackColor = System.Drawing.Color.DarkGray;
            this.txtMessage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtMessage.DetectUrls = false;
            this.txtMessage.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtMessage.Location = new System.Drawing.Point(15, 73);
            this.txtMessage.Name = "txtMessage";
            this.txtMessage.Size = new System.Drawing.Size(295, 431);
            this.txtMessage.TabIndex = 6;
            this.txtMessage.Text = "";
            this.txtMessage.SelectionChanged += new System.EventHandler(this.txtMessage_SelectionChanged);
            this.txtMessage.CursorChanged += new System.EventHandler(this.txtMessage_CursorChanged);
            this.txtMessage.SizeChanged += new System.EventHandler(this.txtMessage_SizeChanged);
            // 
            // lblFormat
            // 
            this.lblFormat.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblFormat.Location = new System.Drawing.Point(150, 505);
            this.lblFormat.Name = "lblFormat";
            this.lblFormat.Size = new System.Drawing.Size(157, 18);
            this.lblFormat.TabIndex = 10;
            this.lblFormat.Text = "lblTest";
            this.lblFormat.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblTest
            // 
            this.lblTest.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblTest.AutoSize = true;
            this.lblTest.Location = new System.Drawing.Point(325, 148);
            this.lblTest.Name = "lblTest";
            this.lblTest.Size = new System.Drawing.Size(55, 13);
            this.lblTest.TabIndex = 12;
            this.lblTest.Text = "Colors:";
            // 
            // btnLinks
            // 
            this.btnLinks.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnLinks.Location = new System.Drawing.Point(12, 525);
            this.btnLinks.Name = "btnLinks";
            this.btnLinks.Size = new System.Drawing.Size(50, 23);
            this.btnLinks.TabIndex = 13;
            this.btnLinks.Text = "Help";
            this.btnLinks.UseVisualStyleBackColor = true;
            this.btnLinks.Click += new System.EventHandler(this.btnLinks_Click);
            // 
            // rbRTF
            // 
            this.rbRTF.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.rbRTF.AutoSize = true;
            this.rbRTF.Checked = true;
            this.rbRTF.Location = new System.Drawing.Point(333, 92);
            this.rbRTF.Name = "rbRTF";
            this.rbRTF.Size = new System.Drawing.Size(72, 17);
            this.rbRTF.TabIndex = 14;
            this.rbRTF.TabStop = true;
            this.rbRTF.Text = "Rich text";
            this.rbRTF.UseVisualStyleBackColor = true;
            this.rbRTF.CheckedChanged += new System.EventHandler(this.rbRTF_CheckedChanged);
            // 
            // rbASCIlvl
            // 
            this.rbASCIlvl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.rbASCIlvl.AutoSize = true;
            this.rbASCIlvl.Location = new System.Drawing.Point(333, 115);
            this.rbASCIlvl.Name = "rbASCIlvl";
            this.rbASCIlvl.Size = new System.Drawing.Size(47, 17);
            this.rbASCIlvl.TabIndex = 15;
            this.rbASCIlvl.Text = "ASCII";
            this.rbASCIlvl.UseVisualStyleBackColor = true;
            this.rbASCIlvl.CheckedChanged += new System.EventHandler(this.rbASCIlvl_CheckedChanged);
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(325, 73);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(30, 13);
            this.label1.TabIndex = 16;
            this.label1.Text = "View";
            // 
            // tabsSuggest
            // 
            this.tabsSuggest.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabsSuggest.Controls.Add(this.tabImages);
            this.tabsSuggest.Controls.Add(this.TAB_SPECIAL_SYMBOLS);
            this.tabsSuggest.Location = new System.Drawing.Point(328, 203);
            this.tabsSuggest.Name = "tabsSuggest";
            this.tabsSuggest.SelectedIndex = 0;
            this.tabsSuggest.Size = new System.Drawing.Size(146, 301);
            this.tabsSuggest.TabIndex = 17;
            this.tabsSuggest.Visible = false;
            // 
            // tabImages
            // 
            this.tabImages.Controls.Add(this.lvwImages);
            this.tabImages.Location = new System.Drawing.Point(4, 22);
            this.tabImages.Name = "tabImages";
            this.tabImages.Padding = new System.Windows.Forms.Padding(3);
            this.tabImages.Size = new System.Drawing.Size(138, 275);
            this.tabImages.TabIndex = 0;
            this.tabImages.Text = "Images";
            this.tabImages.UseVisualStyleBackColor = true;
            // 
            // lvwImages
            // 
            this.lvwImages.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvwImages.LargeImageList = this.imageList1;
            this.lvwImages.Location = new System.Drawing.Point(3, 3);
            this.lvwImages.Name = "lvwImages";
            this.lvwImages.Size = new System.Drawing.Size(132, 269);
            this.lvwImages.SmallImageList = this.imageList1;
            this.lvwImages.TabIndex = 0;
            this.lvwImages.UseCompatibleStateImageBehavior = false;
            this.lvwImages.View = System.Windows.Forms.View.SmallIcon;
            this.lvwImages.DoubleClick += new System.EventHandler(this.lvwImages_DoubleClick);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "image0.png");
            this.imageList1.Images.SetKeyName(1, "image1.png");
            this.imageList1.Images.SetKeyName(2, "image2.png");
            // 
            // TAB_SPECIAL_SYMBOLS
            // 
            this.TAB_SPECIAL_SYMBOLS.Location = new System.Drawing.Point(4, 22);
            this.TAB_SPECIAL_SYMBOLS.Name = "TAB_SPECIAL_SYMBOLS";
            this.TAB_SPECIAL_SYMBOLS.Padding = new System.Windows.Forms.Padding(3);
            this.TAB_SPECIAL_SYMBOLS.Size = new System.Drawing.Size(138, 275);
            this.TAB_SPECIAL_SYMBOLS.TabIndex = 1;
            this.TAB_SPECIAL_SYMBOLS.Text = "Symbols";
            this.TAB_SPECIAL_SYMBOLS.UseVisualStyleBackColor = true;
            // 
            // cboColors
            // 
            this.cboColors.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cboColors.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cboColors.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboColors.FormattingEnabled = true;
            this.cboColors.Location = new System.Drawing.Point(328, 164);
            this.cboColors.Name = "cboColors";
            this.cboColors.Size = new System.Drawing.Size(139, 21);
            this.cboColors.TabIndex = 18;
            this.cboColors.SelectedIndexChanged += new System.EventHandler(this.cboColors_SelectedIndexChanged);
            // 
            // EditGRFMessage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(485, 554);
            this.Controls.Add(this.cboColors);
            this.Controls.Add(this.tabsSuggest);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.rbASCIlvl);
            this.Controls.Add(this.rbRTF);
            this.Controls.Add(this.btnLinks);
            this.Controls.Add(this.lblTest);
            this.Controls.Add(this.lblFormat);
            this.Controls.Add(this.txtMessage);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txtMessageId);
            this.Controls.Add(this.lblMessageId);
            this.Name = "EditGRFMessage";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Edit GRF Message";
            this.Load += new System.EventHandler(this.EditGRFMessage_Load);
            this.tabsSuggest.ResumeLayout(false);
            this.tabImages.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}

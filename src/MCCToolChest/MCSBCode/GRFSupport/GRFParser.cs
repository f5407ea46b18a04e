/*
 * Parses a big-endian binary buffer into a list of languages with their message blocks, a
 * dictionary of rule names keyed by type number, and a tree of rule items. Parse copies the buffer
 * into one MemoryStream and hands it to each reader in turn, seeking back to the start between
 * them. The header read gives where the rule names begin and how many there are. The language read
 * fills languages and messages, and the rule read fills rules and ruleItems. Rule type bytes in
 * the tree index the rules dictionary, and containerNodes decides which rule items own nested
 * children.
 */
using System;
using System.Collections.Generic;
using System.IO;
using MCCToolChest.model;

namespace MCCToolChest.MCSBCode.GRFSupport
{
    public class GRFParser
    {
        /// <summary>
        /// Shared by every instance and never cleared: Parse appends container names from user rule
        /// definitions, so those additions persist for later parses. ReadRule descends into
        /// children only for rules whose name is listed here.
        /// </summary>
        public static List<string> containerNodes = new List<string>
        {
            StringLookup.StringTable.GetString(50438),
            StringLookup.StringTable.GetString(50462),
            StringLookup.StringTable.GetString(50494),
            StringLookup.StringTable.GetString(50532),
            StringLookup.StringTable.GetString(50558),
            StringLookup.StringTable.GetString(50582),
            StringLookup.StringTable.GetString(50614),
            StringLookup.StringTable.GetString(50642),
            StringLookup.StringTable.GetString(50672),
            StringLookup.StringTable.GetString(50700),
            StringLookup.StringTable.GetString(50718),
            StringLookup.StringTable.GetString(50750),
            StringLookup.StringTable.GetString(50792),
            StringLookup.StringTable.GetString(50822),
            StringLookup.StringTable.GetString(50856),
            StringLookup.StringTable.GetString(50886),
            StringLookup.StringTable.GetString(50910),
            StringLookup.StringTable.GetString(50932),
            StringLookup.StringTable.GetString(50950),
            StringLookup.StringTable.GetString(50976),
            StringLookup.StringTable.GetString(51002),
            StringLookup.StringTable.GetString(51030),
            StringLookup.StringTable.GetString(51084),
            StringLookup.StringTable.GetString(51122),
            StringLookup.StringTable.GetString(51146)
        };

        private List<LanguageItem> languages;
        private Dictionary<int, GRFRule> rules;
        private List<GRFRuleItem> ruleItems;
        private List<LanguageMessages> messages;

        public Dictionary<int, GRFRule> Rules
        {
            get => rules;
            set => rules = value;
        }

        public List<GRFRuleItem> RuleItems
        {
            get => ruleItems;
            set => ruleItems = value;
        }

        public List<LanguageItem> Languages
        {
            get => languages;
            set => languages = value;
        }

        internal List<LanguageMessages> Messages
        {
            get => messages;
            set => messages = value;
        }

        /// <summary>
        /// After Parse, holds a copy of the whole input buffer positioned at its start.
        /// </summary>
        private MemoryStream stream;

        public MemoryStream Stream
        {
            get => stream;
            set => stream = value;
        }

        /// <summary>
        /// Set by ReadLanguage when the header type int is zero; every message then takes laneOwner
        /// instead of reading an owner string. Nothing in this class resets it to false.
        /// </summary>
        private bool noOwner;
        private string laneOwner;

        public void Parse(byte[] buffer)
        {
            // User definitions are read before parsing; they both extend containerNodes and are
            // appended to rules by ReadRuleDefs.
            List<GRFRuleDefinition> defs = GRFRuleDefinition.ReadUserRuleDefs();



            foreach (GRFRuleDefinition def in defs)
            {
                if (def.IsContainer)
                {
                    if (!containerNodes.Contains(def.Name))
                    {
                        containerNodes.Add(def.Name);
                    }
                }
            }

            // Rules and rule items start empty on each call, so reusing a parser discards the
            // previous tree.
            rules = new Dictionary<int, GRFRule>();
            ruleItems = new List<GRFRuleItem>();

            {
                int str;
                {
                    int ruleIndex;
                    {
                        // The buffer is copied into a seekable stream; the header must be read
                        // first because it yields the rule-name position and count that
                        // ReadRuleDefs needs.
                        MemoryStream mStream = new MemoryStream();
                        mStream.Write(buffer, 0, buffer.Length);
                        ReadRuleHeader(mStream, out str, out ruleIndex);
                        mStream.Seek(0, SeekOrigin.Begin);
                        ReadLanguage(mStream);
                        mStream.Seek(0, SeekOrigin.Begin);
                        // str is passed as the start position and ruleIndex as the number of rule
                        // names.
                        ReadRuleDefs(str, ruleIndex, defs, mStream);
                        mStream.Seek(0, SeekOrigin.Begin);
                        stream = mStream;
                    }
                }
            }
        }

        private int ReadRuleHeader(MemoryStream stream, out int str, out int ruleIndex)
        {
            stream.Seek(0, SeekOrigin.Begin);
            int langCount = ReadInt(stream);
            // The first int sets how far to jump: with 20 it seeks to 20 + 11 + 4 = 35, reads the
            // int there as ruleIndex, and str becomes 39.
            stream.Seek((long)(langCount + 11 + 4), SeekOrigin.Begin);
            ruleIndex = ReadInt(stream);
            str = (int)stream.Position;
            return langCount;
        }

        private void ReadLanguage(MemoryStream stream)
        {
            // The language count sits at byte 8 and is followed by an int that selects the layout.
            stream.Seek(8, SeekOrigin.Begin);
            int langCount = ReadInt(stream);
            int languageType = ReadInt(stream);
            // Type zero means one shared owner string follows, after a single skipped byte.
            if (languageType == 0)
            {
                stream.ReadByte();

                laneOwner = ReadString(stream);
                noOwner = true;
            }
            else
            {
                // For any other type, the four bytes are rewound so they are read again as the
                // start of the first language entry.
                stream.Seek(-4, SeekOrigin.Current);
            }
            languages = ReadLanguages(langCount, stream);
            messages = ReadLanguageMessages(languages, stream);
        }

        private List<LanguageItem> ReadLanguages(int languageCount, MemoryStream stream)
        {
            languages = new List<LanguageItem>();

            for (int i = 0; i < languageCount; i++)
            {
                // Each entry is a length-prefixed name followed by an int giving the byte size of
                // that language's message block.
                string name = ReadString(stream);
                int length = ReadInt(stream);
                LanguageItem item = new LanguageItem(length, name);
                languages.Add(item);
            }

            return languages;

        }

        private List<LanguageMessages> ReadLanguageMessages(List<LanguageItem> languages, MemoryStream stream)
        {
            messages = new List<LanguageMessages>();
            foreach (LanguageItem lan in languages)
            {
                // Exactly lan.Length bytes are taken into a separate stream, so the outer stream
                // moves on by one block whatever the block's contents.
                byte[] byteBuffer = new byte[lan.Length];
                stream.Read(byteBuffer, 0, byteBuffer.Length);
                MemoryStream mStream = new MemoryStream(byteBuffer);
                // Block layout is an int, one skipped byte, the language name and a message count,
                // then count messages, each an optional owner string followed by a value string.
                int length = ReadInt(mStream);
                mStream.ReadByte();
                string name = ReadString(mStream);
                int count = ReadInt(mStream);
                List<MessageItem> items = new List<MessageItem>();
                for (int i = 0; i < count; i++)
                {
                    string owner;
                    if (noOwner)
                    {
                        owner = laneOwner;
                    }
                    else
                    {
                        owner = ReadString(mStream);
                    }
                    string value = ReadString(mStream);
                    MessageItem it = new MessageItem(owner, value);
                    items.Add(it);
                }
                LanguageMessages msg = new LanguageMessages(name, items);
                messages.Add(msg);
            }
            return messages;
        }

        private void ReadRuleDefs(int index, int ruleCount, List<GRFRuleDefinition> ruleDefs, MemoryStream stream)
        {

            //------Read Rule Def Class Name

            ReadRuleNames(index, ruleCount, stream);

            //----- Read Rules Used

            int origRuleCount = rules.Count;

            // User definitions whose name is not yet in rules are appended with keys continuing
            // from the current count: with 12 names read from the buffer (keys 0 to 11), two new
            // definitions get keys 12 and 13. A definition repeating a name already added is
            // skipped, because the inner loop searches the updated dictionary.
            foreach (GRFRuleDefinition ruleDef in ruleDefs)
            {
                bool lookupRule = false;
                foreach (GRFRule rule in rules.Values)
                {
                    if (rule.Name == ruleDef.Name)
                    {
                        lookupRule = true;
                    }
                }
                if (lookupRule == false)
                {
                    rules.Add(origRuleCount, new GRFRule(origRuleCount, ruleDef.Name));
                    origRuleCount++;
                }
            }
        }

        private void ReadRuleNames(int index, int ruleCount, MemoryStream stream)
        {
            // Names are read in order and keyed 0 to ruleCount - 1, so a rule type byte in the
            // tree selects its name by position.
            stream.Seek(index, SeekOrigin.Begin);
            for (int i = 0; i < ruleCount; i++)
            {
                string ruleName = ReadString(stream);
                GRFRule rule = new GRFRule(i, ruleName);
                rules.Add(i, rule);
            }

            //----- Skip 7 bytes
            stream.Seek(7, SeekOrigin.Current);

            //----- Read Rule information 

            ReadRule(stream, this.ruleItems, 0);
        }

        private void ReadRule(MemoryStream stream, List<GRFRuleItem> ruleItems, int depth)
        {
            // The loop ends at end of stream, on a zero run that neither closes the level nor has
            // length four, or by returning when a zero run closes this depth.
            bool skipped4ZeroBytes = false;
            while (skipped4ZeroBytes == false && stream.Position < stream.Length)
            {
                //--- Read 1 Byte - If 0 and not at end of stream, then expect 4 byte rule type or multiple 0 bytes

                byte rtByte = (byte)stream.ReadByte();
                bool processValidRule = false;

                if (rtByte == 0)
                {
                    // c is the length of the zero run including the byte just read; ByteCount
                    // looks ahead without consuming anything.
                    int c = ByteCount(stream) + 1;
                    // A run closes the current level when depth is at least half its length: at
                    // depth 0 only a single zero does, and at depth 2 a run of four does. One more
                    // byte is consumed before returning to the parent.
                    if (depth >= c / 2)
                    {
                        rtByte = (byte)stream.ReadByte();
                        return;
                    }
                    // A run of exactly four that does not close the level is handled as rule type
                    // 0, with the stream left just after the first zero; any other length stops
                    // this loop without consuming the run.
                    if (c == 4)
                    {
                        processValidRule = true;
                    }
                    else
                    {
                        skipped4ZeroBytes = true;
                    }
                }

                //---- If we have a valid first byte rule type or if we read 4 bytes and found a non zero rule type

                if ((rtByte != 0) || (processValidRule))
                {
                    int ruleType = (int)rtByte;

                    //---- Rule Data Contains optional string, method depends on rule type

                    string ruleData = GetRuleData(stream, ruleType);
                    GRFRuleItem item = new GRFRuleItem(ruleType, ruleData);
                    ruleItems.Add(item);

                    // The type byte must be a key in rules; a missing key throws
                    // KeyNotFoundException.
                    string ruleName = rules[ruleType].Name;
                    // Only container rules with no data string own children, which are read into
                    // item.Rules one level deeper.
                    if ((containerNodes.Contains(ruleName)) && (string.IsNullOrWhiteSpace(ruleData)))
                    {
                        //---- Read Rules recursively
                        item.Rules = new List<GRFRuleItem>();
                        ReadRule(stream, item.Rules, depth + 1);
                    }
                }
            }
        }

        private int ByteCount(MemoryStream stream)
        {
            // Counts consecutive zero bytes from the current position, then restores the position
            // so nothing is consumed.
            int count = 0;
            long pos = stream.Position;
            while ((stream.Position < stream.Length) && (stream.ReadByte() == 0))
            {
                count++;
            }
            stream.Seek(pos, SeekOrigin.Begin);
            return count;
        }

        private string GetRuleData(MemoryStream stream, int ruleType)
        {
            string d = "";
            // The two peeked bytes are the length prefix ReadString would use; any nonzero byte
            // means a string is present.
            byte[] buffer = PeekBytes(2, stream);
            bool test = false;
            if ((buffer[0] != 0) || (buffer[1] != 0))
            {
                d = ReadString(stream);
                test = true;
            }

            // When no string was read, the two zero bytes are still unread, so they are among the
            // bytes ForwardStream skips.
            ForwardStream(stream, ruleType, test);
            return d;
        }

        private void ForwardStream(MemoryStream stream, int roleType, bool mightwork)
        {
            string n = rules[roleType].Name;

            // Three bytes follow each rule's data, or five when no string was read and the rule's
            // name equals the looked-up string.
            int s = 3;
            if (!mightwork)
            {
                if (n == StringLookup.StringTable.GetString(45946))
                {
                    s = 5;
                }
            }
            for (int i = 0; i < s; i++)
            {
                stream.ReadByte();
            }

        }

        private string ReadString(MemoryStream stream)
        {
            byte[] sizebuffer = new byte[2];
            // Strings are a 2-byte big-endian length followed by that many UTF-8 bytes: a prefix
            // of 00 05 reads as 5.
            stream.Read(sizebuffer, 0, 2);
            // Bytes are reversed on little-endian hosts so BitConverter yields the big-endian
            // value.
            if (BitConverter.IsLittleEndian)
                Array.Reverse(sizebuffer);
            short strLength = BitConverter.ToInt16(sizebuffer, 0);
            byte[] strBuffer = new byte[strLength];

            for (int i = 0; i < strLength; i++)
            {
                byte b = (byte)stream.ReadByte();
                strBuffer[i] = b;

            }
            System.Text.Encoding enc = System.Text.Encoding.UTF8;
            string outString = enc.GetString(strBuffer);
            return outString;
        }

        private int ReadInt(MemoryStream stream)
        {
            byte[] buf = new byte[4];
            // Read big-endian: bytes 00 00 01 02 give 258.
            stream.Read(buf, 0, buf.Length);
            if (BitConverter.IsLittleEndian)
                Array.Reverse(buf);
            int length = BitConverter.ToInt32(buf, 0);
            return length;
        }

        private byte[] PeekBytes(int count, MemoryStream stream)
        {
            byte[] buffer1 = new byte[count];
            // Reads, then seeks back by count, leaving the position where it started.
            stream.Read(buffer1, 0, count);
            stream.Seek(-1 * count, SeekOrigin.Current);
            return buffer1;
        }
    }
}

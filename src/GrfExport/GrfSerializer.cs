using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using MCCToolChest.MCSBCode.GRFSupport;
using MCCToolChest.utils;

namespace GrfExport
{
    /// <summary>
    /// Writes the game rules back in the layout that GRFParser.Parse reads: the header, the
    /// language table and a block of messages per language, the rule names, then the rule items.
    /// The bytes that the parser passes over are taken from the file in the working folder as it
    /// stands, and the offsets and lengths that it reads are set to where the parts now lie.
    /// </summary>
    public class GrfSerializer
    {
        public byte[] Serialize(Dictionary<int, GRFRule> rules, List<GRFRuleItem> ruleItems, List<LanguageMessages> messages, string workingFolder)
        {
            byte[] original = GRFUtils.LoadGRF(workingFolder);
            MemoryStream source = new MemoryStream(original);
            MemoryStream output = new MemoryStream();

            // The word at 0 places the rule names 15 bytes further on.
            int rulesAt = ReadInt(source) + 15;

            // Header and language table: without message owners the table follows a zero word,
            // a byte and the one owner of all messages.
            source.Seek(8, SeekOrigin.Begin);
            int languageCount = ReadInt(source);
            bool noOwner = ReadInt(source) == 0;
            if (noOwner)
            {
                source.ReadByte();
                ReadString(source);
            }
            else
            {
                source.Seek(-4, SeekOrigin.Current);
            }
            output.Write(original, 0, (int)source.Position);
            WriteInt(output, 8, messages.Count);

            List<int> blockLengths = new List<int>();
            for (int i = 0; i < languageCount; i++)
            {
                ReadString(source);
                blockLengths.Add(ReadInt(source));
            }

            // Message blocks: length word, a byte, the language, the count, then the messages.
            List<byte[]> blocks = new List<byte[]>();
            int blockAt = (int)source.Position;
            for (int i = 0; i < messages.Count; i++)
            {
                source.Seek(blockAt, SeekOrigin.Begin);
                int innerLength = ReadInt(source);
                int flag = source.ReadByte();
                ReadString(source);
                int count = ReadInt(source);
                for (int m = 0; m < count; m++)
                {
                    if (!noOwner)
                    {
                        ReadString(source);
                    }
                    ReadString(source);
                }

                MemoryStream block = new MemoryStream();
                block.Write(new byte[4], 0, 4);
                block.WriteByte((byte)flag);
                WriteString(block, messages[i].Language);
                WriteInt(block, messages[i].Messages.Count);
                foreach (MessageItem item in messages[i].Messages)
                {
                    if (!noOwner)
                    {
                        WriteString(block, item.MessageId);
                    }
                    WriteString(block, item.Message);
                }
                int blockEnd = blockAt + blockLengths[i];
                block.Write(original, (int)source.Position, blockEnd - (int)source.Position);
                // The length word keeps its distance from the block's length.
                WriteInt(block, 0, innerLength + (int)block.Length - blockLengths[i]);
                blocks.Add(block.ToArray());
                blockAt = blockEnd;
            }

            for (int i = 0; i < messages.Count; i++)
            {
                WriteString(output, messages[i].Language);
                WriteInt(output, blocks[i].Length);
            }
            foreach (byte[] block in blocks)
            {
                output.Write(block, 0, block.Length);
            }
            output.Write(original, blockAt, rulesAt - blockAt);
            WriteInt(output, 0, (int)output.Position - 15);

            // Rule names, then the seven bytes the parser skips.
            source.Seek(rulesAt, SeekOrigin.Begin);
            int ruleCount = ReadInt(source);
            for (int i = 0; i < ruleCount; i++)
            {
                ReadString(source);
            }
            WriteInt(output, rules.Count);
            foreach (GRFRule rule in rules.Values.OrderBy(r => r.Id))
            {
                WriteString(output, rule.Name);
            }
            output.Write(original, (int)source.Position, 7);
            int treeAt = (int)source.Position + 7;

            WriteRules(output, rules, ruleItems);

            // What follows the rule items in the file: its items written the same way give
            // their length.
            GRFParser parser = new GRFParser();
            parser.Parse(original);
            MemoryStream tree = new MemoryStream();
            WriteRules(tree, parser.Rules, parser.RuleItems);
            int treeEnd = (int)Math.Min(original.Length, treeAt + tree.Length);
            output.Write(original, treeEnd, original.Length - treeEnd);

            return output.ToArray();
        }

        /// <summary>
        /// A rule item is its rule's Id in one byte, its value if it has one, and three zero
        /// bytes (five for the rule that the parser reads so without a value). A container
        /// without a value is followed by its rules and two zero bytes.
        /// </summary>
        private void WriteRules(MemoryStream stream, Dictionary<int, GRFRule> rules, List<GRFRuleItem> ruleItems)
        {
            foreach (GRFRuleItem item in ruleItems)
            {
                string name = rules[item.Id].Name;
                stream.WriteByte((byte)item.Id);
                int zeros = 3;
                if (!string.IsNullOrEmpty(item.Value))
                {
                    WriteString(stream, item.Value);
                }
                else if (name == StringLookup.StringTable.GetString(45946))
                {
                    zeros = 5;
                }
                stream.Write(new byte[zeros], 0, zeros);

                if (GRFParser.containerNodes.Contains(name) && string.IsNullOrWhiteSpace(item.Value))
                {
                    WriteRules(stream, rules, item.Rules ?? new List<GRFRuleItem>());
                    stream.Write(new byte[2], 0, 2);
                }
            }
        }

        private void WriteString(MemoryStream stream, string value)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(value ?? "");
            stream.WriteByte((byte)(bytes.Length >> 8));
            stream.WriteByte((byte)bytes.Length);
            stream.Write(bytes, 0, bytes.Length);
        }

        private void WriteInt(MemoryStream stream, int value)
        {
            byte[] buf = BitConverter.GetBytes(value);
            Array.Reverse(buf);
            stream.Write(buf, 0, 4);
        }

        private void WriteInt(MemoryStream stream, int position, int value)
        {
            long end = stream.Position;
            stream.Seek(position, SeekOrigin.Begin);
            WriteInt(stream, value);
            stream.Seek(end, SeekOrigin.Begin);
        }

        private string ReadString(MemoryStream stream)
        {
            int length = (stream.ReadByte() << 8) | stream.ReadByte();
            byte[] bytes = new byte[length];
            stream.Read(bytes, 0, length);
            return Encoding.UTF8.GetString(bytes);
        }

        private int ReadInt(MemoryStream stream)
        {
            byte[] buf = new byte[4];
            stream.Read(buf, 0, 4);
            Array.Reverse(buf);
            return BitConverter.ToInt32(buf, 0);
        }
    }
}

using System;
using System.IO;
using Substrate.Nbt;
using Xunit;

namespace MCCToolChest.Tests
{
    public class NbtTreeTests
    {
        [Fact]
        public void CompoundWithEveryTagTypeSurvivesWriteAndRead()
        {
            TagNodeList list = new TagNodeList(TagType.TAG_COMPOUND);
            TagNodeCompound item = new TagNodeCompound();
            item.Add("id", new TagNodeString("chest"));
            list.Add(item);
            TagNodeCompound tree = new TagNodeCompound();
            tree.Add("b", new TagNodeByte(200));
            tree.Add("s", new TagNodeShort(-2));
            tree.Add("i", new TagNodeInt(123456789));
            tree.Add("l", new TagNodeLong(-9876543210L));
            tree.Add("f", new TagNodeFloat(1.5f));
            tree.Add("d", new TagNodeDouble(-0.25));
            tree.Add("ba", new TagNodeByteArray(new byte[] { 1, 2, 255 }));
            tree.Add("str", new TagNodeString("h\u00e9llo"));
            tree.Add("list", list);
            tree.Add("empty", new TagNodeList(TagType.TAG_END));
            tree.Add("ia", new TagNodeIntArray(new int[] { -1, 65536 }));

            MemoryStream ms = new MemoryStream();
            new NbtTree(tree).WriteTo(ms);
            // One extra zero after the root, as the PC converter appends, is left unread.
            ms.WriteByte(0);
            ms.Position = 0;
            TagNodeCompound root = new NbtTree(ms).Root;

            Assert.Equal(11, root.Count);
            Assert.Equal(200, (int)(TagNodeByte)root["b"]);
            Assert.Equal(-2, (short)(TagNodeShort)root["s"]);
            Assert.Equal(123456789, (int)(TagNodeInt)root["i"]);
            Assert.Equal(-9876543210L, ((TagNodeLong)root["l"]).Data);
            Assert.Equal(1.5f, (float)(TagNodeFloat)root["f"]);
            Assert.Equal(-0.25, (double)(TagNodeDouble)root["d"]);
            Assert.Equal(new byte[] { 1, 2, 255 }, (byte[])(TagNodeByteArray)root["ba"]);
            Assert.Equal("h\u00e9llo", (string)(TagNodeString)root["str"]);
            TagNodeList readList = (TagNodeList)root["list"];
            Assert.Equal("chest", ((TagNodeCompound)readList[0])["id"].ToString());
            Assert.Equal(0, ((TagNodeList)root["empty"]).Count);
            Assert.Equal(new int[] { -1, 65536 }, ((TagNodeIntArray)root["ia"]).Data);
            Assert.Equal(ms.Length - 1, ms.Position);
        }

        [Fact]
        public void TagsAreWrittenBigEndianAndChildrenWithoutTheRoot()
        {
            TagNodeCompound tree = new TagNodeCompound();
            tree.Add("a", new TagNodeInt(0x01020304));

            MemoryStream whole = new MemoryStream();
            new NbtTree(tree).WriteTo(whole);
            MemoryStream children = new MemoryStream();
            new NbtTree(tree).ChildrenWriteTo(children);

            Assert.Equal("0A-00-00-03-00-01-61-01-02-03-04-00", BitConverter.ToString(whole.ToArray()));
            Assert.Equal("03-00-01-61-01-02-03-04", BitConverter.ToString(children.ToArray()));
        }

        [Theory]
        [InlineData("")]                        // nothing
        [InlineData("0300000000002A")]          // the root is an int, not a compound
        [InlineData("0A00000C000178")]          // unknown tag id 12
        [InlineData("0A0000070001610000FFFF")]  // byte array longer than the data
        [InlineData("0A0000090001610A00000001")] // list cut off before its item
        public void BadInputThrows(string hex)
        {
            byte[] data = new byte[hex.Length / 2];
            for (int i = 0; i < data.Length; i++)
            {
                data[i] = Convert.ToByte(hex.Substring(i * 2, 2), 16);
            }

            Assert.ThrowsAny<Exception>(() => new NbtTree(new MemoryStream(data)));
        }

        [Fact]
        public void CopyIsDeep()
        {
            TagNodeCompound entity = new TagNodeCompound();
            entity.Add("id", new TagNodeString("Chest"));
            entity.Add("Data", new TagNodeByteArray(new byte[] { 7 }));
            TagNodeList tileEntities = new TagNodeList(TagType.TAG_COMPOUND);
            tileEntities.Add(entity);

            TagNodeList copy = (TagNodeList)tileEntities.Copy();
            TagNodeCompound copied = (TagNodeCompound)copy[0];
            ((TagNodeString)copied["id"]).Data = "Furnace";
            ((TagNodeByteArray)copied["Data"])[0] = 9;
            copy.Add(new TagNodeCompound());

            Assert.Equal(1, tileEntities.Count);
            Assert.Equal("Chest", entity["id"].ToString());
            Assert.Equal(7, ((TagNodeByteArray)entity["Data"])[0]);
        }
    }
}

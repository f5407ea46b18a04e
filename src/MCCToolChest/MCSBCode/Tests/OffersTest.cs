/*
 * Checks and fills a villager's Offers compound against every id in BlockCatalog.Blocks and in
 * ItemLookups.ItemsById. AddOffers parses a template recipe from an embedded NBT byte string via
 * getTemplateBuyTag and clones it once per id, setting both the buy and sell ids. CheckOffers
 * walks the same two id sources against an existing Recipes list and gathers the ids that no
 * recipe buys. Both match recipes on the buy id only.
 */
using Substrate.Nbt;
using System;
using System.Collections.Generic;
using Game.Blocks;

namespace MCCToolChest.MCSBCode.Tests
{
    public class OffersTest
    {
        /// <summary>
        /// Expects villager to hold an Offers compound with a Recipes list. Each recipe is cast
        /// directly to a compound whose buy compound has a TAG_Short id, so a recipe of another
        /// shape throws InvalidCastException. Each id is searched linearly through the whole list,
        /// and an id present in both sources is checked twice and can be collected twice.
        /// </summary>
        public void CheckOffers(TagNodeCompound villager)
        {
            List<int> badMissingIds = new List<int>();

            {
                TagNodeCompound tagNode = villager["Offers"] as TagNodeCompound;
                {
                    TagNodeList tagNodeList = tagNode["Recipes"] as TagNodeList;
                    //Check for missing block ids.
                    for (int i = 0; i < BlockCatalog.Blocks.Count; i++)
                    {
                        int id = BlockCatalog.Blocks[i].Id;
                        bool idFound = false;
                        foreach (TagNode iTag in tagNodeList)
                        {
                            TagNodeCompound iCompound = (TagNodeCompound)iTag;
                            int buyId = (short)(TagNodeShort)((TagNodeCompound)iCompound["buy"])["id"];
                            if (buyId == id)
                            {
                                idFound = true;
                                break;
                            }
                        }
                        if (!idFound)
                        {
                            badMissingIds.Add(id);
                        }
                    }
                    //Check for other missing ids
                    foreach (model.Item iItem in model.ItemLookups.ItemsById.Values)
                    {
                        bool idFound = false;
                        int id = iItem.Id;
                        foreach (TagNode iTag in tagNodeList)
                        {
                            TagNodeCompound iCompound = (TagNodeCompound)iTag;
                            int buyId = (short)(TagNodeShort)((TagNodeCompound)iCompound["buy"])["id"];
                            if (buyId == id)
                            {
                                idFound = true;
                                break;
                            }
                        }
                        if (!idFound)
                        {
                            badMissingIds.Add(id);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Replaces Offers outright, so existing recipes are lost; if no template is found, the new
        /// Recipes list stays empty. Block ids come first, then item ids. Each gives one entry
        /// whose buy and sell ids are the same id cast to short.
        /// </summary>
        public void AddOffers(TagNodeCompound villager)
        {
            TagNodeCompound offersTag = new TagNodeCompound();
            TagNodeList tagNodeList = new TagNodeList(TagType.TAG_COMPOUND);
            offersTag["Recipes"] = tagNodeList;
            TagNodeCompound templateBuyTag = getTemplateBuyTag();
            if (templateBuyTag != null)
            {
                //Add Recipes
                for (int i = 0; i < BlockCatalog.Blocks.Count; i++)
                {
                    // A Copy is taken for each entry, and only that copy has its ids set before it
                    // is added to the list.
                    TagNodeCompound tempTemplate = ((TagNode)templateBuyTag).Copy() as TagNodeCompound;
                    ((TagNodeCompound)tempTemplate["buy"])["id"] = new TagNodeShort((short)BlockCatalog.Blocks[i].Id);
                    ((TagNodeCompound)tempTemplate["sell"])["id"] = new TagNodeShort((short)BlockCatalog.Blocks[i].Id);
                    tagNodeList.Add(tempTemplate);
                }
                //Add all the recipes
                foreach (model.Item iItem in model.ItemLookups.ItemsById.Values)
                {
                    TagNodeCompound tempTemplate = ((TagNode)templateBuyTag).Copy() as TagNodeCompound;
                    ((TagNodeCompound)tempTemplate["buy"])["id"] = new TagNodeShort((short)iItem.Id);
                    ((TagNodeCompound)tempTemplate["sell"])["id"] = new TagNodeShort((short)iItem.Id);
                    tagNodeList.Add(tempTemplate);
                }
            }
            villager["Offers"] = offersTag;
        }

        /// <summary>
        /// Converts the embedded hex string to bytes and reads it as an NBT tree; a read that
        /// throws is ignored. Returns the last compound child met while enumerating the root's
        /// keys. It returns null when the bytes are empty, the root is null, or the root holds no
        /// compound child.
        /// </summary>
        private TagNodeCompound getTemplateBuyTag()
        {
            TagNodeCompound templateBuyTag = null;
            //Get Master Offers
            byte[] masterOffersData = utils.Utils.ConvertHexStringToByteArray("0a00075265636970657309000a000000010b0007006d61784C657665080000000472657761726401000000000000000864656d616e64000400000000030062757907000400000000050064616d616765010037000a000a73706563696616c507269636501000000000006506172656e740100000007010400000002000000010b0007006d61784C657665080000000472657761726401000000000000000864656d616e6400040000000003006275790700040000000002000001c30000000b000000030300000000000000050000000600000000060000000300000000080000000100000000090000000300000000070400000000070000000b00000001000000040a00000000000000020100000008000000010900000000050100000000010000000b00000002000000050c00000000000000010d00000003000000010e0000000a0000000b006d697264456e6261626c656400020000000000000005016c010008666957617373656403000000060000000700000009000000030a E            ");
            if (masterOffersData !=null && masterOffersData.Length > 0)
            {
                NbtTree nbtTree = new NbtTree();
                using (System.IO.MemoryStream cleanStream = new System.IO.MemoryStream(masterOffersData))
                {
                    try
                    {
                        nbtTree.ReadFrom(cleanStream);

                    }
                    //Swallow exceptions..
                    catch (Exception) { }
                }
                if (nbtTree != null && nbtTree.Root != null)
                {
                    foreach (string  iKey in nbtTree.Root.Keys)
                    {
                        TagNode tagTreeMember = nbtTree.Root[iKey];

                        if (tagTreeMember != null && tagTreeMember is TagNodeCompound)
                        {
                            templateBuyTag = tagTreeMember as TagNodeCompound;
                        }
                    }
                }
            }
            return templateBuyTag;
        }
    }
}

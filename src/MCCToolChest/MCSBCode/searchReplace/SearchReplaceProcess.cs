/*
 * Searches NBT tag trees for nodes reached by a dotted selector path, tests each node against
 * match conditions, and applies replace values computed by DynamicExpresso formulas. InitSRProcess
 * starts ProcessTagNodes, which walks the selectors and appends each resolved node to a path list.
 * An indexed selector hands each chosen list item to ProcessCriteria, which continues on a copy of
 * the path. At a fully resolved path, MeetsCriteria checks the conditions through GetCurrentNode
 * and CheckCriteriaMatch. On a match a result is recorded, ModifyValues writes nodes or variables,
 * and active child criteria run relative to the matched node, all sharing one variables
 * dictionary.
 */
using DynamicExpresso;
using MCCToolChest.model;
using MCCToolChest.model.SearchReplace;
using MCCToolChest.ScriptExtensions;
using MCCToolChest.utils;
using RegionFiles;
using Substrate.Nbt;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MCCToolChest.MCSBCode.searchReplace
{
    /// <summary>
    /// Keeps per-walk state in fields (results, foundParents, formulaFailed), so calls on one
    /// instance must not overlap.
    /// </summary>
    public class SearchReplaceProcess
    {
        /// <summary>
        /// One interpreter per instance, reused for every formula this process evaluates.
        /// </summary>
        Interpreter _interpreter;
        /// <summary>
        /// Chunk coordinates, exposed to formulas as chunk_x and chunk_z and stored in each
        /// recorded result.
        /// </summary>
        int chunkX;
        int chunkZ;
        /// <summary>
        /// The path list of the ModifyValues call in progress. SetListValue rewrites entries in it
        /// through UpdateFoundParentList, so later values in the same call navigate through
        /// replaced nodes.
        /// </summary>
        List<TagNode> foundParents;
        /// <summary>
        /// Set by EvaluateReplaceFormula on every call and read by SetValue right after, so it only
        /// reflects the most recent evaluation.
        /// </summary>
        bool formulaFailed;
        /// <summary>
        /// The caller's result list, set by InitSRProcess; ProcessTagNodes appends one entry per
        /// matched node.
        /// </summary>
        List<SearchReplaceResult> results;

        public SearchReplaceProcess(int chunkX, int chunkZ)
        {
            _interpreter = new Interpreter();
            this.chunkX = chunkX;
            this.chunkZ = chunkZ;
        }

        /// <summary>
        /// Applies the criteria's replace values in order to a path list whose first entry is the
        /// root and whose last entry is the matched node. A selector that is already a key in
        /// variables updates that variable; any other selector is a dotted node path. Because
        /// values run in sequence, a later formula sees variables and nodes changed by earlier
        /// ones.
        /// </summary>
        private void ModifyValues(List<TagNode> pList, SearchReplaceCriteria userCriteria, Dictionary<string, object> variables)
        {
            foundParents = pList;
            for (int i = 0; i < userCriteria.Values.Count; i++)
            {
                ReplaceValue replaceValue = userCriteria.Values[i];
                if (variables.ContainsKey(replaceValue.NodeSelector))
                {
                    //set variable value
                    SetVariableValue(replaceValue, variables, pList);
                }
                else
                {
                    // Split on dots only, so a key whose name contains a dot cannot be addressed.
                    string[] extendedNodeSelectors = replaceValue.NodeSelector.Split('.');
                    SetFinalNodeValue(replaceValue, variables, pList, extendedNodeSelectors);
                }
            }
        }

        /// <summary>
        /// Resolves a dotted path from the last path entry, then deletes or sets the node it
        /// reaches. currentParent and currentNode advance together: once a step finds a node, that
        /// node becomes the parent for the next step. currentIndex tracks the position in pList for
        /// pp steps.
        /// </summary>
        private void SetFinalNodeValue(ReplaceValue userValue, Dictionary<string, object> variables,
            List<TagNode> pList, string[] childNodes)
        {
            TagNode currentParent = pList[pList.Count - 1];
            TagNode currentNode = null;
            int currentIndex = pList.Count - 1;
            string currentChild = "";
            int x = 0;
            while (x < childNodes.Length)
            {
                currentChild = childNodes[x].Trim();
                if (currentNode != null)
                {
                    currentParent = currentNode;
                    currentNode = null;
                }
                // Indexed step such as Items[2]: the name is resolved first, then the index picks
                // an item. If the named node is not a list, the index part is ignored and the
                // named node itself is kept.
                if (currentChild.Contains('['))
                {
                    //if current child has indexing and parent contains an array type node
                    string arrayName = currentChild.Substring(0, currentChild.IndexOf('[')).Trim();
                    GetCurrentItems(pList, currentIndex, arrayName, currentParent, currentNode, out currentIndex, out currentParent, out currentNode);
                    TagNodeList nodeList = currentNode as TagNodeList;
                    if (nodeList != null)
                    {
                        currentParent = nodeList;
                        currentNode = null;
                        string indexText = ExtractIndexValue(currentChild);
                        int itemIndex = 0;
                        if (indexText.ToLower() == "all")
                        {
                            // all yields Count, which is never a valid index, so currentNode stays
                            // null. On the final step SetListValue then appends a new item instead
                            // of changing one.
                            itemIndex = nodeList.Count;
                        }
                        else if (indexText.ToLower() == "last")
                        {
                            // On an empty list this gives 0, which is also out of range, so the
                            // same append path applies.
                            itemIndex = nodeList.Count > 0 ? nodeList.Count - 1 : 0;
                        }
                        else
                        {
                            // Text that is not an integer leaves itemIndex at 0, which selects the
                            // first item. A number at or past Count leaves currentNode null.
                            Int32.TryParse(indexText, out itemIndex);
                        }
                        if (itemIndex < nodeList.Count)
                        {
                            currentNode = nodeList[itemIndex];
                        }
                    }
                }
                else
                {
                    GetCurrentItems(pList, currentIndex, currentChild, currentParent, currentNode, out currentIndex, out currentParent, out currentNode);
                }

                if (currentNode == null && x != childNodes.Length - 1)
                {
                    //if current node is null, but there are more elements prior us, this indicates a bad node path
                    break;
                }
                x++;
            }

            // Only a fully walked path is written. A missing final node is still allowed:
            // currentParent then holds the container, so SetValue can create the node.
            if (x == childNodes.Length)
            {
                // An exact, case-sensitive marker; any other text is treated as a formula.
                if (userValue.Value == "DELETE")
                {
                    RemoveValue(currentChild, currentParent, currentNode);
                }
                else
                {
                    // pList[1], the second path entry, is passed as the formula's root, so this
                    // needs at least two path entries.
                    SetValue(userValue, variables, currentChild, currentParent, currentNode, pList[1]);
                }
            }
        }

        /// <summary>
        /// Resolves one selector. $ is the last path entry, with the entry before it as parent. pp
        /// steps one entry up the path from currentIndex, and root jumps to the first entry. Any
        /// other name is looked up as a key of a compound parent. $ is case-sensitive, while pp and
        /// root are not. Callers pass currentNode as null, so an unknown key or a non-compound
        /// parent yields a null node.
        /// </summary>
        private void GetCurrentItems(List<TagNode> foundParents, int currentIndex, string currentChild, TagNode currentParent, TagNode currentNode, out int newIndex, out TagNode newParent, out TagNode newCurrentNode)
        {
            if (currentChild == "$")
            {
                currentNode = foundParents[foundParents.Count - 1];
                currentParent = foundParents[foundParents.Count - 2];
            }
            else if (currentChild.ToLower() == "pp")
            {
                // At index 0, pp stays on the first entry, which is then both node and parent.
                // With a path [A, B, L, e], where L is a list and e its item, and currentIndex 3,
                // pp gives node L (index 2) with parent B.
                if (currentIndex > 0)
                {
                    currentIndex--;
                }
                currentNode = foundParents[currentIndex];
                currentParent = currentIndex > 0 ? foundParents[currentIndex - 1] : foundParents[currentIndex];
            }
            else if (currentChild.ToLower() == "root")
            {
                currentIndex = 0;
                currentNode = foundParents[0];
                currentParent = foundParents[0];
            }
            else if (currentParent is TagNodeCompound)
            {
                if (((TagNodeCompound)currentParent).ContainsKey(currentChild))
                {
                    currentNode = ((TagNodeCompound)currentParent)[currentChild];
                }
            }

            newIndex = currentIndex;
            newParent = currentParent;
            newCurrentNode = currentNode;
        }

        /// <summary>
        /// Deletes by key from a compound parent, using the final selector text, or by node
        /// reference from a list parent. Any other parent leaves the tree unchanged.
        /// </summary>
        private void RemoveValue(string currentChild, TagNode currentParent, TagNode currentNode)
        {
            if (currentParent is TagNodeCompound)
            {
                ((TagNodeCompound)currentParent).Remove(currentChild);
            }
            else if (currentParent is TagNodeList)
            {
                ((TagNodeList)currentParent).Remove(currentNode);
            }
        }

        /// <summary>
        /// Evaluates the formula with $ as the target node, pp as its parent and root as
        /// parentNode, then writes the result. A compound parent always gets a newly built node
        /// under the key. A list parent keeps the existing item and updates it in place when its
        /// type matches NodeType.
        /// </summary>
        private void SetValue(ReplaceValue userValue, Dictionary<string, object> variables, string currentChild, TagNode currentParent, TagNode currentNode, TagNode parentNode)
        {

            // When the target does not exist yet, original is the zero value for NodeType, for
            // example 0 for TAG_INT or the empty string for TAG_STRING.
            object originalValue = GetOriginalValue(userValue, currentNode);
            object value = EvaluateReplaceFormula(userValue.Value, variables, originalValue, currentNode, currentParent,
                                                        parentNode);
            if (formulaFailed)
            {
                return;
            }

            if (currentParent is TagNodeCompound)
            {
                SetCompoundValue(userValue, currentChild, currentParent as TagNodeCompound, currentNode, value);
            }
            else if (currentParent is TagNodeList)
            {
                SetListValue(userValue, currentChild, currentParent as TagNodeList, currentNode, value);
            }
            else
            {
                //root value, although there should only ever be one root
                SetNodeValue(currentNode, value);
            }
        }

        /// <summary>
        /// Evaluates a formula whose result goes into variables instead of the tree. $ is bound to
        /// the last path entry, pp to the one before it (or to the first entry on a one-entry
        /// path), and root to the first entry. The result is stored even when the formula failed,
        /// and in that case it is the empty string.
        /// </summary>
        private void SetVariableValue(ReplaceValue userValue, Dictionary<string, object> variables, List<TagNode> pList)
        {

            //find out what the variable is most recently pointing to
            TagNode parentNode = null;
            if (pList.Count > 1)
            {
                parentNode = pList[pList.Count - 2];
            }
            else if (pList.Count > 0)
            {
                parentNode = pList[0];
            }
            TagNode currentParent = pList.Count > 0 ? pList[pList.Count - 1] : null;
            TagNode root = pList.Count > 0 ? pList[0] : null;
            object originalValue = GetOriginalValue(userValue, currentParent);
            object value = EvaluateReplaceFormula(userValue.Value, variables, originalValue, currentParent, parentNode,
                                                        root);

            // An NBT_STRING variable keeps a node result as text from
            // RegionFile.SerializeNbtToHex. Other node results are reduced to their primitive Data
            // through NodeValue, so formulas see plain numbers or strings.
            if (userValue.NodeType == "NBT_STRING" && value is TagNode)
            {
                value = RegionFile.SerializeNbtToHex("tagStart:1B#", (TagNode)value);
            }
            else if (value is TagNode)
            {
                value = NodeValue(value as TagNode);
            }
            // Overwrites the existing key; ModifyValues only takes this path for keys that are
            // already present.
            variables[userValue.NodeSelector] = value;
        }

        /// <summary>
        /// Returns Data for byte, short, int, long, float, double and string nodes. Every other
        /// node type, including compounds, lists and arrays, is returned as the node itself.
        /// </summary>
        private object NodeValue(TagNode node)
        {
            object val = node;
            TagType tagType = node.GetTagType();
            if (tagType == TagType.TAG_BYTE)
            {
                val = ((TagNodeByte)node).Data;
            }
            else if (tagType == TagType.TAG_SHORT)
            {
                val = ((TagNodeShort)node).Data;
            }
            else if (tagType == TagType.TAG_INT)
            {
                val = ((TagNodeInt)node).Data;
            }
            else if (tagType == TagType.TAG_LONG)
            {
                val = ((TagNodeLong)node).Data;
            }
            else if (tagType == TagType.TAG_FLOAT)
            {
                val = ((TagNodeFloat)node).Data;
            }
            else if (tagType == TagType.TAG_DOUBLE)
            {
                val = ((TagNodeDouble)node).Data;
            }
            else if (tagType == TagType.TAG_STRING)
            {
                val = ((TagNodeString)node).Data;
            }
            else if (tagType == TagType.TAG_COMPOUND)
            {
                val = node;
            }
            return val;
        }

        /// <summary>
        /// Starts from the zero value for NodeType, then replaces it with the node's own Data for
        /// primitive and string nodes, or with the node itself for a compound. The node's type wins
        /// over NodeType: a TAG_SHORT node holding 5 gives (short)5 even if NodeType is TAG_INT.
        /// For lists and arrays the zero value is kept.
        /// </summary>
        private object GetOriginalValue(ReplaceValue userValue, TagNode node)
        {
            object value = GetDefaultReplaceValue(userValue);
            if (node != null)
            {
                TagType tagType = node.GetTagType();
                if (tagType == TagType.TAG_BYTE)
                {
                    value = ((TagNodeByte)node).Data;
                }
                else if (tagType == TagType.TAG_SHORT)
                {
                    value = ((TagNodeShort)node).Data;
                }
                else if (tagType == TagType.TAG_INT)
                {
                    value = ((TagNodeInt)node).Data;
                }
                else if (tagType == TagType.TAG_LONG)
                {
                    value = ((TagNodeLong)node).Data;
                }
                else if (tagType == TagType.TAG_FLOAT)
                {
                    value = ((TagNodeFloat)node).Data;
                }
                else if (tagType == TagType.TAG_DOUBLE)
                {
                    value = ((TagNodeDouble)node).Data;
                }
                else if (tagType == TagType.TAG_STRING)
                {
                    value = ((TagNodeString)node).Data;
                }
                else if (tagType == TagType.TAG_COMPOUND)
                {
                    value = node;
                }
            }
            return value;
        }

        /// <summary>
        /// Returns the zero value for the requested type. Types without a branch give null, which
        /// EvaluateReplaceFormula then leaves out of the parameters.
        /// </summary>
        private object GetDefaultReplaceValue(ReplaceValue userValue)
        {
            object value = null;
            ReplaceValueTagType tagType;
            // Case-sensitive parse. On failure tagType holds the enum's zero value, so the result
            // depends on which member that is.
            Enum.TryParse<ReplaceValueTagType>(userValue.NodeType, out tagType);
            if (tagType == ReplaceValueTagType.TAG_BYTE)
            {
                value = (byte)0;
            }
            else if (tagType == ReplaceValueTagType.TAG_SHORT)
            {
                value = (short)0;
            }
            else if (tagType == ReplaceValueTagType.TAG_INT)
            {
                value = (int)0;
            }
            else if (tagType == ReplaceValueTagType.TAG_LONG)
            {
                value = (long)0;
            }
            else if (tagType == ReplaceValueTagType.TAG_FLOAT)
            {
                value = (float)0.0f;
            }
            else if (tagType == ReplaceValueTagType.TAG_DOUBLE)
            {
                value = (double)0.0;
            }
            else if (tagType == ReplaceValueTagType.TAG_STRING)
            {
                value = string.Empty;
            }
            return value;
        }

        /// <summary>
        /// Updates a list item in place when its tag type matches NodeType. Otherwise it builds a
        /// new node and puts it at the old item's position, or appends it when there was no item,
        /// for example after an out-of-range or all index. A null from GetTagNodeValue changes
        /// nothing.
        /// </summary>
        private void SetListValue(ReplaceValue userValue, string currentChild, TagNodeList parentList, TagNode currentNode, object value)
        {
            //check if current node tag type matches the node type
            if (currentNode != null)
            {
                if (TagTypeMatches(userValue.NodeType, currentNode.GetTagType()))
                {
                    SetNodeValue(currentNode, value);
                    return;
                }
            }

            //if not we changed the replace node value and need to update the original node
            if (parentList != null)
            {
                TagNode newNode = GetTagNodeValue(userValue, currentNode, value);
                if (newNode != null)
                {

                    // The position is found by reference, because the index used to reach the item
                    // is not passed down.
                    int newNodeIndex = GetIndexOfExistingNode(parentList, currentNode);
                    if (newNodeIndex >= 0 && newNodeIndex < parentList.Count)
                    {
                        // Keeps the path list pointing at the new node, so later values in the
                        // same ModifyValues call can still reach it through $ or pp.
                        UpdateFoundParentList(currentNode, newNode);
                        parentList[newNodeIndex] = newNode;
                    }
                    else
                    {
                        parentList.Add(newNode);
                    }
                }
            }
        }

        /// <summary>
        /// Replaces every occurrence of the old node in foundParents, the path list that
        /// ModifyValues is working on.
        /// </summary>
        private void UpdateFoundParentList(TagNode currentNode, TagNode newNode)
        {
            for (int i = 0; i < foundParents.Count; i++)
            {
                if (foundParents[i] == currentNode)
                {
                    foundParents[i] = newNode;
                }
            }
        }

        /// <summary>
        /// Returns the first position holding currentNode, or -1 when currentNode is null or
        /// absent.
        /// </summary>
        private int GetIndexOfExistingNode(TagNodeList parentList, TagNode currentNode)
        {
            if (currentNode != null)
            {
                for (int i = 0; i < parentList.Count; i++)
                {
                    if (parentList[i] == currentNode)
                        return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Parses NodeType as a Substrate TagType, ignoring case. A name that does not parse counts
        /// as a mismatch, which sends SetListValue down the replace path.
        /// </summary>
        private bool TagTypeMatches(string userChosenTag, TagType currentNodeValue)
        {
            try
            {
                TagType tagType = (TagType)Enum.Parse(typeof(TagType), userChosenTag, true);
                return currentNodeValue == tagType;
            }
            catch (Exception)
            {
            }
            return false;
        }

        /// <summary>
        /// Stores the newly built node under nodeName, replacing any node already there. For
        /// TAG_COMPOUND, GetTagNodeValue returns null when the old node is already a compound, so
        /// the existing compound is left as it is.
        /// </summary>
        private void SetCompoundValue(ReplaceValue userValue, string nodeName, TagNodeCompound parentCompound, TagNode oldNode, object value)
        {
            if (parentCompound != null)
            {
                TagNode newNode = GetTagNodeValue(userValue, oldNode, value);
                if (newNode != null)
                {

                    parentCompound[nodeName] = newNode;
                }
            }
        }

        /// <summary>
        /// Builds a new node of NodeType from the formula result. Numbers go through
        /// value.ToString() and TryParse, so text that does not fit parses as 0: value 300 for
        /// TAG_BYTE gives 0, and 2.5 for TAG_INT gives 0. value is never null here, because
        /// EvaluateReplaceFormula returns the empty string in place of null; an empty string also
        /// gives 0.
        /// </summary>
        private TagNode GetTagNodeValue(ReplaceValue userValue, TagNode oldNode, object value)
        {
            ReplaceValueTagType tagType;
            Enum.TryParse<ReplaceValueTagType>(userValue.NodeType, out tagType);
            TagNode newNodeValue = null;
            if (tagType == ReplaceValueTagType.TAG_BYTE)
            {
                byte val;
                byte.TryParse(value.ToString(), out val);
                newNodeValue = new TagNodeByte(val);
            }
            else if (tagType == ReplaceValueTagType.TAG_SHORT)
            {
                short val;
                short.TryParse(value.ToString(), out val);
                newNodeValue = new TagNodeShort(val);
            }
            else if (tagType == ReplaceValueTagType.TAG_INT)
            {
                int val;
                int.TryParse(value.ToString(), out val);
                newNodeValue = new TagNodeInt(val);
            }
            else if (tagType == ReplaceValueTagType.TAG_LONG)
            {
                long val;
                long.TryParse(value.ToString(), out val);
                newNodeValue = new TagNodeLong(val);
            }
            else if (tagType == ReplaceValueTagType.TAG_FLOAT)
            {
                float val;
                float.TryParse(value.ToString(), out val);
                newNodeValue = new TagNodeFloat(val);
            }
            else if (tagType == ReplaceValueTagType.TAG_DOUBLE)
            {
                double val;
                double.TryParse(value.ToString(), out val);
                newNodeValue = new TagNodeDouble(val);
            }
            else if (tagType == ReplaceValueTagType.TAG_BYTE_ARRAY)
            {
                // A result that is not a byte[] gives a node built from null.
                byte[] val = value as byte[];
                newNodeValue = new TagNodeByteArray(val);
            }
            else if (tagType == ReplaceValueTagType.TAG_STRING)
            {
                newNodeValue = new TagNodeString(value.ToString());
            }
            else if (tagType == ReplaceValueTagType.TAG_COMPOUND)
            {
                // An existing compound is kept as is, which is signalled by returning null.
                if (oldNode == null || !(oldNode is TagNodeCompound))
                {
                    newNodeValue = new TagNodeCompound();
                }
            }
            else if (tagType == ReplaceValueTagType.TAG_INT_ARRAY)
            {
                int[] val = value as int[];
                newNodeValue = new TagNodeIntArray(val);
            }
            else if (tagType == ReplaceValueTagType.NBT_STRING)
            {
                // Builds the node from the result's text with RegionFile.ParseNbtNodeFromHex.
                newNodeValue = RegionFile.ParseNbtNodeFromHex(value.ToString());
            }
            else if (tagType == ReplaceValueTagType.TAG_LIST)
            {
                // A new empty list typed for compound items; the result value plays no part.
                newNodeValue = new TagNodeList(TagType.TAG_COMPOUND);
            }

            // null for any type without a branch; callers then leave the tree unchanged.
            return newNodeValue;
        }

        /// <summary>
        /// Writes value into an existing node using the node's own type, not NodeType, with the
        /// same TryParse rule as GetTagNodeValue: 70000 written into a TAG_SHORT node stores 0.
        /// Lists and compounds are left unchanged, and a null node is ignored.
        /// </summary>
        private void SetNodeValue(TagNode oldNode, object value)
        {
            if (oldNode != null)
            {
                TagType tagType = oldNode.GetTagType();
                if (tagType == TagType.TAG_BYTE)
                {
                    byte val;
                    byte.TryParse(value.ToString(), out val);
                    ((TagNodeByte)oldNode).Data = val;
                }
                else if (tagType == TagType.TAG_SHORT)
                {
                    short val;
                    short.TryParse(value.ToString(), out val);
                    ((TagNodeShort)oldNode).Data = val;
                }
                else if (tagType == TagType.TAG_INT)
                {
                    int val;
                    int.TryParse(value.ToString(), out val);
                    ((TagNodeInt)oldNode).Data = val;
                }
                else if (tagType == TagType.TAG_LONG)
                {
                    long val;
                    long.TryParse(value.ToString(), out val);
                    ((TagNodeLong)oldNode).Data = val;
                }
                else if (tagType == TagType.TAG_FLOAT)
                {
                    float val;
                    float.TryParse(value.ToString(), out val);
                    ((TagNodeFloat)oldNode).Data = val;
                }
                else if (tagType == TagType.TAG_DOUBLE)
                {
                    double val;
                    double.TryParse(value.ToString(), out val);
                    ((TagNodeDouble)oldNode).Data = val;
                }
                else if (tagType == TagType.TAG_BYTE_ARRAY)
                {
                    byte[] val = value as byte[];
                    ((TagNodeByteArray)oldNode).Data = val;
                }
                else if (tagType == TagType.TAG_STRING)
                {
                    ((TagNodeString)oldNode).Data = value.ToString();
                }
                else if (tagType == TagType.TAG_LIST)
                {
                }
                else if (tagType == TagType.TAG_COMPOUND)
                {
                }
                else if (tagType == TagType.TAG_INT_ARRAY)
                {
                    int[] val = value as int[];
                    ((TagNodeIntArray)oldNode).Data = val;
                }
            }
        }

        /// <summary>
        /// Converts a selector's bracket text into an array of indices with
        /// IntSringConverter.ConvertFromString.
        /// </summary>
        private int[] ParseIndexList(TagNode currentNode, string v)
        {
            List<int> indices = new List<int>();
            string indexText = ExtractIndexValue(v);
            indices = IntSringConverter.ConvertFromString(indexText);
            return indices.ToArray();
        }

        /// <summary>
        /// Returns the trimmed text between the first [ and the first ], or the empty string when
        /// no ] follows the [. Items[ 2 ] gives 2 and Items[] gives the empty string. Items also
        /// gives the empty string, because start becomes 0 and end is -1.
        /// </summary>
        private string ExtractIndexValue(string currentChild)
        {
            //extract index from the parent brackets
            string indexText = "";
            int start = currentChild.IndexOf('[') + 1;
            int end = currentChild.IndexOf(']');
            if (end > start)
            {
                indexText = currentChild.Substring(start, end - start).Trim();
            }

            return indexText;
        }

        /// <summary>
        /// Runs a user formula with DynamicExpresso. If the formula throws or returns null, the
        /// result is an empty string; a throw also sets formulaFailed, so SetValue writes nothing.
        /// </summary>
        private object EvaluateReplaceFormula(string formula, Dictionary<string, object> variables, object originalValue,
                                                TagNode currentNode, TagNode currentParent, TagNode root)
        {
            object val = string.Empty;
            ScriptExtensionMethods methods = new ScriptExtensionMethods();
            List<Parameter> parameters = new List<Parameter>();
            // Fixed parameters every formula can use: chunk_x, chunk_z, and methods, a fresh
            // ScriptExtensionMethods for each evaluation.
            parameters.Add(new Parameter("chunk_x", chunkX));
            parameters.Add(new Parameter("chunk_z", chunkZ));
            parameters.Add(new Parameter("methods", methods));
            if (originalValue != null)
            {
                // Left out when null, so a formula that references "original" fails.
                parameters.Add(new Parameter("original", originalValue));
            }
            // $, pp and root are only bound when the node is a compound or a list, typed as
            // TagNodeCompound or TagNodeList so formulas can use their members. A primitive or
            // missing node leaves the name undefined.
            AddNodeParameter(currentNode, "$", parameters);
            AddNodeParameter(currentParent, "pp", parameters);
            AddNodeParameter(root, "root", parameters);
            // x, y and z come from root, so they describe the root passed in, not the target node.
            AddCompoundValueParams(root, parameters);
            // Variables are added after the fixed names. Null variables are skipped, so a formula
            // that names one fails.
            ExtractVariableParameters(parameters, variables);
            Parameter[] paramArray = parameters.ToArray();
            // Reset before each evaluation so that a failure from an earlier call does not
            // persist.
            formulaFailed = false;
            try
            {
                object evalResult = _interpreter.Eval(formula, paramArray);
                if (evalResult != null)
                {
                    val = evalResult;
                }
            }
            catch (Exception)
            {
                formulaFailed = true;
            }

            return val;
        }

        /// <summary>
        /// Each non-null variable becomes a parameter declared with its runtime type. A variable
        /// now holding a string is therefore a string in the formula, even if it held a number
        /// before.
        /// </summary>
        private void ExtractVariableParameters(List<Parameter> parameters, Dictionary<string, object> variables)
        {
            foreach (string key in variables.Keys)
            {
                if (variables[key] != null)
                {
                    parameters.Add(new Parameter(key, variables[key].GetType(), variables[key]));
                }
            }
        }

        private void AddNodeParameter(TagNode node, string paramName, List<Parameter> parameters)
        {
            if (node != null)
            {
                if (node.GetTagType() == TagType.TAG_COMPOUND)
                {
                    parameters.Add(new Parameter(paramName, typeof(TagNodeCompound), node));
                }
                else if (node.GetTagType() == TagType.TAG_LIST)
                {
                    parameters.Add(new Parameter(paramName, typeof(TagNodeList), node));
                }
            }
        }

        /// <summary>
        /// Exposes x, y and z from a compound. It uses the integer keys x, y and z when present,
        /// otherwise the first three doubles of a Pos list, otherwise int 0 for each. The type of x
        /// therefore varies: for a Pos of 1.5, 64.0, -3.25, x is the double 1.5. node must not be
        /// null, since GetTagType is called on it.
        /// </summary>
        private void AddCompoundValueParams(TagNode node, List<Parameter> parameters)
        {
            object x = 0;
            object y = 0;
            object z = 0;
            if (node.GetTagType() == TagType.TAG_COMPOUND)
            {
                TagNodeCompound rootCompound = node as TagNodeCompound;
                // Only x is checked; y and z are then read as int nodes as well.
                if (rootCompound.ContainsKey("x"))
                {
                    x = ((TagNodeInt)rootCompound["x"]).Data;
                    y = ((TagNodeInt)rootCompound["y"]).Data;
                    z = ((TagNodeInt)rootCompound["z"]).Data;
                }
                else if (rootCompound.ContainsKey("Pos"))
                {
                    TagNodeList lstPos = rootCompound["Pos"] as TagNodeList;
                    x = ((TagNodeDouble)lstPos[0]).Data;
                    y = ((TagNodeDouble)lstPos[1]).Data;
                    z = ((TagNodeDouble)lstPos[2]).Data;
                }
            }

            parameters.Add(new Parameter("x", x));
            parameters.Add(new Parameter("y", y));
            parameters.Add(new Parameter("z", z));
        }

        /// <summary>
        /// With ANY, the first matching condition returns true, and a failed condition only sets
        /// false until a later one matches. With ANY and conditions [fail, pass], the result is
        /// false after the first and true after the second. With ALL, the first failure returns
        /// false. Any other match type sets false on each failure without stopping. No conditions
        /// gives true.
        /// </summary>
        private bool MeetsCriteria(List<TagNode> tagList, SearchReplaceCriteria search)
        {
            TagNode nbtData = tagList.Last();
            bool matchesAllNodes = true;
            foreach (MatchCondition condition in search.Conditions)
            {
                string[] splitCriteria = condition.NodeSelector.Split('.');

                ParentChildResult resultNodes = GetCurrentNode(tagList, splitCriteria);
                // A path that cannot be resolved in this item is a condition that fails, so the
                // other items of the same list are still processed.
                bool isMatch = resultNodes.Completed && CheckCriteriaMatch(condition, resultNodes);
                if (isMatch)
                {
                    if (search.MatchType == ConditionMatchType.ANY)
                    {
                        matchesAllNodes = true;
                        break;
                    }
                }
                else
                {
                    matchesAllNodes = false;
                    if (search.MatchType == ConditionMatchType.ANY)
                    {
                        continue;
                    }
                    else if (search.MatchType == ConditionMatchType.ALL)
                    {
                        break;
                    }
                }
            }
            return matchesAllNodes;
        }

        /// <summary>
        /// Resolves a condition's dotted selector from the last path entry. It returns the
        /// container of the final step, the node found there or null, and whether every step was
        /// walked. Here ROOT (exact case) steps one path entry up and $ jumps to the first path
        /// entry. This differs from GetCurrentItems, where $ is the current entry and root the
        /// first.
        /// </summary>
        private ParentChildResult GetCurrentNode(List<TagNode> tagList, string[] splitCriteria)
        {
            TagNode nbtData = tagList.Last();
            TagNode last = null;
            int parentIndex = tagList.Count - 1;
            int i = 0;
            while (i < splitCriteria.Length)
            {
                string selector = splitCriteria[i].Trim();
                if (last != null)
                {
                    nbtData = last;
                    last = null;
                }
                if (selector == "ROOT")
                {
                    // At the first entry there is nothing above, so last stays null and the path
                    // ends unless this was its final step.
                    if (parentIndex > 0)
                    {
                        parentIndex--;
                        last = tagList[parentIndex];
                    }
                }
                else if (selector == "$")
                {
                    if (parentIndex > 0)
                    {
                        last = tagList[0];
                    }
                }
                else
                {
                    if (selector.Contains('['))
                    {
                        string nbtKey = selector.Substring(0, selector.IndexOf('[')).Trim();
                        if (((TagNodeCompound)nbtData).ContainsKey(nbtKey))
                        {
                            TagNodeList list = ((TagNodeCompound)nbtData)[nbtKey] as TagNodeList;
                            if (list != null)
                            {
                                string indexText = ExtractIndexValue(selector);
                                int itemIndex = 0;
                                // Only last is recognised. Any other non-integer text, including
                                // all, parses as 0 and picks the first item.
                                if (indexText.ToLower() == "last")
                                {
                                    itemIndex = list.Count > 0 ? list.Count - 1 : 0;
                                }
                                else
                                {
                                    Int32.TryParse(indexText, out itemIndex);
                                }
                                // The list becomes the parent even when the index is out of range,
                                // so EXIST and NOT_EXIST on an indexed final step test that item.
                                nbtData = list;
                                if (itemIndex < list.Count)
                                {
                                    last = list[itemIndex];
                                }
                            }
                        }
                    }
                    else if (nbtData is TagNodeCompound)
                    {
                        if (((TagNodeCompound)nbtData).ContainsKey(selector))
                        {
                            last = ((TagNodeCompound)nbtData)[selector];
                        }
                    }
                }

                if (last == null && i != splitCriteria.Length - 1)
                {
                    //if current node is null, but there are more elements prior us, this indicates a bad node path
                    break;
                }
                i++;
            }

            // A null final node still counts as completed; only a break on an earlier step does
            // not.
            bool completed = i == splitCriteria.Length;
            return new ParentChildResult(nbtData, last, completed);
        }

        /// <summary>
        /// EQUALS and NOT_EQUAL accept comma-separated alternatives. EQUALS passes if any
        /// alternative equals the value; NOT_EQUAL passes only if none does. For an int node
        /// holding 2 and the value 1, 2, EQUALS is true, while NOT_EQUAL is false because the
        /// alternative 2 fails. An unparsable condition name leaves the enum's zero value.
        /// </summary>
        private bool CheckCriteriaMatch(MatchCondition condition, ParentChildResult result)
        {
            ConditionValueType conditionType;
            Enum.TryParse<ConditionValueType>(condition.Condition, out conditionType);
            // The value is trimmed here and each alternative again, so surrounding spaces in the
            // condition are ignored.
            string conditionValue = condition.Value.Trim();
            if (conditionType == ConditionValueType.EQUALS
                || conditionType == ConditionValueType.NOT_EQUAL)
            {
                //supports splitting of multiple value matches in a single condition
                string[] criteriaMatches = conditionValue.Split(',');
                bool matched = conditionType == ConditionValueType.EQUALS ? false : true;
                for (int j = 0; j < criteriaMatches.Length; j++)
                {
                    string subMatch = criteriaMatches[j].Trim();
                    bool subCriteriaResult = SingleMatchCheck(conditionType, subMatch, result);
                    if (conditionType == ConditionValueType.EQUALS)
                    {
                        if (subCriteriaResult)
                        {
                            matched = true;
                        }
                    }
                    else if (conditionType == ConditionValueType.NOT_EQUAL)
                    {
                        if (!subCriteriaResult)
                        {
                            matched = false;
                        }
                    }
                }
                return matched;
            }
            else
            {
                return SingleMatchCheck(conditionType, conditionValue, result);
            }
        }

        /// <summary>
        /// EXIST and NOT_EXIST only look at whether the final node is present. NOT_EXIST therefore
        /// fails when an earlier step is missing, because MeetsCriteria rejects incomplete paths
        /// first. EXIST on a missing node, or NOT_EXIST on a present one, falls through and ends as
        /// false, since PerformComparison has no branch for either. Other checks parse the
        /// condition value with TryParse by the node's type, so an unparsable value is compared as
        /// 0. Lists, compounds and arrays never match.
        /// </summary>
        private bool SingleMatchCheck(ConditionValueType conditionType, string conditionValue, ParentChildResult result)
        {
            bool returnResult = false;
            TagNode nbtParent = result.Parent;
            TagNode current = result.Child;
            if (conditionType == ConditionValueType.EXIST && current != null)
            {
                return true;
            }

            if (conditionType == ConditionValueType.NOT_EXIST && current == null)
            {
                return true;
            }

            if (current != null)
            {
                TagType nodeType = current.GetTagType();
                if (nodeType == TagType.TAG_BYTE)
                {
                    byte targetVal;
                    byte.TryParse(conditionValue, out targetVal);
                    byte currentValue = ((TagNodeByte)current).Data;
                    returnResult = PerformComparison(conditionType, currentValue, targetVal);
                }
                else if (nodeType == TagType.TAG_SHORT)
                {
                    short targetVal;
                    short.TryParse(conditionValue, out targetVal);
                    short currentValue = ((TagNodeShort)current).Data;
                    returnResult = PerformComparison(conditionType, currentValue, targetVal);
                }
                else if (nodeType == TagType.TAG_INT)
                {
                    int targetVal;
                    int.TryParse(conditionValue, out targetVal);
                    int currentValue = ((TagNodeInt)current).Data;
                    returnResult = PerformComparison(conditionType, currentValue, targetVal);
                }
                else if (nodeType == TagType.TAG_LONG)
                {
                    long targetVal;
                    long.TryParse(conditionValue, out targetVal);
                    long currentValue = ((TagNodeLong)current).Data;
                    returnResult = PerformComparison(conditionType, currentValue, targetVal);
                }
                else if (nodeType == TagType.TAG_FLOAT)
                {
                    float targetVal;
                    // float and double parsing follows the current culture's decimal separator.
                    float.TryParse(conditionValue, out targetVal);
                    float currentValue = ((TagNodeFloat)current).Data;
                    returnResult = PerformComparison(conditionType, currentValue, targetVal);
                }
                else if (nodeType == TagType.TAG_DOUBLE)
                {
                    double targetVal;
                    double.TryParse(conditionValue, out targetVal);
                    double currentValue = ((TagNodeDouble)current).Data;
                    returnResult = PerformComparison(conditionType, currentValue, targetVal);
                }
                else if (nodeType == TagType.TAG_STRING)
                {
                    // Strings are compared with string.CompareTo, which is culture-sensitive and
                    // case-sensitive, so LESS_THAN and GREATER_THAN follow culture ordering.
                    string targetVal = conditionValue;
                    string currentValue = ((TagNodeString)current).Data;
                    returnResult = PerformComparison(conditionType, currentValue, targetVal);
                }
            }

            return returnResult;
        }

        /// <summary>
        /// The node's value is the left operand: LESS_THAN is true when the node is below the
        /// condition value, for example node 3 and value 5. Condition types other than the four
        /// handled return false.
        /// </summary>
        private bool PerformComparison<T>(ConditionValueType conditionType, T current, T targetVal) where T : IComparable
        {
            if (conditionType == ConditionValueType.EQUALS)
            {
                return EqualsCondition(current, targetVal);
            }
            else if (conditionType == ConditionValueType.NOT_EQUAL)
            {
                return NotEqual(current, targetVal);
            }
            else if (conditionType == ConditionValueType.LESS_THAN)
            {
                return LessThan(current, targetVal);
            }
            else if (conditionType == ConditionValueType.GREATER_THAN)
            {
                return GreaterThan(current, targetVal);
            }
            return false;
        }

        private bool EqualsCondition<T>(T current, T targetVal) where T : IComparable
        {
            return current.CompareTo(targetVal) == 0;
        }

        private bool NotEqual<T>(T current, T targetVal) where T : IComparable
        {
            return !(current.CompareTo(targetVal) == 0);
        }

        private bool LessThan<T>(T current, T targetVal) where T : IComparable
        {
            return current.CompareTo(targetVal) < 0;
        }

        private bool GreaterThan<T>(T current, T targetVal) where T : IComparable
        {
            return current.CompareTo(targetVal) > 0;
        }


        /// <summary>
        /// Entry point for one starting path. Any exception is swallowed and reported as false.
        /// </summary>
        public bool InitSRProcess(List<TagNode> pList, string[] nodeSelectors, SearchReplaceCriteria criteria, Dictionary<string, object> variables, List<SearchReplaceResult> regionResults)
        {
            // true when a selector path was fully resolved at least once, even if no criteria
            // matched; matches are reported through regionResults.
            bool processedSR = false;
            results = regionResults;
            try
            {
                // pList is passed on directly, so the caller's list can gain the resolved nodes.
                processedSR = ProcessTagNodes(pList, nodeSelectors, criteria, variables);

            }
            catch (Exception)
            {
            }
            return processedSR;
        }

        /// <summary>
        /// Runs a child criteria relative to the parent's matched node. Its selectors continue from
        /// the last path entry, and with no selector the child's conditions and values apply to
        /// that node itself. The path is copied, so nodes the child appends do not reach the
        /// parent's list.
        /// </summary>
        private bool ProcessAdditionalCriteria(List<TagNode> parentList, SearchReplaceCriteria childCriteria, Dictionary<string, object> variables)
        {
            string[] nodeSelectors = null;
            if (!string.IsNullOrWhiteSpace(childCriteria.NodeSelector))
            {
                nodeSelectors = childCriteria.NodeSelector.Split('.');                
            }
            List<TagNode> pList = parentList.ToList<TagNode>();
            return ProcessTagNodes(pList, nodeSelectors, childCriteria, variables);
        }

        /// <summary>
        /// Handles an indexed selector such as Items[all]. For each chosen item of the named list,
        /// it copies the path, appends the list and the item, and continues with the remaining
        /// selectors. Returns true if any item's walk was fully resolved.
        /// </summary>
        private bool ProcessCriteria(string currentNode, List<TagNode> tagList, string[] remainingNodeSelectors,
                                     SearchReplaceCriteria search, Dictionary<string, object> variables)
        {
            bool hasProcessedSR = false;
            TagNode nbtData = tagList.Last();
            List<int> indexVals = new List<int>();
            string indexText = ExtractIndexValue(currentNode);
            currentNode = currentNode.Substring(0, currentNode.IndexOf('['));
            // nbtData must be a compound here. A missing key, or a value that is not a list,
            // selects nothing and returns false.
            if (((TagNodeCompound)nbtData).ContainsKey(currentNode))
            {
                TagNode node = ((TagNodeCompound)nbtData)[currentNode];
                TagNodeList nbtList = ((TagNodeCompound)nbtData)[currentNode] as TagNodeList;
                if (nbtList != null)
                {
                    // Only the exact lowercase all selects every item; any other text goes to
                    // IntSringConverter.ConvertFromString.
                    if (indexText == "all")
                    {
                        indexVals.Clear();
                        for (int i = 0; i < nbtList.Count; i++)
                        {
                            indexVals.Add(i);
                        }
                    }
                    else
                    {
                        indexVals = IntSringConverter.ConvertFromString(indexText);
                    }
                    // Sorting does not remove duplicates, so a repeated index is processed once
                    // per occurrence. Walking from the highest index down means a DELETE of one
                    // item does not shift the lower items still to be visited.
                    indexVals.Sort();
                    for (int n = indexVals.Count - 1; n >= 0; n--)
                    {
                        int index = indexVals[n];
                        // Out-of-range indices are skipped. Each item gets its own path copy, so
                        // sibling walks do not see each other's appended nodes.
                        if (index < nbtList.Count)
                        {
                            List<TagNode> newTagList = tagList.ToList<TagNode>();
                            // Both the list and the item are appended, so the path holds an entry
                            // for the list level too, and pp steps and path positions count it.
                            newTagList.Add(nbtList);
                            newTagList.Add(nbtList[index]);
                            if (ProcessTagNodes(newTagList, remainingNodeSelectors,
                                                search, variables))
                            {
                                hasProcessedSR = true;
                            }
                        }
                    }
                }
            }
            return hasProcessedSR;
        }

        /// <summary>
        /// Walks the plain selectors from the last path entry, appending each resolved node. The
        /// first indexed selector hands the rest of the walk to ProcessCriteria and ends this loop.
        /// When every selector is consumed, or there are none, the node at the end of the path is
        /// tested. On a match it is recorded, modified and used as the base for active child
        /// criteria.
        /// </summary>
        private bool ProcessTagNodes(List<TagNode> tagList, string[] nodeSelectors, SearchReplaceCriteria criteria,
                                     Dictionary<string, object> variables)
        {
            bool processedSR = false;
            TagNode nbtData = tagList.Last();
            TagNode last = null;
            int i = 0;
            if (nodeSelectors != null)
            {
                for (i = 0; i < nodeSelectors.Length; i++)
                {
                    string currentSelector = nodeSelectors[i].Trim();
                    if (currentSelector.Contains('['))
                    {
                        //test if this is the end criteria (i.e. end of the node path)
                        List<string> remainingNodeSelectors = nodeSelectors.Skip(i + 1).ToList<string>();
                        if (ProcessCriteria(currentSelector, tagList, remainingNodeSelectors.ToArray(),
                                            criteria, variables))
                        {
                            processedSR = true;
                        }
                        break;
                    }
                    else if (nbtData is TagNodeCompound)
                    {
                        if (((TagNodeCompound)nbtData).ContainsKey(currentSelector))
                        {
                            last = ((TagNodeCompound)nbtData)[currentSelector];
                        }
                    }

                    if (last == null && i != nodeSelectors.Length - 1)
                    {
                        //if current node is null, but there are more elements prior us, this indicates a bad node path
                        break;
                    }

                    // The resolved node is appended here and becomes the parent for the next
                    // selector. Indexed selectors leave the loop above, as ProcessCriteria
                    // handles the remaining selectors.
                    nbtData = last;
                    last = null;
                    tagList.Add(nbtData);
                }
            }

            // A break leaves i short of the length, so a broken path or an indexed handoff skips
            // this block.
            if (nodeSelectors == null || i == nodeSelectors.Length)
            {
                // MeetsCriteria and ModifyValues get copies, so path rewrites made by SetListValue
                // stay local to that call and do not change tagList.
                bool meetsCriteria = MeetsCriteria(tagList.ToList<TagNode>(), criteria);
                if (meetsCriteria)
                {
                    // Recorded before ModifyValues runs; the result holds a reference to the
                    // matched node.
                    results.Add(new SearchReplaceResult(chunkX, chunkZ, tagList.Last()));
                    ModifyValues(tagList.ToList<TagNode>(), criteria, variables);

                    if (criteria.Children != null)
                    {
                        foreach (SearchReplaceCriteria childCriteria in criteria.Children)
                        {
                            if (childCriteria.Active)
                            {
                                // Children see variables set by this criteria's values, because
                                // the same dictionary is passed on.
                                ProcessAdditionalCriteria(tagList.ToList<TagNode>(), childCriteria, variables);
                            }
                        }
                    }
                }
                // Set for any fully walked path, whether or not it matched.
                processedSR = true;
            }

            return processedSR;
        }
    }
}

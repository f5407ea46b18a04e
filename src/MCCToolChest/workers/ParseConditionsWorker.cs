/*
 * Parses a comma-separated search string such as "Count >= 5, id = stone" into NodeSearchcriterion
 * objects. Each piece goes through a small state machine. Characters before the first of = ! < >
 * form the node name, the run of those characters forms the operator, and everything from the next
 * non-space character forms the value. Pieces with an empty name, an empty operator or an operator
 * missing from the six-entry table are dropped.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using MCCToolChest.model;

using MCCToolChest.controls;
using MCCToolChest.events;
using MCCToolChest.utils;

using System.Runtime.CompilerServices;

namespace MCCToolChest.workers
{
    public partial class ParseConditionsWorker
    {
        /// <summary>
        /// Characters that end the node name and make up the operator.
        /// </summary>
        char[] _specialChars;
        /// <summary>
        /// Only these six strings are accepted. A run such as "=&lt;" or "&lt;&gt;" is not found,
        /// so that piece is dropped.
        /// </summary>
        Dictionary<string, SearchCondition> _conditionDictionary;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<NodeSearchcriterion> ParseConditions(string cs)
        {
            // break conditions by comma
            List<NodeSearchcriterion> items = new List<NodeSearchcriterion>();

            // Every comma splits, so a value containing a comma is cut into two pieces. A null cs
            // throws NullReferenceException.
            string[] conditions = cs.Split(',');

            NodeSearchcriterion ns;

            foreach(string condition in conditions)
            {
                ns = ProcessCondition(condition);
                if (ns != null)
                {
                    items.Add(ns);
                }
            }

            return items;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        NodeSearchcriterion ProcessCondition(string c)
        {
            NodeSearchcriterion result = null;

            // build the node
            string nodeName = string.Empty;

            // build the condition
            string cond = string.Empty;

            string value = string.Empty;

            // States only move forward: NodeName, then Condition, then Value.
            ConditionParseState state = ConditionParseState.NodeName;

            // iterate through characters - ignore whitespace
            for (int i = 0; i < c.Length; i++)
            {
                char current = c[i];

                switch (state)
                {
                    case ConditionParseState.NodeName:
                        // if the character is a node - end of node state, start of condition state
                        if (_specialChars.Contains(current))
                        {
                            cond = current.ToString();
                            state = ConditionParseState.Condition;
                        }
                        else
                        {
                            nodeName += current.ToString();
                        }
                        break;
                    case ConditionParseState.Condition:
                        // if the chracter is a condition - add to the string
                        if (_specialChars.Contains(current))
                        {
                            cond += current.ToString();
                        }
                        else // end of condition - start of value, add the first character
                        {
                            // Spaces between the operator and the value are skipped without ending
                            // the operator run, so "> =" still gives ">=". Any other character
                            // starts the value.
                            if (current != ' ')
                            {
                                value = current.ToString();
                                state = ConditionParseState.Value;
                            }
                        }

                        break;
                    // Everything from here on is appended, including spaces and operator
                    // characters. Trailing spaces are trimmed after the loop.
                    case ConditionParseState.Value:
                        // add character to value
                        value += current.ToString();

                        break;
                }
                
            }

            // remove whitespace from node name
            nodeName = nodeName.Trim();

            // remove whitespace from value
            value = value.Trim();

            // if the value conditions is valid, populate output
            if (!string.IsNullOrWhiteSpace(nodeName) && !string.IsNullOrWhiteSpace(cond) && _conditionDictionary.ContainsKey(cond))
            {
                // Example: " a!=3" gives node "a", operator "!=" (NotEqual) and value "3". "a=" is
                // still accepted, with an empty value.
                result = new NodeSearchcriterion();
                result.Node = nodeName;
                result.Value = value;
                result.Condition = _conditionDictionary[cond];
            }

            // Null marks a rejected piece, which ParseConditions skips.
            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ParseConditionsWorker()
        {
            // ProcessCondition relies on both tables, which are set only here.
            _specialChars = new char[]{'=','!','<','>'};
            _conditionDictionary = new Dictionary<string,SearchCondition>
            {
                { "=", SearchCondition.Equal },
                { "!=", SearchCondition.NotEqual},
                { "<", SearchCondition.LessThan},
                { ">", SearchCondition.GreaterThan},
                { "<=", SearchCondition.LessThanEqual},
                { ">=", SearchCondition.GreaterThanEqual}
            };
        }
    }
}

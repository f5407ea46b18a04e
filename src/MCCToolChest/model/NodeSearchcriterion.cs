/*
 * Holds one search criterion: the node to match, the value to compare, and a SearchCondition.
 */
namespace MCCToolChest.model
{
  public class NodeSearchcriterion
  {
    string _Node;
    string _Value;
    SearchCondition _Condition;

    public string Node
    {
      get { return _Node; }
      set { _Node = value; }
    }

    public string Value
    {
      get { return _Value; }
      set { _Value = value; }
    }

    public SearchCondition Condition
    {
      get { return _Condition; }
      set { _Condition = value; }
    }

    public NodeSearchcriterion()
    {
      // Node and Value start as empty strings, not null.
      _Node = "";
      _Value = "";
    }
  }
}

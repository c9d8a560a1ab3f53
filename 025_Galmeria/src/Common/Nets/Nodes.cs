/*
 * Holds an ordered list of Node objects in an ArrayList, with indexed reading, appending, trimming
 * of the last entry and a membership test.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Galmeria.Common.Nets
{
  /// <summary>
  /// Устаревший класс. Не удалять!
  /// </summary>
  [Serializable]
  public class Nodes : IEnumerable
  {
    public IEnumerator GetEnumerator() { return _List.GetEnumerator(); }
    public Node this[int index]
    {
      get { return ((Node)_List[index]); }
    }
    public int Count { get { return _List.Count; } }
    public void Clear() { _List.Clear(); }
    public void Add(Node node) { _List.Add(node); }
    public void Append(Nodes nodes) { _List.AddRange(nodes._List); }
    /// <summary>
    /// On an empty list the index is -1, so ArrayList throws ArgumentOutOfRangeException.
    /// </summary>
    public void RemLast() { _List.RemoveAt(_List.Count - 1); }

    private ArrayList _List = new ArrayList();
    /// <summary>
    /// Scans linearly using == and returns at the first match.
    /// </summary>
    public bool isNode(Node lookNode)
    {
      foreach (Node n in this)
        if (n == lookNode)
          return true;
      return false;
    }

  }
}

/*
 * Declares the contracts for a network whose nodes form an indexed, enumerable collection that can
 * be added to and removed from.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Galmeria.Common.Nets
{
  #region интерфейсы для создания структур данных общего назначения - нет или нужен

  public interface INet
  {
    INodes Nodes { get; }
  }

  #region -------------------------- Узлы ----------------------------

  public interface INodes:IEnumerable<INode> 
  {
    INode this[int index] { get; }
    int Count { get; }
	void Add(INode node);
	void Remove(INode node);
	void RemoveAll();
	/// <summary>
	/// Removes only the nodes that the predicate accepts.
	/// </summary>
	void RemoveAll(Predicate<INode> match);
  }
  #endregion
  

  #endregion
}

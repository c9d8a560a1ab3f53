/*
 * Represents a building node in a tree, named and titled by its index, whose children are
 * FloorItem nodes. It raises ChildrenEmpty whenever a change to its children leaves none.
 */
using System;
using Galmeria.Studio.Tree;
using Galmeria.Acad;

namespace Galmeria.Et
{
  internal class BuildingItem : ItemComposite
  {
    private int _buildingIndex = -1;

    public BuildingItem(int buildingIndex)
    {
      _buildingIndex = buildingIndex;

      Name = buildingIndex.ToString();
      Text = string.Format("Здание: {0}", buildingIndex);

      // Because of this subscription, every change to the children, including removal of the last
      // floor, is checked for an empty collection.
      Children.CollectionChanged += OnChildrenCollectionChanged;
    }

    private void OnChildrenCollectionChanged(object sender, ItemCollectionChangeEventArgs e)
    {
      if(Children.Count == 0)
        OnChildrenEmpty();
    }

    private EventHandler _childrenEmptyAction;
    public event EventHandler ChildrenEmpty
    {
      add { _childrenEmptyAction += value; }
      remove { _childrenEmptyAction -= value; }
    }

    private void OnChildrenEmpty()
    {
      if(_childrenEmptyAction != null)
        _childrenEmptyAction(this, EventArgs.Empty);
    }

    protected override IItemCollection<IItem> CreateItemCollection()
    {
      return new ItemCollection<FloorItem>(this);
    }

    public ItemCollection<FloorItem> Floors { get { return Children as ItemCollection<FloorItem>; } }

    public int BuildingIndex { get { return _buildingIndex; } }

    public override Enum Image
    {
      get { return ObjectLib.WireCommon.Images.Building; }
    }
  }
}

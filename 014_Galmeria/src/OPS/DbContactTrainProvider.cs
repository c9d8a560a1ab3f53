/*
 * Gives a categorized DB kit context-menu and copy behaviour that hands every connection operation
 * to one static IOpsTrainKitItemResolver shared by all instances. When the resolver is null, the
 * add command is not offered, AddTrain returns null and renumbering does nothing. When it is set,
 * the menu item's click goes through AddTrainClick to the resolver, which gets both the click
 * arguments and this kit.
 */
using System;
using System.Collections.Generic;
using Galmeria.Data;
using Galmeria.Studio.Reflection;
using Galmeria.Studio.Tree;

namespace Galmeria.OPS
{
   [ItemSerializable]
   public abstract class DbContactTrainProvider : DbKit
   {
      protected DbContactTrainProvider()
      {
         IsCategorized = true;
      }
      private void AddTrainClick( MenuItemClickEventArgs eventArgs )
      {
         if (TrainResolver != null)
            TrainResolver.AddTrainClick(eventArgs, this);
      }

      /// <summary>
      /// Renumbering runs here, after the base has appended the copy item, so it happens while the
      /// menu is being built rather than on a click.
      /// </summary>
      protected override void AddCopyMenuItem( bool onlyImage, List<ContextMenuCommandItem> menuItems, string itemText, System.Enum itemImage )
      {
			base.AddCopyMenuItem( onlyImage, menuItems, itemText, itemImage );
         RenumberLinks();
      }

      public override System.Collections.Generic.List<Galmeria.Studio.Tree.ContextMenuCommandItem> GetMenuItems( bool isReadOnly )
      {
         List<ContextMenuCommandItem> res = base.GetMenuItems( isReadOnly );
         // The add-connection item is offered only when the menu is editable and a resolver has
         // been installed.
         if (!isReadOnly && TrainResolver != null)
         {
				ContextMenuCommandItem item = new ContextMenuCommandItem("Добавить подключение") 
						{ ToolTip="Добавить подключение", Image = Galmeria.ObjectLib.WireCommon.Images.AddOpsSlotSocket };
            item.ClickDelegate += AddTrainClick;
				res.Add( item );
         }
         return res;
      }

      public DbKitItem AddTrain( object obj )
      {
         if (TrainResolver != null)
            return TrainResolver.AddTrain(obj, this);
         return null;
      }

      public void RenumberLinks()
      {
         if (TrainResolver != null)
            TrainResolver.RenumberLinks(this);
      }
      /// <summary>
      /// Static, so one resolver serves every provider; leaving it null turns off all the train
      /// operations above.
      /// </summary>
      public static IOpsTrainKitItemResolver TrainResolver { get; set; }

   }
}

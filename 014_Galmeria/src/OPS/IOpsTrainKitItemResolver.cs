/*
 * Adds trains to a DbContactTrainProvider kit, directly or from a menu click, and renumbers the
 * kit's links.
 */
using Galmeria.Studio.Tree;
using Galmeria.Data;

namespace Galmeria.OPS
{
	public interface IOpsTrainKitItemResolver
	{
		Galmeria.Data.DbKitItem AddTrain(object obj, DbContactTrainProvider kit);
		void RenumberLinks(DbContactTrainProvider kit);
		void AddTrainClick(MenuItemClickEventArgs eventArgs, DbContactTrainProvider kit);
	}
}

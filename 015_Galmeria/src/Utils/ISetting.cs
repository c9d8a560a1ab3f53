/*
 * Two small contracts: one initialises a setting, the other names a setting item.
 */
namespace Galmeria.Utils
{
   public interface ISettingInitializer
   {
      void InitSetting();
   }

   public interface ISettingItem
   {
      string SettingName { get; }
   }
}

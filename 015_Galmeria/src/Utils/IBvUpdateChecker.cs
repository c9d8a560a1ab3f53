/*
 * Update checks: an auto-update switch, an automatic check, and a check flagged as auto or not.
 */
using Galmeria.Studio.Utils;

namespace Galmeria.Utils
{
   public interface IBvUpdateChecker
   {
      bool IsAutoUpdate { get; set; }
      void AutoCheckUpdate();
      void CheckUpdates(bool isAuto);
   }
}

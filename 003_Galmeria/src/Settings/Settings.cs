/*
 * Abstract base that makes each subclass save and load its settings at a given path.
 */
using Galmeria.Kit;
using Galmeria.Utils;

namespace Galmeria.Settings
{
    public abstract class Settings
    {
        #region Abstract

        public abstract void Save(string path);

        public abstract void Load(string path);

        #endregion
    }
}

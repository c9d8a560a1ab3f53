/*
 * Setting file entry for note patterns: LoadPattern is overridden so that Edit opens the file
 * loaded as a NotePattern.
 */
using Galmeria.Studio.DocCore;
using Galmeria.Studio.Reflection;

namespace Galmeria.Studio.NoteCore {
  [ItemSerializable]
  public class NotePatternSettingFileItem : Galmeria.Studio.DocCore.SettingFileItem {

    protected override IPattern LoadPattern(string path) {
      return NotePattern.Load(path);
    }
  }
}

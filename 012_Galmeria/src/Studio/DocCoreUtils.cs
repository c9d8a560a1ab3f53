/*
 * Gives static access to three UI services, each resolved from the platform's Unity container on
 * first use and then kept in a static field for every later call.
 */
using Galmeria.Utils;
using Unity;

namespace Galmeria.Studio
{
    using Kit;

    /// <summary>
    /// DocCoreUtils. Класс наследник от Object: 
    /// Поля:
    /// _docCoreUIService - UIService;
    /// _patternMaskEditorFactory - Factory;
    /// _noteSelectFormFactory - Factory;
    ///</summary>
    class DocCoreUtils
    {
        /// <summary>
        /// These caches are filled lazily and only from the getters below, so each resolved
        /// instance is shared by all callers.
        /// </summary>
        private static IDocCoreUIService _docCoreUIService;
        private static IDocPatternMaskEditorFactory _patternMaskEditorFactory;
        private static INoteSelectFormFactory _noteSelectFormFactory;
        /// <summary>
        /// _docCoreUIService - get
        /// </summary>
        public static IDocCoreUIService DocCoreUIService
        {

            get
            {
                // Resolution happens on first read rather than at type initialization, so the
                // container needs the registration only by the time this property is first used.
                if (_docCoreUIService == null)
                    _docCoreUIService = CwPlatform.Container.Resolve<IDocCoreUIService>();
                return _docCoreUIService;
            }
     
        }
        /// <summary>
        /// _patternMaskEditorFactory - get
        /// </summary>
        public static IDocPatternMaskEditorFactory PatternMaskEditorFactory
        {

            get
            {
                if (_patternMaskEditorFactory == null)
                    _patternMaskEditorFactory = CwPlatform.Container.Resolve<IDocPatternMaskEditorFactory>();
                return _patternMaskEditorFactory;
            }
        }
        /// <summary>
        /// _noteSelectFormFactory - get
        /// </summary>
        public static INoteSelectFormFactory NoteSelectFormFactory
        {
            get
            {
                if (_noteSelectFormFactory == null)
                    _noteSelectFormFactory = CwPlatform.Container.Resolve<INoteSelectFormFactory>();
                return _noteSelectFormFactory;
            }
           
        }

    }
}

using System.Collections.Generic;
using Galmeria.Common.Nets;

namespace Galmeria.Acad
{
    /// <summary>
    /// Уровень высоты для труб
    /// </summary>
    public class AcadHeightLevel
    {
        /// <summary>
        /// Высота
        /// </summary>
        public double Level;
        /// <summary>
        /// Трубы находящиеся на уровне
        /// </summary>
        public List<AcadLevelPipe> levelPipes = new List<AcadLevelPipe>();

        /// <summary>
        /// Тип соединения узла для трубы
        /// </summary>
        public AcadJointType JointType = AcadJointType.MIDLE;

        /// <summary>
        /// Тип соединения для трубы этого уровня.
        /// </summary>
        public AcadJointType LevelType = AcadJointType.MIDLE;

        /// <summary>
        /// Конструктор уровня
        /// </summary>
        /// <param name="LevelH">Высота уровня0</param>
        public AcadHeightLevel(double LevelH)
        {
            Level = LevelH;
        }

        /// <summary>
        /// Признак вхождения трубы, на которую происходит привязка, во все другие трубы, которые
        /// имеют общий конец с ней
        /// </summary>
        public bool IsUpperObjectJoint
        {
            get
            {
                // True if any pipe on the level has the flag; false for a level with no pipes.
                foreach (var lvl in levelPipes)
                {
                    if (lvl.IsUpperObjectJoint)
                        return true;
                }
                return false;
            }
        }


        /// <summary>
        /// Метод, разбивающий массив труб на уровни
        /// </summary>
        /// <param name="pipes"></param>
        /// <returns></returns>
        public static List<AcadHeightLevel> GetHightLevels(List<AcadLevelPipe> pipes)
        {
            // создание списка
            List<AcadHeightLevel> levels = new List<AcadHeightLevel>();
            if (pipes.Count == 0) return levels;
            // сортировка входных данных
            pipes.Sort();
            double Lvl = pipes[0].Level;
            AcadHeightLevel Heights = new AcadHeightLevel(Lvl);
            // добавление
            foreach (AcadLevelPipe pipe in pipes)
            {
                if (pipe.Level == Lvl)
                {
                    Heights.levelPipes.Add(pipe);
                }
                else
                {
                    // Always true here, since a level is only replaced after at least one pipe was
                    // added to it.
                    if (Heights.levelPipes.Count != 0)
                    {
                        levels.Add(Heights);
                    }
                    Lvl = pipe.Level;
                    Heights = new AcadHeightLevel(Lvl);
                    Heights.levelPipes.Add(pipe);
                }
            }
            if (Heights.levelPipes.Count != 0)
            {
                levels.Add(Heights);
            }
            return levels;
        }
    }
}

using System;
using Galmeria.Common.Nets;

namespace Galmeria.Acad
{
    /// <summary>
    /// Класс, описывающий узел трубы с одной из ее сторон
    /// </summary>
    public class AcadLevelPipe : IComparable
    {
        #region Свойства

        /// <summary>
        /// Свойство, описывающее саму трубу
        /// </summary>
        public Node Pipe { get; set; }

        /// <summary>
        /// Свойство, описывающее уровень высоты трубы
        /// </summary>
        public double Level { get; set; }

        /// <summary>
        /// Свойство, описывающее тип соединения этой трубы
        /// </summary>
        public AcadJointType JointType { get; set; }

        /// <summary>
        /// Свойство, описывающее вхождение трубы, на которую происходит привязка, в данную
        /// </summary>
        public bool IsUpperObjectJoint { get; set; }

        #endregion

        /// <summary>
        /// Конструктор
        /// </summary>
        public AcadLevelPipe()
        {
            Pipe = null;
            Level = 0;
            JointType = AcadJointType.MIDLE;
        }

        #region IComparable Members

        /// <summary>
        /// Orders pipes by Level only. Comparing with anything that is not an AcadLevelPipe,
        /// including null, throws ArgumentException.
        /// </summary>
        int IComparable.CompareTo(object obj)
        {
            if (obj is AcadLevelPipe)
            {
                AcadLevelPipe alp = obj as AcadLevelPipe;
                return Level.CompareTo(alp.Level);
            }
            throw new ArgumentException("AcadLevelPipe");
        }

        #endregion
    }
}

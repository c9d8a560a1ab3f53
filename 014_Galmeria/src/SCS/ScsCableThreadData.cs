using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Galmeria.SCS
{
    /// <summary>
    /// Нити кабеля
    /// </summary>
    public class ScsCableThreadData
    {
        List<ThreadLabel> _threads = new List<ThreadLabel>();

        public ScsCableThreadData()
        {

        }

        public ScsCableThreadData(List<ThreadLabel> threadList)
        {
            // The caller's list is stored as is, not copied, so later changes to it show here. A
            // null list makes every member that reads Threads throw.
            _threads = threadList;
        }

        /// <summary>
        /// Сравнение 
        /// </summary>
        /// <param name="independPhase">
        /// <para>
        /// При значении true независимо какие фазы, среди в А,В,С, имеют кабеле, они всегда 
        /// равны. При false - фазы имеют значение и должны быть все такими же.
        /// </para>
        /// </param>
        public bool Equals(object obj, bool independPhase)
        {
            // The phase set used when independPhase is true. Two cores count as interchangeable
            // only when both ids are in this set.
            List<int> phases = new List<int>() { 0, 1, 2, 6 };

            if (obj is ScsCableThreadData)
            {
                var other = obj as ScsCableThreadData;

                if (Threads.Count != other.Threads.Count)
                    return false;

                for (int i = 0; i < Threads.Count; i++)
                {
                    // A single differing position decides the result unless both cores are in the
                    // phase set. For example, ids 0,1,5 against 2,0,5 match with independPhase
                    // true, but 0,1,5 against 0,3,5 do not.
                    if (Threads[i] != other.Threads[i])
                    {
                        if (independPhase)
                        {
                            // Если имеет значения жил (не фаз) отличные, то нет является другой крутки.
                            // Берем все нити, которые можно назвать фазами, то есть по цвету являются А, В или С.
                            // 6 - Нити не имеет цвета. Имеют True цвет "Неприменимо" - NONE
                            if (!phases.Contains(Threads[i].Id) ||
                                !phases.Contains(other.Threads[i].Id))
                            {
                                return false;
                            }
                        }
                        else
                            return false;
                    }
                }

                return true;
            }
            else if (obj is List<int>)
            {
                var other = obj as List<int>;

                if (Threads.Count != other.Count)
                    return false;

                for (int i = 0; i < Threads.Count; i++)
                {
                    if (other[i] != Threads[i].Id)
                    {
                        if (independPhase)
                        {
                            // A mismatch is forgiven only when both ids are in the phase set. A
                            // phase id facing a non-phase id still fails.
                            if (phases.Contains(other[i]))
                            {
                                if (phases.Contains(Threads[i].Id))
                                    continue;
                            }

                            return false;
                        }
                        else
                            return false;
                    }
                }

                return true;
            }

            // Any other type, including null, is never equal.
            return false;
        }

        public override bool Equals(object obj)
        {
            // Помимо данных нитей это дизайн. Результат зависит еще параметра, пока этот.
            return Equals(obj, false);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }


        public override string ToString()
        {
            // Если количество жил равно 0 - кабель пустой.
            if (this.Threads.Count == 0)
                return ("Нет жил");

            StringBuilder strBld = new StringBuilder();
            for (int i = 0; i < this.Threads.Count; i++)
            {
                // The labels are joined by commas with no spaces. Three cores give "A,B,C".
                if (i != 0)
                    strBld.Append(",");

                ThreadLabel threadItem = this.Threads[i];
                strBld.Append(threadItem.Label);
            }

            return strBld.ToString();
        }


        public List<ThreadLabel> Threads
        {
            get { return _threads; }
        }


        /// <summary>
        /// Each read builds a new list, so changing the result does not touch the stored cores.
        /// </summary>
        public List<int> ThreadIds
        {
            get
            {
                var ids = new List<int>();
                foreach (var item in _threads)
                {
                    ids.Add(item.Id);
                }

                return ids;
            }
        }

        /// <summary>
        /// Reports whether any core compares equal to the given one by ==. Position is ignored.
        /// </summary>
        public bool IsThread(ThreadLabel threadTypeEnum)
        {
            foreach (var threadItem in _threads)
            {
                if (threadItem == threadTypeEnum)
                    return true;
            }

            return false;
        }
    }
}

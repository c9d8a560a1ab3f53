using System.Collections.Generic;
using Galmeria.Acad;

namespace Galmeria.CAE
{
    /// <summary>
    /// Проверка порядка нумерации этажей в стояках
    /// </summary>
    class PostFloorCheck : CaeBaseCheck
    {
        public PostFloorCheck()
        {
            Text = "03. Пересечение по этажам";
            _nameOfCheck = "Проверка пересечения по этажам";
        }

        /// <summary>
        /// Within each riser name, floor numbers must strictly increase in the order
        /// GetLiftingPipes returns; two consecutive elements on the same floor also count as an
        /// error.
        /// </summary>
        protected override void Check()
        {
            List<AcadLiftingPost> blockRefs = CaeModule.LiftingPostLinker.GetLiftingPipes();
            IEnumerable<string> sectionNames = CaeModule.LiftingPostLinker.GetLiftingPipeNames(blockRefs);
            foreach (string name in sectionNames)
            {
                List<AcadLiftingPost> array = CaeModule.LiftingPostLinker.GetLiftingPipes(name, blockRefs);
                // Each non-empty riser group scores one success on its own, in addition to the
                // pair results below.
                if (array.Count > 0)
                {
                    CountSuccObject++;
                }
                if (array.Count > 1)
                {
                    AcadLiftingPost previousPost = array[0];
                    for (int i = 1; i < array.Count; i++)
                    {

                        // Compares each element only with its neighbour, so [1, 3, 2] reports a
                        // single error for the pair 3,2.
                        if (previousPost.FloorNumberD >= array[i].FloorNumberD)
                        {
                            var err = new CaeCheckErrorObj("Ошибка в нумерации этажей стояков : " + previousPost.DescriptionName);
                            err.AddErrorObj(previousPost);
                            err.AddErrorObj(array[i]);
                            ErrorList.Add(err);
                            CountErrorObject++;
                        }
                        else
                        {
                            CountSuccObject++;
                        }
                        // Moves forward even after an error, so one misplaced floor can produce
                        // two errors, for example 1, 5, 2, 3 yields one error and 2→3 then passes.
                        previousPost = array[i];
                    }
                }
            }
        }
    }
}

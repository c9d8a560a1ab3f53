using System.Collections.Generic;
using Galmeria.Acad;

namespace Galmeria.CAE
{
   /// <summary>
	/// Целостность стояка.
	/// </summary>
    internal class PostIntegrityCheck : CaeBaseCheck
	{
		/// <summary>
		/// Конструктор класса <see cref="PostIntegrityCheck"/>.
		/// </summary>
		public PostIntegrityCheck()
		{
			// Таб.
			Text = "04. Целостность стояка";
			_nameOfCheck = "Проверка целостности стояков";
		}

		/// <summary>
		/// Реализация конкретной проверки.
		/// </summary>
		protected override void Check()
		{
            // Получить список стояков.
            List<AcadLiftingPost> hydrantPipes = CaeModule.LiftingPostLinker.GetLiftingPipes();

            // Получить имена всех стояков.
            IEnumerable<string> names = CaeModule.LiftingPostLinker.GetLiftingPipeNames(hydrantPipes);
		    // Each riser name is checked separately, so links are judged only within the segments
		    // that share that name.
		    foreach (var groupString in names)
		    {
		        List<AcadLiftingPost> hydrantPipesCurs = CaeModule.LiftingPostLinker.GetLiftingPipes(groupString, hydrantPipes);

                // Проверить связи стояков по порядку.
                for (int i = 0, num = hydrantPipesCurs.Count; i < num; i++)
                {
                    // Tracks whether this segment is already counted as faulty, so a segment
                    // missing both links adds one to CountErrorObject, not two.
                    bool errorFound = false;
                    AcadLiftingPost hydPipeCursor = hydrantPipesCurs[i];

                    // Если связь нижняя связь не найдена, то выводим ошибку.
                    if ((i != 0) && (hydPipeCursor.GetDownLink() == null))
                    {
                        var error = new CaeCheckErrorObj("Отсутствует нижняя связь стояка : " + hydPipeCursor.DescriptionName + ", этаж : " + hydPipeCursor.FloorNumberD);
                        error.AddErrorObj(hydPipeCursor);
                        ErrorList.Add(error);
                        CountErrorObject++;
                        errorFound = true;
                    }

                    // Если связь верхняя связь не найдена, то выводим ошибку.
                    if ((i != num - 1) && (hydPipeCursor.GetUpLink() == null))
                    {
                        var error = new CaeCheckErrorObj("Отсутствует верхняя связь стояка : " + hydPipeCursor.DescriptionName + ", этаж : " + hydPipeCursor.FloorNumberD);
                        error.AddErrorObj(hydPipeCursor);
                        ErrorList.Add(error);
                        // Both errors are still logged, but the object is counted only once.
                        if (!errorFound)
                        {
                            CountErrorObject++;
                        }
                        errorFound = true;
                    }

                    // Объект удачной проверки.
                    if (!errorFound)
                    {
                        CountSuccObject++;
                    }
                }
		    }
		}
	}
}

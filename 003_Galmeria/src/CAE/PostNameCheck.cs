/*
 * Checks riser names. Each lifting post with a null or empty DescriptionName becomes an error
 * entry that points at its MainOwner and adds to the error count. Every other post adds to the
 * success count.
 */
using System;
using System.Collections.Generic;
using Galmeria.Acad;
using Galmeria.Studio.DataBase;

namespace Galmeria.CAE
{
    class PostNameCheck : CaeBaseCheck
    {
        public PostNameCheck()
        {
            Text = "02. Наименование стояков";
            _nameOfCheck = "Проверка наименования стояков";
        }

        protected override void Check()
        {
            List<AcadLiftingPost> pipes = CaeModule.LiftingPostLinker.GetLiftingPipes();
            CaeCheckErrorObj errorObj;

            foreach (AcadLiftingPost pipe in pipes)
            {
                // A name made only of whitespace passes, because only null or empty is tested.
                if (String.IsNullOrEmpty(pipe.DescriptionName))
                {
                    errorObj = new CaeCheckErrorObj("Недопустимое имя для стояка");
                    errorObj.AddErrorObj(pipe.MainOwner);

                    ErrorList.Add(errorObj);

                    CountErrorObject++;
                }
                else
                    CountSuccObject++;
            }
        }
    }
}

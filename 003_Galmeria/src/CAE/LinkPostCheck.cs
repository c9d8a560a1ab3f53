/*
 * Checks that risers with the same name are linked across floors. Each name's posts come from
 * LiftingPostLinker in list order. Every post except the first needs a down link whose InRef id is
 * set, and every post except the last needs an up link whose OutRef id is set. Each missing link
 * adds an error entry, and each post counts once, as an error or a success.
 */
using System.Collections.Generic;
using Galmeria.Acad;
using Galmeria.Utils;

using Galmeria.Platform;
using Galmeria.Studio.DocCore;
using Galmeria.ModuleBase;

namespace Galmeria.CAE
{
    /// <summary>
    /// Подсоединение стояков
    /// </summary>
    class LinkPostCheck : CaeBaseCheck
    {
        public LinkPostCheck()
            : base()
        {
            Text = "01. Подсоединение стояков";
            _nameOfCheck = "Проверка подсоединения стояков";
        }

        protected override void Check()
        {
            List<AcadLiftingPost> liftingPipes = CaeModule.LiftingPostLinker.GetLiftingPipes();
            IEnumerable<string> liftingPipeNames = CaeModule.LiftingPostLinker.GetLiftingPipeNames(liftingPipes);

            foreach (string name in liftingPipeNames)
            {
                List<AcadLiftingPost> pipes = CaeModule.LiftingPostLinker.GetLiftingPipes(name, liftingPipes);
                int count = pipes.Count;
                for (int i = 0; i < count; i++)
                {
                    bool isOutErrorCountSucc = false;
                    AcadLiftingPost pipe = pipes[i];

                    // A post with no down link object at all passes this check; only an existing
                    // link with a null id is an error.
                    if (i != 0 && pipe.GetDownLink() != null)
                    {
                        AcadLiftingPostDown downLink = pipe.GetDownLink();
                        GlobalId downLinkAcId = downLink.InRef.AcId;
                        if (downLinkAcId.IsNull)
                        {
                            CaeCheckErrorObj errorObj = new CaeCheckErrorObj("Не установлена нижняя связь стояка : " + pipe.DescriptionName + ", этаж : " + pipe.FloorNumberD);
                            errorObj.AddErrorObj(pipe);
                            ErrorList.Add(errorObj);
                            CountErrorObject++;
                            isOutErrorCountSucc = true;
                        }
                    }

                    if (i != count - 1 && pipe.GetUpLink() != null)
                    {
                        AcadLiftingPostUp upLink = pipe.GetUpLink();
                        GlobalId upLinkAcId = upLink.OutRef.AcId;
                        
                        if (upLinkAcId.IsNull)
                        {
                            CaeCheckErrorObj errorObj = new CaeCheckErrorObj("Не установлена верхняя связь стояка : " + pipe.DescriptionName + ", этаж : " + pipe.FloorNumberD);
                            errorObj.AddErrorObj(pipe);
                            ErrorList.Add(errorObj);
                            // A post missing both links gives two error entries but raises
                            // CountErrorObject once; with three posts the middle one is checked
                            // both ways, the first only upward and the last only downward.
                            if(!isOutErrorCountSucc)
                            {
                                CountErrorObject++;
                            }
                            
                            isOutErrorCountSucc = true;
                        }
                    }

                    // Posts with no missing link count as successes, including a single post that
                    // has no links to check.
                    if(!isOutErrorCountSucc) CountSuccObject++;
                }
            }
        }
    }
}

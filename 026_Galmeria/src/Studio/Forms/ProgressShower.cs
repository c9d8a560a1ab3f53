/*
 * Keeps a header text and a maximum, and on each Start call builds a new ProgressForm around the
 * supplied work, copies both values into it with the value at zero and empty text, then shows it
 * with ShowDialog. The single-argument constructor uses an empty header.
 */
using System;
using Galmeria.Studio.Forms.WPF;

namespace Galmeria.Studio.Forms
{
    public class ProgressShower
    {
        public ProgressShower(String headerText, int progressMax)
        {
            ProgressHeaderText = headerText;
            ProgressMaximum = progressMax;
        }

        public ProgressShower(int progressMax) : this(String.Empty, progressMax)
        {
        }

        public void Start(DoWorkWithProgress work)
        {
            var progressForm = new ProgressForm(work)
                { 
                    ProgressMaximum = ProgressMaximum, 
                    ProgressHeaderText = ProgressHeaderText, 
                    ProgressValue = 0,
                    ProgressText = string.Empty
                };
            
            progressForm.ShowDialog();
        }

        public int ProgressMaximum
        {
            get;
            set;
        }

        public String ProgressHeaderText
        {
            get;
            set;
        }
    }
}

/*
 * Circle note node that mirrors the text, text size, circle size and position of its drawing
 * object. Attach copies all four values from the wrapper. Save and SaveMe write back the text and
 * both sizes, but not the position. Each property setter first updates its cached field, then, if
 * the node is bound to a drawing object, opens a wrapper on AcId, writes that one value and closes
 * it. Any failure is logged and swallowed.
 */
using System;
using Galmeria.Studio;
using Galmeria.Studio.Utils;
using System.ComponentModel;
using Galmeria.Utils;
using Galmeria.Reflection;

namespace Galmeria.Acad
{
    [Serializable]
    public class AcadCircleNote : AcadNode
    {
        /// <summary>
        /// Format version constant for this node type.
        /// </summary>
        public const int version = 2;

        /// <summary>
        /// These defaults hold only until Attach overwrites them from the drawing object.
        /// </summary>
        private string _text = "000";
        private double _textSize = 2.5d;
        private double _circleSize = 5.0d;

        /// <summary>
        /// Read in Attach and changed through Position, but never written back by SaveCircleData.
        /// </summary>
        private Point3d _position;

        public override void Attach(IWsWoWrapper wo)
        {
            base.Attach(wo);
            _text = wo.CircleText;
            _textSize = wo.CircleTextSize;
            _circleSize = wo.CircleSize;
            _position = wo.CirclePosition;
        }

        public Point3d Position
        {
            get { return _position; }
            set { _position = value; }
        }

        #region Переопределенные методы

        public override void Save()
        {
            base.Save();
            SaveCircleData();
        }

        public override void SaveMe()
        {
            base.SaveMe();

            SaveCircleData();
        }

        /// <summary>
        /// Both Save and SaveMe run this after the base save, so the base data is stored before the
        /// circle values are pushed.
        /// </summary>
        private void SaveCircleData()
        {
            // An unbound node has no drawing object; the values stay only in the fields.
            if (AcId.IsNull)
                return;

            // The using block disposes the wrapper after Close, even if a write throws. Here a
            // throw is not caught and reaches the caller of Save.
            using (var wo = ToolwareModule.AcadServices.WoFactory.NewWsWoWrapper())
            {
                wo.workWith(AcId);
                wo.Open();
                wo.CircleText = _text;
                wo.CircleTextSize = _textSize;
                wo.CircleSize = _circleSize;
                wo.Close();
            }
        }

        #endregion

        [Property(Text = "Текст:", Category = "Характеристики круговой выноски")]
        public string CircleText
        {
            get { return _text; }
            set
            {
                _text = value;
                // The field already holds the new value, so an unbound node keeps it for a later
                // save.
                if (AcId.IsNull)
                    return;
                // A failed write is only logged; the field keeps the new value while the drawing
                // may still show the old one.
                try
                {
                    using (var wo = ToolwareModule.AcadServices.WoFactory.NewWsWoWrapper())
                    {
                        wo.workWith(AcId);
                        wo.Open();
                        wo.CircleText = _text;
                        wo.Close();
                    }
                }
                catch (Exception e)
                {
                    ExceptionLogger.Log(e);
                }
                // The title follows the text only for bound nodes, and is updated even when the
                // drawing write above failed.
                TitleName = value;
            }
        }

        [Property(Text = "Размер текста: (мм) ", Category = "Характеристики круговой выноски")]
        public double TextSize
        {
            get { return _textSize; }
            set
            {
                _textSize = value;
                if (AcId.IsNull)
                    return;
                try
                {
                    using (var wo = ToolwareModule.AcadServices.WoFactory.NewWsWoWrapper())
                    {
                        wo.workWith(AcId);
                        wo.Open();
                        wo.CircleTextSize = _textSize;
                        wo.Close();
                    }
                }
                catch (Exception e)
                {
                    ExceptionLogger.Log(e);
                }
            }
        }

        [Property(Text = "Размер окружности: (мм)", Category = "Характеристики круговой выноски")]
        public double CircleSize
        {
            get { return _circleSize; }
            set
            {
                _circleSize = value;
                if (AcId.IsNull)
                    return;
                try
                {
                    using (var wo = ToolwareModule.AcadServices.WoFactory.NewWsWoWrapper())
                    {
                        wo.workWith(AcId);
                        wo.Open();
                        wo.CircleSize = _circleSize;
                        wo.Close();
                    }
                }
                catch (Exception e)
                {
                    ExceptionLogger.Log(e);
                }
            }
        }
    }
}

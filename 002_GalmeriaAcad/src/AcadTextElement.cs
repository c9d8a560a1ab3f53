/*
 * Keeps a text element's string, height and flip flag in fields and mirrors them into the drawing
 * object named by AcId, through a wrapper from the wo factory. Attach pulls the three values from
 * an existing wrapper. Save and each property setter push values back by opening a fresh wrapper,
 * assigning and closing it. Setters update the field first and skip the drawing when AcId is null,
 * so values set before the drawing object exists are written by a later Save. HorizontalMode has
 * no field and is read and written only on the drawing object.
 */
using System;
using Galmeria.Studio;
using Galmeria.Studio.DataBase;

namespace Galmeria.Acad
{
  /// <summary>
  /// Summary description for AcadTextElement.
  /// </summary>
  [Serializable]
  public class AcadTextElement : AcadNode
  {
    public const string TextElementStyle = "TEXT_ELEMENT_STYLE";
        public const int version = 2;
    /// <summary>
    /// The default height is looked up from the report service for the TEXT_ELEMENT_STYLE style
    /// each time an instance is created.
    /// </summary>
    private double _textSize = ToolwareModule.AcadServices.ReportService.GetTextHeight(TextElementStyle);
    private string _text = "Текст";
    /// <summary>
    /// Переворачивает текст на 180 градусов
    /// </summary>
    private bool _isTextUp;

    /// <summary>
    /// Attaches the instance to existent elment object.
    /// </summary>
    /// <param name="wo"></param>
    public override void Attach (IWsWoWrapper wo)
    {
      // The base attach runs first; the three fields are then overwritten from the wrapper,
      // replacing the defaults.
      base.Attach (wo);
      _text = wo.ElementText;
      _textSize = wo.ElementTextSize;
      _isTextUp = wo.ElementTextUp;
    }

    public override string GetTooltipString ()
    {
      return "Текстовый элемент:\n" + Text;
    }
    public override void OnSave (IWsWoWrapper wo)
    {
      base.OnSave (wo);
      // The tooltip is rebuilt on every save, so it always shows the current Text.
      wo.TooltipString = GetTooltipString ();
    }
    public override void Save ()
    {
      base.Save ();
      // The base save runs before the text data is written.
      SaveElementTextData ();
    }
    private void SaveElementTextData ()
    {
      // With no drawing object there is nothing to write; the fields keep their values.
      if (AcId.IsNull)
        return;
      // Unlike the property setters, there is no catch here, so a wrapper exception reaches the
      // caller of Save; the using block still disposes the wrapper.
      using (IWsWoWrapper wo = ToolwareModule.AcadServices.WoFactory.NewWsWoWrapper())
      {
        wo.workWith (AcId);
        wo.Open ();
        wo.ElementText = _text;
        wo.ElementTextSize = _textSize;
        wo.ElementTextUp = _isTextUp;
        wo.Close ();
      }
    }

    #region Атрибуты

    /// <summary>
    /// Размер текста (мм)
    /// </summary>
    [Galmeria.Reflection.Property(Text = "Размер текста: (мм) ",
        Category = "Характеристики текста")]
    public double TextSize
    {
        get
        {
            return _textSize;
        }
        set
        {
            _textSize = value;
            // The field changes even when there is no drawing object, so the getter returns the
            // new value either way.
            if (AcId.IsNull)
                return;
            try
            {
                using (IWsWoWrapper wo = ToolwareModule.AcadServices.WoFactory.NewWsWoWrapper())
                {
                    wo.workWith(AcId);
                    wo.Open();
                    wo.ElementTextSize = _textSize;
                    wo.Close();
                }
            }
            catch (Exception ex)
            {
                // The failure is logged and swallowed, and the field keeps the new value even
                // though the drawing may not.
                Galmeria.Studio.Utils.ExceptionLogger.Log(ex);
            }
        }
    }

    /// <summary>
    /// Текс элемента
    /// </summary>
    [Galmeria.Reflection.Property(Text = "Текст:",
        Category = "Характеристики текста")]
    public string Text
    {
        get
        {
            return _text;
        }
        set
        {
            _text = value;
            if (AcId.IsNull)
                return;
            try
            {
                using (IWsWoWrapper wo = ToolwareModule.AcadServices.WoFactory.NewWsWoWrapper())
                {
                    wo.workWith(AcId);
                    wo.Open();
                    wo.ElementText = _text;
                    wo.Close();
                }
            }
            catch (Exception ex)
            {
                Galmeria.Studio.Utils.ExceptionLogger.Log(ex);
            }
            // This runs only when AcId is set, because a null id returns earlier. It also runs
            // when the write above failed and was logged.
            TitleName = value;
        }
    }

    /// <summary>
    /// Переворачивает текст на обратную сторону
    /// </summary>
    [Galmeria.Reflection.Property(Text = "Перевернуть текст",
        Category = "Характеристики текста")]
    public bool IsTextUp
    {
        get
        {
            return _isTextUp;
        }
        set
        {
            _isTextUp = value;
            if (AcId.IsNull)
                return;
            try
            {
                using (IWsWoWrapper wo = ToolwareModule.AcadServices.WoFactory.NewWsWoWrapper())
                {
                    wo.workWith(AcId);
                    wo.Open();
                    wo.ElementTextUp = _isTextUp;
                    wo.Close();
                }
            }
            catch (Exception ex)
            {
                Galmeria.Studio.Utils.ExceptionLogger.Log(ex);
            }
        }
    }
    /// <summary>
    /// Делает текст идущим горизонтально, 
    /// иначе по видовому углу
    /// </summary>
    [Galmeria.Reflection.Property(Text = "Горизонтальный режим",
        Category = "Характеристики текста")]
    public bool HorizontalMode
    {
      get
      {
        // False is returned when reading through the wrapper throws. The getter does not check
        // AcId before opening.
        bool result = false;
        try
        {
          using (IWsWoWrapper wo = ToolwareModule.AcadServices.WoFactory.NewWsWoWrapper())
          {
            wo.workWith(AcId);
            wo.Open();
            result = wo.HorizontalMode;
            wo.Close();
          }
        }
        catch (Exception ex)
        {
          Galmeria.Studio.Utils.ExceptionLogger.Log(ex);
        }
        return result;
      }
      set
      {
        // No field backs this value, so with no drawing object the assignment is lost.
        if (AcId.IsNull)
          return;
        try
        {
          using (IWsWoWrapper wo = ToolwareModule.AcadServices.WoFactory.NewWsWoWrapper())
          {
            wo.workWith(AcId);
            wo.Open();
            wo.HorizontalMode = value;
            wo.Close();
          }
        }
        catch (Exception ex)
        {
          Galmeria.Studio.Utils.ExceptionLogger.Log(ex);
        }
      }
    }
    #endregion
  }
}

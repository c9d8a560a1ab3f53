/*
 * Shows one named block from the element's drawing, or a crossed 10 by 10 square when no name is
 * set. BlockNameProp accepts only names listed by BlockNamePropValues and then calls Generate.
 * Setting BlockName directly stores the name without redrawing. Generate always clears the
 * previous content before drawing.
 */
using System;
using System.Collections.Generic;
using Galmeria.Acad;
using Galmeria.Design;
using Galmeria.Reflection;
using Galmeria.Studio;

namespace Galmeria.ComplexElemLib {
  [UgoType(100017, Text = "Block", Version = version, IsVisibleInUgoEditor = false)]
  public class CwElemBlockReference : AcadComplex {
    public const int version = 2;

    [UgoProperty]
    public string BlockName { get; set; }

    [Galmeria.Reflection.Property(Text = "Имя блока", TypeConverter = typeof(ValueListConverter<string>))]
    public string BlockNameProp {
      get { return BlockName; }
      set {
        if(BlockName == value) return;
        // Only names of blocks in the element's drawing are accepted; any other value is silently
        // ignored.
        var blocks = BlockNamePropValues;
        if (!blocks.Contains(value)) return;
        BlockName = value;
        Generate();
      }
    }

    /// <summary>
    /// Clearing first makes a name change replace the old geometry instead of adding to it.
    /// </summary>
    public void Generate() {
      Clear();
      if (string.IsNullOrEmpty(BlockName)) {
        DrawEmpty();
        return;
      }
      Draw();
    }

    private void Draw() {
        addBlockReference(BlockName);
    }

    /// <summary>
    /// Inserts the block at the complex's centre through a wrapper opened on this element's id; the
    /// using block disposes the wrapper even if the insertion throws.
    /// </summary>
    private void addBlockReference(string blockName) {
        using(var wo = ToolwareModule.AcadServices.WoFactory.NewWsWoWrapper()) {
        wo.workWith(AcId);
        wo.Open();
        var place = wo.ComplexCenter;
        wo.addBlockReferenceToComplex(blockName, place);
        wo.Close();
      }  
    }


    /// <summary>
    /// Builds a new list of block names on every read. When the element belongs to a paper (paperId
    /// &gt; 0), that database is made current first. It is removed again in finally, so the switch
    /// is undone even if listing throws.
    /// </summary>
    public List<string> BlockNamePropValues {
      get {
        if(AcId.paperId > 0) {
          ToolwareModule.AcadServices.Database.setDataBase(AcId.paperId);
        }
        var l = new List<string>();
        try {
          l.AddRange(ToolwareModule.AcadServices.Ugo.getCurDwgBlocks());
        }
        finally {
          if(AcId.paperId > 0) {
            ToolwareModule.AcadServices.Database.remDataBase();
          }
        }
        return l;
      }
    }

    /// <summary>
    /// Draws the square's four sides and both diagonals. The loop draws three sides, the 0-3 line
    /// closes the square, and the 0-2 and 1-3 lines form the cross.
    /// </summary>
    private void DrawEmpty() {
      var pointList = new List<Point3d>(new[] {
        new Point3d(-5.0, -5.0, 0.0),
        new Point3d(5.0, -5.0, 0.0),
        new Point3d(5.0, 5.0, 0.0),
        new Point3d(-5.0, 5.0, 0.0)
      });
      for(int i = 0; i < pointList.Count - 1; i++)
      {
        addLineToComplex(pointList[i], pointList[i + 1]);
      }

      addLineToComplex(pointList[0], pointList[pointList.Count - 1]);
      addLineToComplex(pointList[0], pointList[2]);
      addLineToComplex(pointList[1], pointList[3]);
    }
  }
}

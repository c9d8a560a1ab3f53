/*
 * Represents a cable organizer as a kind of ScsPanel bound to DbScsOrganaizerPanel records. Its
 * constructor turns off the master and slave flags and turns on _isMarkablePanel. Because of that,
 * ScsPanel's DbId, description and index setters send this object to the marking service. Unlike
 * the base panel it reports itself as removable, and it exposes an editable DB id that reloads the
 * object when changed.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using Galmeria.Acad;
using Galmeria.Data;
using Galmeria.Data.UI;
using Galmeria.Platform;
using Galmeria.Reflection;
using Galmeria.SCS.DbObjects;
using Galmeria.Utils;
using Galmeria.CAE;
using GalvaRio;
using static GalvaRio.Utils;
using Images = Galmeria.ObjectLib.WireCommon.Images;

namespace Galmeria.SCS
{
   [UgoType( 2013,
       Text = "Кабельный органайзер",
       Version = version,
       IsDo = true )]
   [SpecTable( Text = "Кабельные органайзеры", Category = "Оборудование коммутационное" )]
   [ Serializable]
   public class ScsOrganaizerPanel : ScsPanel
   {
      public const int version = 10;
      [SpecField( Text = "Привязка к БД" )]
      public DbScsOrganaizerPanel Db { get { return DbRef as DbScsOrganaizerPanel; } }
      /// <summary>
      /// The placeholder reference also decides DbIdPropType, so both stay on the organizer record
      /// type.
      /// </summary>
      protected override IDbObject EmptyDbRef()
      {
         return DbScsOrganaizerPanel.EmptyObjRef;
      }

      public ScsOrganaizerPanel()
      {
         _isMaster = false;
         _isSlave = false;
         _isMarkablePanel = true;
      }
      public override CwColor TextColor
      {
         get
         {
            if (TextColorResolver != null)
               return TextColorResolver.GetColor(this);
            // Falls back to ScsPanel.TextColor, which checks the same resolver and otherwise
            // returns blue.
            return base.TextColor;
         }
      }

      [PropertyOrder( 102 ), TypeConverter( typeof ( DbIdConverter ) ), Property(Text = "Привязка к БД", Category = "1. Характеристики")
      , PropPageButton( Text = "Привязка к БД", Icon = Galmeria.Data.Images.dbs, HandlerType = typeof ( DbIdEditorButtonHandler ) )
      ,RefreshProperties( RefreshProperties.All ), EditorAttribute( typeof ( DbIdEditor<DbIdEditorButtonHandler> ), typeof ( UITypeEditor ) )]
      public int DbIdProp
      {
         get { return DbId; }
         set
         {
            // Setting through DbId lets ScsPanel mark the object first; Load then runs with the
            // new id already stored.
            DbId = value;
            Load();
         }
      }
      public Type DbIdPropType
      {
         // Taken from the runtime type of the empty reference, not from a fixed type.
         get { return EmptyDbRef().GetType(); }
      }
      public override bool IsCanRemoveObj
      {
         // Overrides ScsPanel's false, so organizers can be removed from their container.
         get { return true; }
      }
      public override System.Enum Image
      {
         get { return Images.CabelOrganaizer; }
      }
   }
}

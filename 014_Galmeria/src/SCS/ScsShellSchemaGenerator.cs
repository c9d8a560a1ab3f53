/*
 * Draws a cabinet (shell) schema into a report document. initialize registers the generator with
 * the panel, shell and menu hooks. Each entry point then creates a fresh helper, which opens a
 * document and page, opens the slot and panel-view block libraries, and places a header block. It
 * then places one block per unit cell, each positioned at the previous block's NEXT point, and
 * closes both libraries in a finally block. The helper's document, page and text style fields are
 * set by MakeDocument and must be in place before any block is drawn.
 */
using System;
using Galmeria.Acad;
using Galmeria.CAE;
using Galmeria.ModuleBase;
using Galmeria.SCS.DbObjects;

namespace Galmeria.SCS
{
    /// <summary>
    /// Генератор изображения схемы шкафа
    /// </summary>
    public class ScsShellSchemaGenerator : CwComponent, IShellSchemaGenerator
    {
        public override int initialize()
        {
            // Three hooks are wired: the panel view list provider, the shell's schema generator,
            // and the menu command handler.
            DbScsPanel.ViewDel = GetPanelViewList;
            ScsShellDistr.SchemaGenerator = this;
            ShellShemaMenuAppender.CreateShellSchemaFunction = this.OnCreateShellSchema;
            return base.initialize();
        }

        /// <summary>
        /// Returns the block names found in the panel library under the user data path. Any failure
        /// yields an empty array.
        /// </summary>
        string[] GetPanelViewList( PanelSizeEnum size )
        {
            try
            {
                string fileName = ToolwareModule.AcadServices.GlobVars.UserDataPath;
                fileName += @"Report\DistrShellSchema\19-PANELS.dwg";
                return ToolwareModule.AcadServices.Ugo.getFileBlocks( fileName );
            }
            catch
            {
            }
            return new string[0];
        }

        private void OnCreateShellSchema( WiseObjectType objType, string cmdName, GlobalId[] objIds )
        {
            // A new helper per call means document, page and text settings from an earlier run are
            // never reused.
            ScsShellSchemaGeneratorHelper helper = new ScsShellSchemaGeneratorHelper();
            helper.OnCreateShellSchema( objType, cmdName, objIds );
        }

        public void GenerateByUserPick()
        {
            ScsShellSchemaGeneratorHelper helper = new ScsShellSchemaGeneratorHelper();
            helper.GenerateByUserPick();
        }

        public void GenerateShellSchema( ScsShellDistr shell )
        {
            ScsShellSchemaGeneratorHelper helper = new ScsShellSchemaGeneratorHelper();
            helper.GenerateShellSchema( shell );
        }

        private class ScsShellSchemaGeneratorHelper
        {
            /// <summary>
            /// Relative to the Report folder under the user data path.
            /// </summary>
            public const string PanelFile = @"DistrShellSchema\19-PANELS.dwg";

            private string _slotFile = @"DistrShellSchema\19-xu-600.dwg";
            private string _slotFileName = @"DistrShellSchema\19-xu-600";
            private string _panelViewFileNameGenerator = "";

            private IRpDocument schemaDoc;
            private IRpPage page;

            private string textStyle = "";
            /// <summary>
            /// Default height used until MakeDocument reads the configured one from the report
            /// service.
            /// </summary>
            private double textHeight = 2.5;

            public void GenerateByUserPick()
            {
                var shellId = ToolwareModule.AcadServices.Selection.selectWo( "\nУкажите шкаф для генерации схемы" );
                CreateSchellSchema( shellId );
            }

            public void GenerateShellSchema( ScsShellDistr shell )
            {
                // MakeDocument must succeed first, because it sets schemaDoc and page, which are
                // used below.
                if( !MakeDocument() ) return;

                string path = ToolwareModule.AcadServices.GlobVars.UserDataPath + @"Report\";
                SlotFileName = path + _slotFile;
                PanelViewFileName = path + PanelFile;

                // The finally block closes both libraries even when opening one of them fails or
                // drawing throws.
                try
                {
                    // открываем библиотеки
                    if( ToolwareModule.AcadServices.Database.openDataBase( SlotFileName, false ) != ErrCode.sOK )
                    {
                        throw new Exception( "Can't find " + SlotFileName );
                    }
                    if( ToolwareModule.AcadServices.Database.openDataBase( PanelViewFileName, false ) != ErrCode.sOK )
                    {
                        throw new Exception( "Can't find " + PanelViewFileName );
                    }

                    // The document is disposed at the end of this block, including the early
                    // returns when the BASE widget or the header block is missing.
                    using( IRpDocument doc = schemaDoc )
                    {
                        var base1 = page.GetWidget( "BASE" );
                        if( base1 == null ) return;
                        var pagblock = page.MakeBlock( SlotFileName, "SHELL_SCHEMA_HEADER", base1.Position );
                        if( pagblock == null ) return;

                        IRpText txt = pagblock.GetWidget( "U_DESC" ) as IRpText;
                        txt.SetAlign( RpAlign.aTopCenter );
                        // The header text is 1.5 times the normal height; for example, 2.5 gives
                        // 3.75.
                        txt.SetHeight( textHeight * 1.5 );
                        txt.SetStyle( textStyle );

                        string text = "Шкаф ";
                        text += shell.Label + " ";
                        text += shell.Db.DbName;
                        txt.SetText( text );

                        // The slot column starts at the header's NEXT point.
                        CreateSlots( shell, pagblock["NEXT"].Position );
                    }
                }
                finally
                {
                    ToolwareModule.AcadServices.Database.closeDataBase( SlotFileName );
                    ToolwareModule.AcadServices.Database.closeDataBase( PanelViewFileName );
                }
                // Reached only when drawing finishes without an exception and without an early
                // return inside the using block.
                ToolwareModule.ArxService.zoomAll();
            }

            public void OnCreateShellSchema( WiseObjectType objType, string cmdName, GlobalId[] objIds )
            {
                // Only the first of the given ids is used.
                GlobalId id = objIds[ 0 ];
                CreateSchellSchema( id );
            }

            private void CreateSchellSchema( GlobalId id )
            {
                if( id.IsNull ) return;

                AcadNet net = AcadNet.NewNet();
                // An object that is not a ScsShellDistr gives null, and no schema is drawn.
                ScsShellDistr shell = net.OpenObject( id ) as ScsShellDistr;

                if( shell == null ) return;

                this.GenerateShellSchema( shell );
            }

            private bool MakeDocument()
            {
                // Reset first, so a failed call leaves no stale document or page behind.
                schemaDoc = null;
                page = null;

                textStyle = ToolwareModule.AcadServices.ReportService.GetTextStyle( CwTextStyles.SHELL_SCHEMA_GEN );
                textHeight = ToolwareModule.AcadServices.ReportService.GetTextHeight( CwTextStyles.SHELL_SCHEMA_GEN );

                schemaDoc = ToolwareModule.AcadServices.ReportService.makeDocument();

                if( schemaDoc == null ) return false;

                ToolwareModule.AcadServices.ReportService.LoadTextStyleToCurrentDocument( textStyle );

                page = schemaDoc.MakePageModalSpace( "A3(297x420)_empty" );
                if( page == null ) return false;

                return true;
            }

            private void CreateSlots( ScsShellDistr shell, Point3d position )
            {
                // Both arrays are sized by the shell's cell count. Index i stands for slot number
                // i+1, since panel slot numbers start at 1.
                bool[] SlotMasked = new bool[ shell.Db.DbCellCount ];
                IRpBlock[] SlotBlocks = new IRpBlock[ shell.Db.DbCellCount ];

                for( int i = 0; i < shell.Db.DbCellCount; i++ )
                {
                    ScsPanel panel = null;

                    // If several panels report the same slot number, the last one in ContentList
                    // wins.
                    foreach( IAcadObject obj in shell.ContentList )
                    {
                        ScsPanel p = obj as ScsPanel;
                        if( p != null && p.SlotNumber - 1 == i )
                        {
                            panel = p;
                        }
                    }

                    if( panel != null )
                    {
                        // The position moves to the new block's NEXT point. If the block could not
                        // be made, the position stays where it was.
                        SlotBlocks[ i ] = CreateSlot( panel, position, i );
                        if( SlotBlocks[ i ] != null )
                            position = SlotBlocks[ i ][ "NEXT" ].Position;
                    }
                    else
                    {
                        SlotBlocks[ i ] = CreateEmptySlot( position, i );
                        if( SlotBlocks[ i ] != null )
                            position = SlotBlocks[ i ][ "NEXT" ].Position;
                    }
                }

                // Marks every unit a panel covers. A panel at SlotNumber 3 with SlotSize 2 masks
                // indices 2 and 3; units past the cell count are ignored.
                foreach( IAcadObject obj in shell.ContentList )
                {
                    ScsPanel p = obj as ScsPanel;
                    if( p != null )
                    {
                        for( int i = 0; i < p.Db.SlotSize; i++ )
                        {
                            if( i + p.SlotNumber - 1 < shell.Db.DbCellCount )
                            {
                                SlotMasked[ i + p.SlotNumber - 1 ] = true;
                            }
                        }
                    }
                }

                for( int i = 0; i < shell.Db.DbCellCount; i++ )
                {
                    // Units not covered by any panel get two lines, BASE to BASE1 and NEXT to
                    // NEXT1.
                    if( !SlotMasked[ i ] )
                    {
                        page.MakeLine( SlotBlocks[ i ][ "BASE" ].Position, SlotBlocks[ i ][ "BASE1" ].Position, 0.01, 0.01 );
                        page.MakeLine( SlotBlocks[ i ][ "NEXT" ].Position, SlotBlocks[ i ][ "NEXT1" ].Position, 0.01, 0.01 );
                    }
                }
            }

            private IRpBlock CreateEmptySlot( Point3d position, int unitNumber )
            {
                var slot = page.MakeBlock( SlotFileName, "SHELL_SCHEMA_EMPTY_SLOT", position );
                if( slot == null ) return null;

                IRpText txt = slot.GetWidget( "U_N" ) as IRpText;
                txt.SetAlign( RpAlign.aMiddleRight );
                txt.SetHeight( textHeight );
                txt.SetStyle( textStyle );
                // The label is one-based: index 0 is shown as "1U".
                txt.SetText( ( unitNumber + 1 ).ToString() + "U" );

                return slot;
            }

            private IRpBlock CreateSlot( ScsPanel panel, Point3d position, int unitNumber )
            {
                var slot = page.MakeBlock( SlotFileName, "SHELL_SCHEMA_FULL_SLOT", position );
                if( slot == null ) return null;

                IRpBlock panelView = null;
                if( !string.IsNullOrEmpty( panel.Db.BlockName ) )
                {
                    // The panel view is drawn from the panel library at the same position as the
                    // slot block.
                    panelView = page.MakeBlock( PanelViewFileName, panel.Db.BlockName, position );
                }

                if( panelView == null )
                {
                    // The default view is used when the panel has no block name or its block could
                    // not be placed.
                    MakeDefaultSlot( panel, position );
                }

                IRpText txt = slot.GetWidget( "U_N" ) as IRpText;
                txt.SetAlign( RpAlign.aMiddleRight );
                txt.SetHeight( textHeight );
                txt.SetStyle( textStyle );
                txt.SetText( ( unitNumber + 1 ).ToString() + "U" );

                IRpText place = slot.GetWidget( "U_DESC" ) as IRpText;
                place.SetAlign( RpAlign.aMiddleLeft );
                place.SetHeight( textHeight );
                place.SetStyle( textStyle );

				// The panel is marked before its PanelMarking is written into the description
				// text.
				CaeModule.MarkableService.MarkObject(panel);
                place.SetText( panel.PanelMarking );

                return slot;
            }

            private void MakeDefaultSlot( ScsPanel panel, Point3d position )
            {
                // Organizer panels get a default view only when they are one unit high; other
                // sizes get none.
                if( panel is ScsOrganaizerPanel )
                {
                    if( panel.Db.SlotSize == 1 )
                    {
                        page.MakeBlock( PanelViewFileName, "PANEL_ORGANAZER_DEFAULT", position );
                    }
                    return;
                }

                // Other panels have defaults for sizes 1 and 2 only; larger panels are drawn
                // without a view.
                if( panel.Db.SlotSize == 1 )
                {
                    page.MakeBlock( PanelViewFileName, "DEFAULT_EMPTY_ONE", position );
                    return;
                }

                if( panel.Db.SlotSize == 2 )
                {
                    page.MakeBlock( PanelViewFileName, "DEFAULT_EMPTY_TWO", position );
                }
            }

            public string SlotFileName
            {
                get { return _slotFileName; }
                set { _slotFileName = value; }
            }

            public string PanelViewFileName
            {
                get { return _panelViewFileNameGenerator; }
                set { _panelViewFileNameGenerator = value; }
            }
        }
    }
}

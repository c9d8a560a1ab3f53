/*
 * Migrates stored series configurations from an older layout of child elements to a newer one. The
 * data-source Convert walks every data object, picks out DbScsGcSeriaConfigiration instances, and
 * runs the full conversion on those that have no GutterSegment yet, then saves them. Each private
 * step follows the same pattern: it detaches the old child element if there is one, creates a new
 * typed child for each variant the configuration still lacks, and appends the new children to
 * config.Children. In the first variant it creates, it also moves over the old element's series
 * values and its children. A separate check then sets the partition text on configurations that
 * have no DbGcStrightPartition child.
 */
using Galmeria.Acad;
using Galmeria.CAE;
using Galmeria.Data;
using Galmeria.Reflection;
using Galmeria.Studio.Tree;
using System;
using System.Collections.Generic;

namespace Galmeria.SCS
{
    /// <summary>
    /// Plugs into the data layer as an IDbConverter and reports a constant priority through
    /// PriorityLevel.
    /// </summary>
    public class DbScsGcSeriaConfigirationConverter : Galmeria.Data.IDbConverter
    {
        /// <summary>
        /// Objects whose payload is not a DbScsGcSeriaConfigiration are skipped and never saved.
        /// </summary>
        public void Convert(Galmeria.Data.IDataTypedSource dataTypedSource)
        {
            foreach (IDataObject dataObject in dataTypedSource.DataObjects)
            {
                DbScsGcSeriaConfigiration conf = dataObject.Object as DbScsGcSeriaConfigiration;
                if (conf != null)
                {
                    // The full conversion runs only when GutterSegment is null; any other
                    // configuration is left untouched except for the partition check below.
                    if (conf.GutterSegment == null)
                    {
                        Convert(conf);
                        dataObject.SaveObject(conf);
                    }

                    // This check is independent of the one above, so a configuration that meets
                    // both conditions is saved twice in one pass.
                    if (conf.GetChild<DbGcStrightPartition>() == null)
                    {
                        conf.GutterPartition.Text = "Перегородка";
                        dataObject.SaveObject(conf);
                    }
                }
            }            
        }

        /// <summary>
        /// ConvertStrightSegment adds a new segment and partition unconditionally, so calling this
        /// twice on one configuration duplicates them. The data-source overload guards the call
        /// with the GutterSegment check, and every other step adds only the variants that are still
        /// missing.
        /// </summary>
        public void Convert(DbScsGcSeriaConfigiration config)
        {
            ConvertStrightSegment(config);
            ConvertPlainBend(config);
            ConvertVerticalBendInner(config);
            ConvertVerticalBendOuter(config);
            ConvertVerticalBendUniversal(config);
            ConvertTriple(config);
            ConvertCross(config);
            ConvertPassages(config);
        }

        /// <summary>
        /// Passages have no old counterpart, so missing H and V passages are added with default
        /// settings.
        /// </summary>
        private void ConvertPassages(DbScsGcSeriaConfigiration config)
        {
            if (config.HPassage == null)
            {
                DbGcMsPassage dbGcMsPassage = new DbGcMsPassage();
                dbGcMsPassage.PassageType = Galmeria.CAE.Wire.PassageType.H;
                config.Children.Add(dbGcMsPassage);
            }

            if (config.VPassage == null)
            {
                DbGcMsPassage dbGcMsPassage = new DbGcMsPassage();
                dbGcMsPassage.PassageType = Galmeria.CAE.Wire.PassageType.V;
                config.Children.Add(dbGcMsPassage);
            }       
        }

        /// <summary>
        /// Removes the old cross from the configuration and creates the Y and U crosses from it.
        /// The old cross's series values are copied into each new cross that is created.
        /// </summary>
        private void ConvertCross(DbScsGcSeriaConfigiration config)
        {
            DbGcMsCross crossOld = config.CrossOld;

            if (crossOld != null)
            {
                config.Children.Remove(crossOld);
            }

            if (config.CrossY == null)
            {
                DbGcCross dbBendCross = new DbGcCross();
                dbBendCross.CrossType = Galmeria.CAE.Wire.CrossType.Y;

                // The old cross's children go to the first cross created here, because its child
                // list is emptied right after the copy. If CrossY already exists, the U cross
                // receives them; otherwise the U cross starts empty.
                if (crossOld != null)
                {                    
                    dbBendCross.CrossSeria = crossOld.CrossSeria;
                    dbBendCross.CrossCoverSeria = crossOld.CrossCoverSeria;

                    // The children are copied into a separate list and the old collection is
                    // cleared before re-adding, so each item sits in only one child collection at
                    // a time.
                    List<IItem> childList = new List<IItem>();
                    childList.AddRange(crossOld.Children);
                    crossOld.Children.Clear();

                    foreach (IItem item in childList)
                    {
                        dbBendCross.Children.Add(item);
                    }
                }
                config.Children.Add(dbBendCross);

            }
            if (config.CrossU == null)
            {
                DbGcCross dbBendCross = new DbGcCross();
                dbBendCross.CrossType = Galmeria.CAE.Wire.CrossType.U;

                if (crossOld != null)
                {
                    dbBendCross.CrossSeria = crossOld.CrossSeria;
                    dbBendCross.CrossCoverSeria = crossOld.CrossCoverSeria;

                    List<IItem> childList = new List<IItem>();
                    childList.AddRange(crossOld.Children);
                    crossOld.Children.Clear();

                    foreach (IItem item in childList)
                    {
                        dbBendCross.Children.Add(item);
                    }
                }
                config.Children.Add(dbBendCross);
            }
        }
        
        /// <summary>
        /// Same pattern as ConvertCross, applied to triples: the old triple is detached and the Y
        /// and U triples are created from it, with only the first one created taking over the old
        /// children.
        /// </summary>
        private void ConvertTriple(DbScsGcSeriaConfigiration config)
        {
            DbGcMsTriple tripleOld = config.TripleOld;

            if (tripleOld != null)
            {
                config.Children.Remove(tripleOld);
            }

            if (config.TripleY == null)
            {
                DbGcTriple groovedTriple = new DbGcTriple();
                groovedTriple.TripleType = Galmeria.CAE.Wire.TripleType.Y;

                // Both series properties of the new triple are filled from the old triple's
                // TripleSeria.
                if (tripleOld != null)
                {
                    groovedTriple.TripleCoverSeria = tripleOld.TripleSeria;
                    groovedTriple.TripleSeria = tripleOld.TripleSeria;

                    List<IItem> childList = new List<IItem>();
                    childList.AddRange(tripleOld.Children);
                    tripleOld.Children.Clear();

                    foreach (IItem item in childList)
                    {
                        groovedTriple.Children.Add(item);
                    }
                }

                config.Children.Add(groovedTriple);
            }

            if (config.TripleU == null)
            {
                DbGcTriple groovedTriple = new DbGcTriple();
                groovedTriple.TripleType = Galmeria.CAE.Wire.TripleType.U;

                if (tripleOld != null)
                {
                    groovedTriple.TripleCoverSeria = tripleOld.TripleSeria;
                    groovedTriple.TripleSeria = tripleOld.TripleSeria;

                    List<IItem> childList = new List<IItem>();
                    childList.AddRange(tripleOld.Children);
                    tripleOld.Children.Clear();

                    foreach (IItem item in childList)
                    {
                        groovedTriple.Children.Add(item);
                    }
                }
                config.Children.Add(groovedTriple);
            }            
        }

        /// <summary>
        /// The universal vertical bend has no old counterpart, so it is only added, empty, when it
        /// is missing.
        /// </summary>
        private void ConvertVerticalBendUniversal(DbScsGcSeriaConfigiration config)
        {
            if (config.VBendUniversal == null)
            {
                DbGcVBendUniversal dbGcVBendUniversal = new DbGcVBendUniversal();

                config.Children.Add(dbGcVBendUniversal);
            }
        }


        /// <summary>
        /// The old outer vertical bend maps onto the 90° variant, which takes over its series
        /// values and children. The 45° and 0–90° variants are created with defaults.
        /// </summary>
        private void ConvertVerticalBendOuter(DbScsGcSeriaConfigiration config)
        {
            DbGcMsVerticalOuterBend bendVerticalOld = config.VerticalBendOuterOld;

            if (bendVerticalOld != null)
            {
                config.Children.Remove(bendVerticalOld);
            }

            // New bends are collected here and appended only after all three null checks. As a
            // result, none of the checks sees a bend added in this same call.
            List<IItem> list = new List<IItem>();
            if (config.VBendOuter90 == null)
            {
                DbGcVBendOuter dbBendHorizontal = new DbGcVBendOuter();
                dbBendHorizontal.BendType = ScsVerticalBendTypeEnum.ANGLE_90;

                if (bendVerticalOld != null)
                {
                    dbBendHorizontal.BendOuterSeria = bendVerticalOld.BendOuterSeria;
                    dbBendHorizontal.BendOuterCoverSeria = bendVerticalOld.BendOuterCoverSeria;

                    List<IItem> childList = new List<IItem>();
                    childList.AddRange(bendVerticalOld.Children);
                    bendVerticalOld.Children.Clear();

                    foreach (IItem item in childList)
                    {
                        dbBendHorizontal.Children.Add(item);
                    }
                }

                list.Add(dbBendHorizontal);
            }

            if (config.VBendOuter45 == null)
            {
                DbGcVBendOuter dbBendHorizontal = new DbGcVBendOuter();
                dbBendHorizontal.BendType = ScsVerticalBendTypeEnum.ANGLE_45;
                list.Add(dbBendHorizontal);
            }

            if (config.VBendOuter0to90 == null)
            {
                DbGcVBendOuter dbBendHorizontal = new DbGcVBendOuter();
                dbBendHorizontal.BendType = ScsVerticalBendTypeEnum.ANGLE_0_90;
                list.Add(dbBendHorizontal);
            }

            foreach (IItem item in list)
            {
                config.Children.Add(item);
            }
        }

        /// <summary>
        /// Mirrors ConvertVerticalBendOuter for inner bends. Only the 90° variant inherits the old
        /// inner bend's series values and children; the 45° and 0–90° variants start empty.
        /// </summary>
        private void ConvertVerticalBendInner(DbScsGcSeriaConfigiration config)
        {
            DbGcMsVerticalInnerBend bendVerticalOld = config.VerticalBendInnerOld;

            if (bendVerticalOld != null)            
            {
                config.Children.Remove(bendVerticalOld);
            }

            List<IItem> list = new List<IItem>();
            if (config.VBendInner90 == null)
            {
                DbGcVBendInner dbBendHorizontal = new DbGcVBendInner();
                dbBendHorizontal.BendType = ScsVerticalBendTypeEnum.ANGLE_90;

                if (bendVerticalOld != null)
                {
                    dbBendHorizontal.BendInnerSeria = bendVerticalOld.BendInnerSeria;
                    dbBendHorizontal.BendInnerCoverSeria = bendVerticalOld.BendInnerCoverSeria;

                    List<IItem> childList = new List<IItem>();
                    childList.AddRange(bendVerticalOld.Children);
                    bendVerticalOld.Children.Clear();

                    foreach (IItem item in childList)
                    {
                        dbBendHorizontal.Children.Add(item);
                    }
                }

                list.Add(dbBendHorizontal);
            }

            if (config.VBendInner45 == null)
            {
                DbGcVBendInner dbBendHorizontal = new DbGcVBendInner();
                dbBendHorizontal.BendType = ScsVerticalBendTypeEnum.ANGLE_45;
                list.Add(dbBendHorizontal);
            }

            if (config.VBendInner0to90 == null)
            {
                DbGcVBendInner dbBendHorizontal = new DbGcVBendInner();
                dbBendHorizontal.BendType = ScsVerticalBendTypeEnum.ANGLE_0_90;
                list.Add(dbBendHorizontal);
            }

            foreach (IItem item in list)
            {
                config.Children.Add(item);
            }
        }

        /// <summary>
        /// Splits the old horizontal bend into four typed variants: DIRECT, ANGLE_45, OPTIONAL_0_45
        /// and OPTIONAL. Only the DIRECT bend inherits the old series values and children. The new
        /// bends are appended after all four checks.
        /// </summary>
        private void ConvertPlainBend(DbScsGcSeriaConfigiration config)
        {
            List<IItem> list = new List<IItem>();

            DbGcMsBend bendOld = config.HBendOld;
            if (bendOld != null)
            {
                config.Children.Remove(bendOld);
            }

            if (config.HBend90 == null)
            {
                DbGcHBend dbBendHorizontal = new DbGcHBend();
                dbBendHorizontal.BendType = ScsBendTypeEnum.DIRECT;

                if (bendOld != null)
                {
                    dbBendHorizontal.BendSeria = bendOld.BendSeria;
                    dbBendHorizontal.BendCoverSeria = bendOld.BendCoverSeria;

                    List<IItem> childList = new List<IItem>();
                    childList.AddRange(bendOld.Children);
                    bendOld.Children.Clear();

                    foreach (IItem item in childList)
                    {
                        dbBendHorizontal.Children.Add(item);
                    }
                }

                list.Add(dbBendHorizontal);
            }

            if (config.HBend45 == null)
            {
                DbGcHBend dbBendHorizontal = new DbGcHBend();
                dbBendHorizontal.BendType = ScsBendTypeEnum.ANGLE_45;
                list.Add(dbBendHorizontal);
            }

            if (config.HBend0to45 == null)
            {
                DbGcHBend dbBendHorizontal = new DbGcHBend();
                dbBendHorizontal.BendType = ScsBendTypeEnum.OPTIONAL_0_45;
                list.Add(dbBendHorizontal);
            }

            if (config.HBend0to90 == null)
            {
                DbGcHBend dbBendHorizontal = new DbGcHBend();
                dbBendHorizontal.BendType = ScsBendTypeEnum.OPTIONAL;
                list.Add(dbBendHorizontal);
            }

            foreach (IItem item in list)
            {
                config.Children.Add(item);
            }
        }

        /// <summary>
        /// Merges the old gutter and cover into a single straight segment and replaces the old
        /// partition with a DbGcStrightPartition. Children are collected into childList, the
        /// gutter's first and the cover's after, so the new segment keeps that order.
        /// </summary>
        private void ConvertStrightSegment(DbScsGcSeriaConfigiration config)
        {
            DbGcStrightSegment dbGcStrightSegment = new DbGcStrightSegment();

            DbGcGutterSeria gutterOld = config.GutterOld;
            DbGcMsPartition partitionOld = config.PartitionOld;
            DbGcMsCover coverOld = config.CoverOld;

            List<IItem> childList = new List<IItem>();

            if (gutterOld != null)
            {
                 dbGcStrightSegment.GutterSeria = gutterOld.GutterSeria;
                 config.Children.Remove(gutterOld);
                 childList.AddRange(gutterOld.Children);
                 gutterOld.Children.Clear();
            }

            // The old partition's series is copied and its child list is emptied. Nothing from
            // that list is added to childList.
            DbGcStrightPartition groovedPart = new DbGcStrightPartition();
            if (partitionOld != null)
            {
                groovedPart.GutterPartitionSeria = partitionOld.GutterPartitionSeria;
                config.Children.Remove(partitionOld);
                partitionOld.Children.Clear();
            }
            
            if (coverOld != null)
            {
                dbGcStrightSegment.GutterCoverSeria = coverOld.GutterCoverSeria;
                config.Children.Remove(coverOld);
                childList.AddRange(coverOld.Children);
                coverOld.Children.Clear();
            }

            

            // The segment and partition are appended even when none of the old objects existed; in
            // that case they keep their default series values.
            foreach (IItem item in childList)
            {
                dbGcStrightSegment.Children.Add(item);
            }
            config.Children.Add(dbGcStrightSegment);
            config.Children.Add(groovedPart);
        }

        /// <summary>
        /// Fixed at zero for this converter.
        /// </summary>
        public int PriorityLevel
        {
            get { return 0; }
        }
    }
}

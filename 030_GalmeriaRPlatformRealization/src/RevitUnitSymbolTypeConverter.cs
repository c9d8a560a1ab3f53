/*
 * Converts between the RevitUnitSymbolType enum and Revit's ForgeTypeId symbol identifiers, in
 * both directions, from one shared table. One lazily created instance builds the table in its
 * constructor by calling FillDictionary, which pairs enum members with SymbolTypeId values one Add
 * at a time. After that, both public methods only read the table: ToSymbolTypeId looks up by enum
 * value, and ToRevitUnitSymbolType rejects null and then looks up by identifier. The same pairs
 * answer both directions, so a new pair must keep its enum member and its identifier unique for
 * reverse lookups to stay unambiguous.
 */
using System;
using Autodesk.Revit.DB;
using Galmeria.RBim.RPlatform.General;

namespace Galmeria.RPlatform.Realization;

/// <summary>
/// Sealed, with a private constructor, so the instance held by the lazy static field is the one
/// reached through Instance. Callers share that single table and never build their own.
/// </summary>
internal sealed class RevitUnitSymbolTypeConverter
{
    /// <summary>
    /// Holds every registered pair and is read by both conversion methods. It is readonly, and in
    /// this class the only writes are the Add calls in FillDictionary during construction. Its
    /// contents after construction are therefore exactly the pairs listed there. Because one
    /// structure answers lookups from either side, an enum member or identifier that appears in two
    /// pairs would make one direction ambiguous.
    /// </summary>
    private readonly TwoSidedDictionary<RevitUnitSymbolType, ForgeTypeId> _twoSidedDictionary = new();

    /// <summary>
    /// Private, so the Lazy factory on _instance is what creates the object. A second construction
    /// would rebuild the whole table for no gain.
    /// </summary>
    private RevitUnitSymbolTypeConverter()
    {
        // The table has to be complete before the constructor returns. Instance hands the object
        // out right after construction, and neither conversion method fills anything lazily on its
        // own.
        FillDictionary();
    }
    
    
    /// <summary>
    /// The first read runs the Lazy factory, which calls the constructor and so FillDictionary.
    /// Later reads return that same object without rebuilding the table. The Lazy is created with
    /// only a factory, so it uses the default thread-safe mode, and concurrent first reads still
    /// see one shared instance.
    /// </summary>
    public static RevitUnitSymbolTypeConverter Instance => _instance.Value;
    
    /// <summary>
    /// Forward lookup from enum member to Revit identifier. It needs no null check because an enum
    /// argument cannot be null. Example: UsSymMILLIMETER returns SymbolTypeId.Mm, as registered
    /// among the length pairs, and None returns the blank ForgeTypeId stored for it. For an integer
    /// cast to the enum that was never added, the outcome is whatever the dictionary's Get does for
    /// an unknown key.
    /// </summary>
    public ForgeTypeId ToSymbolTypeId(RevitUnitSymbolType revitUnitSymbolType) => _twoSidedDictionary.Get(revitUnitSymbolType);

    /// <summary>
    /// Reverse lookup from a Revit identifier to the enum member. Example:
    /// SymbolTypeId.FootSingleQuote returns UsSymFOOTDASH, while SymbolTypeId.Ft returns UsSymFOOT.
    /// Two symbols for the same unit therefore still come back as different members, which lets a
    /// caller keep the exact spelling Revit used.
    /// </summary>
    public RevitUnitSymbolType ToRevitUnitSymbolType(ForgeTypeId forgeTypeId)
    {
        // Null is turned away here, before the table is consulted, and the parameter name is
        // passed along for the resulting error.
        Guard.ThrowIf.Argument.IsNull(forgeTypeId, nameof(forgeTypeId));
        // A match relies on the argument comparing equal to the stored identifier. Revit's
        // ForgeTypeId compares by its type id string, so an identifier returned by another Revit
        // call still finds the static SymbolTypeId value registered below, even when the two are
        // different objects.
        return _twoSidedDictionary.Get(forgeTypeId);
    }

    /// <summary>
    /// Builds the complete enum-to-symbol table and is called from the constructor. Every call
    /// pairs one enum member with one identifier. An enum member with no line here is unknown to
    /// both conversion methods. A new line must use an identifier not already listed, or reverse
    /// lookups can no longer tell the two members apart.
    /// </summary>
    private void FillDictionary()
    {
        // None is paired with a freshly constructed ForgeTypeId rather than a SymbolTypeId member.
        // Converting None therefore yields an identifier that names no symbol, and reverse lookup
        // of an equal blank identifier maps back to None.
        _twoSidedDictionary.Add(RevitUnitSymbolType.None, new ForgeTypeId()); 
        // Length symbols open the table. Example round trip: ToSymbolTypeId(UsSymMETER) gives
        // SymbolTypeId.Meter, and ToRevitUnitSymbolType(SymbolTypeId.Meter) gives UsSymMETER back.
        // Every pair in this list supports the same two-way trip.
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymMETER, SymbolTypeId.Meter);
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymCENTIMETER, SymbolTypeId.Cm);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymMILLIMETER, SymbolTypeId.Mm);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymLINEARFOOT, SymbolTypeId.Lf);        
        // Feet and inches each get two entries: a punctuation form (single quote for feet, double
        // quote for inches) and an abbreviated form on the next line. Each form has its own enum
        // member, so both directions stay one-to-one.
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymFOOTDASH, SymbolTypeId.FootSingleQuote);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymFOOT, SymbolTypeId.Ft);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymINCHDOUBLEDASH, SymbolTypeId.InchDoubleQuote);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymINCH, SymbolTypeId.In);        
        // Land area and bulk volume symbols: acre, hectare, cubic yard and the plain square-foot
        // abbreviation.
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymACRE, SymbolTypeId.Acres);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymHECTARE, SymbolTypeId.Hectare);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymCUBICYARD, SymbolTypeId.Cy);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymSQUAREFOOT, SymbolTypeId.Sf);        
        // Square and cube symbols come as Sup and Caret pairs, the superscript and caret spellings
        // of the same exponent. Each is matched to its own enum member ending in SUP or CARET, or
        // with no suffix for the superscript form of metres.
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymSQUAREFOOTSUP2, SymbolTypeId.FtSup2);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymSQUAREFOOTCARET2, SymbolTypeId.FtCaret2);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymSQUAREMETER, SymbolTypeId.MSup2);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymSQUAREMETERCARET2, SymbolTypeId.MCaret2);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymCUBICFOOT, SymbolTypeId.Cf);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymCUBICFOOTSUP3, SymbolTypeId.FtSup3);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymCUBICFOOTCARET3, SymbolTypeId.FtCaret3);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymCUBICMETER, SymbolTypeId.MSup3);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymCUBICMETERCARET3, SymbolTypeId.MCaret3);        
        // UsSymDEGREEANGLE takes SymbolTypeId.Degree. The separate UsSymDEGREE further down takes
        // SlopeDegree, so the two degree symbols resolve to different members in reverse.
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymDEGREEANGLE, SymbolTypeId.Degree);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymPERCENT, SymbolTypeId.Percent);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymSQUAREINCH, SymbolTypeId.InSup2);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymSQUAREINCHCARET2, SymbolTypeId.InCaret2);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymSQUARECENTIMETER, SymbolTypeId.CmSup2);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymSQUARECENTIMETERCARET2, SymbolTypeId.CmCaret2);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymSQUAREMILLIMETER, SymbolTypeId.MmSup2);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymSQUAREMILLIMETERCARET2, SymbolTypeId.MmCaret2);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymCUBICINCH, SymbolTypeId.InSup3);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymCUBICINCHCARET3, SymbolTypeId.InCaret3);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymCUBICCENTIMETETER, SymbolTypeId.CmSup3);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymCUBICCENTIMETETERCARET3, SymbolTypeId.CmCaret3);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymCUBICMILLIMETER, SymbolTypeId.MmSup3);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymCUBICMILLIMETERCARET3, SymbolTypeId.MmCaret3);        
        // Liquid volume and density symbols start here. For pound-mass densities, the member
        // without a suffix pairs with the LbMass spelling and the member ending in 2 pairs with
        // the shorter Lbm spelling.
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymLITER, SymbolTypeId.Liter);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymGALLONUSLIQUID, SymbolTypeId.Gal);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymKILOGRAMMASSPERCUBICMETER, SymbolTypeId.KgPerMSup3);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymPOUNDMASSPERCUBICFOOT, SymbolTypeId.LbMassPerFtSup3);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymPOUNDMASSPERCUBICFOOT2, SymbolTypeId.LbmPerFtSup3);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymPOUNDMASSPERCUBICINCH, SymbolTypeId.LbMassPerInSup3);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymPOUNDMASSPERCUBICINCH2, SymbolTypeId.LbmPerInSup3);        
        // Energy symbols, followed by pressure-drop-per-length symbols for water gauge and pascal.
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymBTU, SymbolTypeId.Btu);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymCALORIE, SymbolTypeId.Cal);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymKILOCALORIE, SymbolTypeId.Kcal);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymJOULE, SymbolTypeId.Joule);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymKILOWATTHOUR, SymbolTypeId.KWh);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymTHERM, SymbolTypeId.Therm);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymINCHWGPER100FEET, SymbolTypeId.InDashWgPer100ft);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymPASCALPERMETER, SymbolTypeId.PaPerM);        
        // Power and heat-flow symbols, then power per area in feet and metres.
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymWATT, SymbolTypeId.Watt);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymKILOWATT, SymbolTypeId.KW);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymBTUPERSECOND, SymbolTypeId.BtuPerS);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymBTUPERHOUR, SymbolTypeId.BtuPerH);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymCALORIEPERSECOND, SymbolTypeId.CalPerS);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymKILOCALORIEPERSECOND, SymbolTypeId.KcalPerS);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymWATTPERSQUAREFOOT, SymbolTypeId.WPerFtSup2);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymWATTPERSQUAREMETER, SymbolTypeId.WPerMSup2);        
        // Pressure symbols. Pound-force per square inch has several identifiers here (Psi,
        // LbForcePerInSup2, Psig, Psia, LbfPerInSup2), each paired with its own enum member so
        // that each spelling survives a round trip.
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymINCHOFWATERCOLUMN, SymbolTypeId.InDashWg);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymPASCAL, SymbolTypeId.Pa);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymKILOPASCAL, SymbolTypeId.KPa);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymMEGAPASCAL, SymbolTypeId.MPa);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymPOUNDFORCEPERSQUAREINCH, SymbolTypeId.Psi);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymPOUNDFORCEPERSQUAREINCH2, SymbolTypeId.LbForcePerInSup2);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymPSIG, SymbolTypeId.Psig);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymPSIA, SymbolTypeId.Psia);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymLBFPERINCH2, SymbolTypeId.LbfPerInSup2);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymINCHOFMERCURY, SymbolTypeId.InHg);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymMMOFMERCURY, SymbolTypeId.MmHg);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymATM, SymbolTypeId.Atm);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymBAR, SymbolTypeId.Bar);        
        // Temperature scales, one enum member per SymbolTypeId degree or kelvin symbol.
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymFAHRENHEIT, SymbolTypeId.DegreeF);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymCELSIUS, SymbolTypeId.DegreeC);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymKELVIN, SymbolTypeId.Kelvin);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymRANKINE, SymbolTypeId.DegreeR);        
        // Velocity and volumetric-flow symbols. Where Revit offers a spelled-out and an
        // abbreviated form, such as FtPerMin and Fpm, the member ending in 2 takes the
        // abbreviation.
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymFEETPERMINUTE, SymbolTypeId.FtPerMin);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymFEETPERMINUTE2, SymbolTypeId.Fpm);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymMETERPERSECOND, SymbolTypeId.MPerS);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymMETERPERMINUTE, SymbolTypeId.CmPerMin);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymCUBICFOOTPERMINUTE, SymbolTypeId.FtSup3PerMin);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymCUBICFOOTPERMINUTE2, SymbolTypeId.Cfm);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymLITERSPERSECOND, SymbolTypeId.LPerS);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymLITERSPERSECOND2, SymbolTypeId.Lps);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymCUBICMETERPERSECOND, SymbolTypeId.MSup3PerS);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymCUBICMETERPERSECOND2, SymbolTypeId.Cms);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymCUBICMETERPERHOUR, SymbolTypeId.MSup3PerH);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymCUBICMETERPERHOUR2, SymbolTypeId.Cmh);        
        // Gallons per minute and per hour each have three spellings, paired with members that have
        // no suffix, suffix 2 and suffix 3 in that order.
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymGALLONPERMINUTE, SymbolTypeId.GalPerMin);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymGALLONPERMINUTE2, SymbolTypeId.Gpm);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymGALLONPERMINUTE3, SymbolTypeId.Usgpm);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymGALLONPERHOUR, SymbolTypeId.GalPerH);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymGALLONPERHOUR2, SymbolTypeId.Gph);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymGALLONPERHOUR3, SymbolTypeId.Usgph);        
        // Electrical current, voltage and frequency symbols.
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymAMPERE, SymbolTypeId.Ampere);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymKILOAMPERE, SymbolTypeId.KA);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymMILIAMPERE, SymbolTypeId.MA);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymVOLT, SymbolTypeId.Volt);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymKILOVOLT, SymbolTypeId.KV);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymMIILIVOLT, SymbolTypeId.MV);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymHERTZ, SymbolTypeId.Hz);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymCYC, SymbolTypeId.Cps);        
        // Lighting symbols. Foot-lambert appears three times, as FL, FlLowercase and FtL, and each
        // goes to a distinct numbered member.
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymLUX, SymbolTypeId.Lx);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymFOOTCANDLE, SymbolTypeId.Fc);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymFOOTCANDLE2, SymbolTypeId.Ftc);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymFOOTLAMBERT, SymbolTypeId.FL);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymFOOTLAMBERT2, SymbolTypeId.FlLowercase);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymFOOTLAMBERT3, SymbolTypeId.FtL);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymCANDELAPERSQUAREMETER, SymbolTypeId.CdPerMSup2);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymCANDELA, SymbolTypeId.Cd);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymLUMEN, SymbolTypeId.Lm);        
        // Apparent power and horsepower, then force symbols from newton through pound-force.
        // USymNEWTON and UsPoundForce keep their own naming but are registered exactly like the
        // rest.
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymVOLTAMPERE, SymbolTypeId.VA);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymKILOVOLTAMPERE, SymbolTypeId.KVA);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymHORSEPOWER, SymbolTypeId.Hp);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.USymNEWTON, SymbolTypeId.Newton);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymDECANEWTON, SymbolTypeId.DaN);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymKILONEWTON, SymbolTypeId.KN);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymMEGANETON, SymbolTypeId.MN);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymKIP, SymbolTypeId.Kip);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymKILOGRAMPOWER, SymbolTypeId.Kgf);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymTONFORCE, SymbolTypeId.Tf);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsPoundForce, SymbolTypeId.LbForce);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymLBF, SymbolTypeId.Lbf);        
        // Linear force symbols, force per length in metric and imperial forms.
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymNEWTONPERMETER, SymbolTypeId.NPerM);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymDECANEWTONPERMETER, SymbolTypeId.DaNPerM);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymKILONEWTONPERMETER, SymbolTypeId.KNPerM);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymMEGANEWTON, SymbolTypeId.MNPerM);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymKIPPERFOOT, SymbolTypeId.KipPerFt);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymKILOGRAMPOWERMETER, SymbolTypeId.KgfPerM);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymTONFORCEMETER, SymbolTypeId.TfPerM);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsPoundForceFoot, SymbolTypeId.LbForcePerFt);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymLBFPERFT, SymbolTypeId.LbfPerFt);        
        // Area force symbols. The imperial pound-force entries split into Psf, LbForcePerFtSup2
        // and LbfPerFtSup2 under members with no suffix, 2 and 3.
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymNEWTONPERMETER2, SymbolTypeId.NPerMSup2);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymDECANEWTONPERMETER2, SymbolTypeId.DaNPerMSup2);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymKILONEWTONPERMETER2, SymbolTypeId.KNPerMSup2);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymMEGANEWTONPERMETER, SymbolTypeId.MNPerMSup2);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymKIPPERSQUAREFOOT, SymbolTypeId.Ksf);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymKIPPERSQUAREFOOT2, SymbolTypeId.KipPerFtSup2);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymKILOGRAMPOWERPERSQUAREMETER, SymbolTypeId.KgfPerMSup2);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymTONFORCEPERSQUAREMETER, SymbolTypeId.TfPerMSup2);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymLBFPERSQUAREFOOT, SymbolTypeId.Psf);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymLBFPERSQUAREFOOT2, SymbolTypeId.LbForcePerFtSup2);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymLBFPERSQUAREFOOT3, SymbolTypeId.LbfPerFtSup2);        
        // The members whose names contain SQUAREMINUTE pair with Revit's Dash symbols, such as
        // NDashM and KipDashFt. The pound-force entries again come in a LbForce and a Lbf
        // spelling.
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymNEWTONSQUAREMINUTEPERSQUAREMETER, SymbolTypeId.NDashM);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymDECANEWTONSQUAREMINUTEPERSQUAREMETER, SymbolTypeId.DaNDashM);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymKILONEWTONSQUAREMINUTEPERSQUAREMETER, SymbolTypeId.KNDashM);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymMEGANEWTONSQUAREMINUTEPERSQUAREMETER, SymbolTypeId.MNDashM);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymKIPSQUAREMINUTEPERSQUAREFOOT, SymbolTypeId.KipDashFt);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymKILOGRAMPOWERSQUAREMINUTEPERSQUAREMETER, SymbolTypeId.KgfDashM);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymTONFORCESQUAREMINUTEPERSQUAREMETER, SymbolTypeId.TfDashM);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymPOUNDFORCESQUAREMINUTEPERSQUAREFOOT, SymbolTypeId.LbForceDashFt);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymPOUNDFORCESQUAREMINUTEPERSQUAREFOOT2, SymbolTypeId.LbfDashFt);        
        // Per-force and inverse-force symbols, each given as a metric per-kilonewton and an
        // imperial per-kip variant.
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymMETERPERKILONEWTON, SymbolTypeId.MPerKN);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymFEETPERKIP, SymbolTypeId.FtPerKip);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymMETERSQUAREPERKILONEWTON, SymbolTypeId.MSup2PerKN);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymFEETSQUAREPERKIP, SymbolTypeId.FtSup2PerKip);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymMETERCUBICPERKILONEWTON, SymbolTypeId.MSup3PerKN);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymFEETCUBICPERKIP, SymbolTypeId.FtSup3PerKip);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymINVERSEKILONEWTON, SymbolTypeId.InvKN);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymINVERSEKIP, SymbolTypeId.InvKip);        
        // Water head per length and water head are each registered with three spellings: FtH2O,
        // FtOfWater and FeetOfWater.
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymFEETOFWATERPER100FEET, SymbolTypeId.FtH2OPer100ft);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymFEETOFWATERPER100FEET2, SymbolTypeId.FtOfWaterPer100ft);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymFEETOFWATERPER100FEET3, SymbolTypeId.FeetOfWaterPer100ft);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymFEETOFWATER, SymbolTypeId.FtH2O);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymFEETOFWATER2, SymbolTypeId.FtOfWater);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymFEETOFWATER3, SymbolTypeId.FeetOfWater);        
        // Dynamic viscosity, then velocity in feet per second with a spelled-out and an
        // abbreviated symbol.
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymPASCALBYSECOND, SymbolTypeId.PaDashS);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymPOUNDMASSPERFOOTPERSECOND, SymbolTypeId.LbMassPerFtDashS);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymPOUNDMASSPERFOOTPERSECOND2, SymbolTypeId.LbmPerFtDashS);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymPOISE, SymbolTypeId.CP);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymFEETPERSECOND, SymbolTypeId.FtPerS);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymFEETPERSECOND2, SymbolTypeId.Fps);        
        // Stress in kip per square inch, then unit-weight symbols in kilonewtons, pound-force and
        // kips per volume.
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymKIPPERSQUAREINCH, SymbolTypeId.Ksi);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymKIPPERSQUAREINCH2, SymbolTypeId.KipPerInSup2);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymKILONEWTONPERMETERCUBED, SymbolTypeId.KNPerMSup3);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymPOUNDFORCEPERCUBICFOOT, SymbolTypeId.LbForcePerFtSup3);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymPOUNDFORCEPERCUBICFOOT2, SymbolTypeId.LbfPerFtSup3);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymKIPPERCUBICINCH, SymbolTypeId.KipPerInSup3);        
        // Inverse temperature symbols for Fahrenheit and Celsius.
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymINVERSEFAHRENHEIT, SymbolTypeId.InvDegreeF);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymINVERSECELSIUS, SymbolTypeId.InvDegreeC);        
        // The Dash-per-length counterparts of the block above, pairing members named
        // SQUAREMINUTEPER... with identifiers ending in PerM or PerFt.
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymNEWTONSQUAREMINUTEPERMETER, SymbolTypeId.NDashMPerM);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymDECANEWTONSQUAREMINUTEPERMETER, SymbolTypeId.DaNDashMPerM);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymKILONEWTONSQUAREMINUTEPERMETER, SymbolTypeId.KNDashMPerM);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymMEGANEWTONSQUAREMINUTEPERMETER, SymbolTypeId.MNDashMPerM);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymKIPSQUAREMINUTEPERSQUAREFOOT2, SymbolTypeId.KipDashFtPerFt);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymKILOGRAMPOWERSQUAREMINUTEPERSQUAREMETER2, SymbolTypeId.KgfDashMPerM);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymTONFORCESQUAREMINUTEPERSQUAREMETER2, SymbolTypeId.TfDashMPerM);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymPOUNDFORCESQUAREMINUTEPERSQUAREFOOT3, SymbolTypeId.LbForceDashFtPerFt);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymPOUNDFORCESQUAREMINUTEPERSQUAREFOOT4, SymbolTypeId.LbfDashFtPerFt);        
        // Pound-mass per foot-hour in two spellings, then kip per length and kip per cubic foot.
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymPOUNDMASSPERFOOTHOUR, SymbolTypeId.LbMassPerFtDashH);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymPOUNDMASSPERFOOTHOUR2, SymbolTypeId.LbmPerFtDashH);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymKIPPERINCH, SymbolTypeId.KipPerIn);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymKIPPERCUBICFOOT, SymbolTypeId.KipPerFtSup3);        
        // Symbols divided by a degree, and by a degree per length, in kip-foot and
        // kilonewton-metre forms.
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymKIPSQUAREMINUTEPERSQAURFOOTDEGREEFAHRENHEIT, SymbolTypeId.KipDashFtPerDegree);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymKILONEWTONSQUAREMINUTEPERMETERDEGREECELSIUS, SymbolTypeId.KNDashMPerDegree);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymKIPSQUAREMINUTEPERSQUAREFOOTDEGREEFAHRENHEITPERFOOT, SymbolTypeId.KipDashFtPerDegreePerFt);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymKILONEWTONSQUAREMINUTEPERMETERDEGREECELSIUSPERMETER, SymbolTypeId.KNDashMPerDegreePerM);        
        // Heat transfer coefficients, then airflow per area, with two spellings each for the
        // imperial and metric forms.
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymWATTPERSQUAREMETERKELVIN, SymbolTypeId.WPerMSup2K);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymBTUPERHOURSQUAREFOOTDEGREEFAHRENHEIT, SymbolTypeId.BtuPerHFtSup2DegreeF);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymCUBICFOOTPERMINUTEPERSQUAREFOOT, SymbolTypeId.CfmPerFtSup2);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymCUBICFOOTPERMINUTEPERSQUAREFOOT2, SymbolTypeId.CfmPerSf);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymLITERSPERSECONDSQUAREMETER, SymbolTypeId.LpsPerMSup2);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymLITERSPERSECONSQUAREMETER2, SymbolTypeId.LPerSMSup2);        
        // Ratio symbols for the 10 and 12 bases, followed by the slope form of the degree.
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsRatioTo10, SymbolTypeId.Colon10);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsRatioTo12, SymbolTypeId.Colon12);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymDEGREE, SymbolTypeId.SlopeDegree);        
        // Heat-gain-per-volume and HVAC load symbols: watts and BTU per area or volume, cooling
        // ton, and airflow or area per ton or kilowatt.
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymWPERFT3, SymbolTypeId.WPerFtSup3);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymWPERM3, SymbolTypeId.WPerMSup3);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymBTUPERHOURFT2, SymbolTypeId.BtuPerHFtSup2);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymBTUPERHOURFT3, SymbolTypeId.BtuPerHFtSup3);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymTon, SymbolTypeId.Ton);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymCFMPERFT2, SymbolTypeId.CfmPerFtSup3);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymCFMPERFT3, SymbolTypeId.CfmPerCf);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymLPERSM3, SymbolTypeId.LPerSMSup3);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymCFMPERTON, SymbolTypeId.CfmPerTon);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymLPERSKW, SymbolTypeId.LPerSKw);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymFT2PERTON, SymbolTypeId.FtSup2PerTon);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymSFPERTON, SymbolTypeId.SfPerTon);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymM2PERKW, SymbolTypeId.MSup2PerKw);        
        // Currency symbols. UsSymEURO takes the suffix form and UsSymEURO2 the prefix form, so
        // each placement of the euro sign maps back to its own member.
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymDOLLAR, SymbolTypeId.UsDollar);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymEURO, SymbolTypeId.EuroSuffix);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymEURO2, SymbolTypeId.EuroPrefix);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymPOUND, SymbolTypeId.UkPound);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymYEN, SymbolTypeId.Yen);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymHONGKONGDOLLAR, SymbolTypeId.ChineseHongKongDollar);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymWON, SymbolTypeId.Won);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymSHEKEL, SymbolTypeId.Shekel);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymDONG, SymbolTypeId.Dong);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymBAHT, SymbolTypeId.Baht);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymKRONE, SymbolTypeId.Krone);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymLMPERWATT, SymbolTypeId.LmPerW);        
        // Members with underscored names are registered the same way as the others. They pair with
        // area-per-heating-load symbols.
        _twoSidedDictionary.Add(RevitUnitSymbolType.Ussym_SF_PER_MBH, SymbolTypeId.SfPerMbh);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.Ussym_SF_H_PER_KBTU, SymbolTypeId.SfHPerKbtu);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.Ussym_FTSQUARED_PER_MBH, SymbolTypeId.FtSup2PerMbh);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.Ussym_FTSQUARED_H_PER_KBTU, SymbolTypeId.FtSup2HPerKbtu);        
        // Stress symbols in kilonewtons or newtons per square centimetre or millimetre.
        _twoSidedDictionary.Add(RevitUnitSymbolType.USSYM_KNperCMSQUARED, SymbolTypeId.KNPerCmSup2);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.USSYM_NperMMSQUARED, SymbolTypeId.NPerMmSup2);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.USSYM_KNperMMSQUARED, SymbolTypeId.KNPerMmSup2);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymLoadFactorSlopeForH, SymbolTypeId.OneColon); // To One Number Colon Symbol        
        // Thermal resistance and heat capacity symbols in imperial and metric units.
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymHrFt2FUPerBTU, SymbolTypeId.HFtSup2DegreeFPerBtu);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymM2KPerW, SymbolTypeId.MSup2KPerW);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymBTUPerF, SymbolTypeId.BtuPerDegreeF);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymUsUnitsJPerK, SymbolTypeId.JPerK);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymUsUnitsKJPerK, SymbolTypeId.KJPerK);        
        // Mass symbols. UsSymPoundLBM takes the LbMass spelling and UsSymPoundLB the shorter Lbm
        // spelling.
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymKilogram, SymbolTypeId.Kg);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymTonne, SymbolTypeId.Tonne);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymPoundLBM, SymbolTypeId.LbMass);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymPoundLB, SymbolTypeId.Lbm);        
        // Acceleration symbols from metric and imperial units.
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymMeterPerSecondSquared, SymbolTypeId.MPerSSup2);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymKilonewtonPerMeterSquared, SymbolTypeId.KmPerSSup2);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymInchPerSecondSquared, SymbolTypeId.InPerSSup2);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymFootPerSecondSquared, SymbolTypeId.FtPerSSup2);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymMilePerSecondSquared, SymbolTypeId.MiPerSSup2);        
        // Fourth-power length symbols, then sixth-power ones, each for foot, inch, millimetre,
        // centimetre and metre.
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymFootQuadratic, SymbolTypeId.FtSup4);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymInchQuadratic, SymbolTypeId.InSup4);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymMilimetreQuadratic, SymbolTypeId.MmSup4);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymCentimetreQuadratic, SymbolTypeId.CmSup4);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymMeterQuadratic, SymbolTypeId.MSup4);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymFootSextic, SymbolTypeId.FtSup6);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymInchSextic, SymbolTypeId.InSup6);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymMilimetreSextic, SymbolTypeId.MmSup6);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymCentimetreSextic, SymbolTypeId.CmSup6);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymMeterSextic, SymbolTypeId.MSup6);        
        // Area per length, then mass per length with two pound-mass spellings.
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymSquareFootPerLinearFoot, SymbolTypeId.FtSup2PerFt);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymSquareInchPerLinearFoot, SymbolTypeId.InSup2PerFt);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymSquareMilimetrePerMeter, SymbolTypeId.MmSup2PerM);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymSquareCentimetrePerMeter, SymbolTypeId.CmSup2PerM);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymSquareMeterPerMeter, SymbolTypeId.MSup2PerM);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymKilogramPerMeter, SymbolTypeId.KgPerM);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymPoundPerMeter, SymbolTypeId.LbMassPerFt);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymPoundPerMeter2, SymbolTypeId.LbmPerFt);        
        // Angle and angular-speed symbols, then time from milliseconds to hours, then speed per
        // hour.
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymRadianAngle, SymbolTypeId.Rad);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymGradient, SymbolTypeId.Grad);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymRadianPerSecond, SymbolTypeId.RadPerS);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymMilisecond, SymbolTypeId.Ms);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymSecond, SymbolTypeId.Second);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymMinute, SymbolTypeId.Min);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymHour, SymbolTypeId.Hour);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymKilometrePerHour, SymbolTypeId.KmPerH);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymMilePerHour, SymbolTypeId.Mph);        
        // Energy, surface density, thermal conductivity, specific heat and related
        // material-property symbols.
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymKilojoule, SymbolTypeId.KJ);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymKilogramPerSquareMeter, SymbolTypeId.KgPerMSup2);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymPoundPerSquareFoot, SymbolTypeId.LbMassPerFtSup2);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymWattPerMeterKelvin, SymbolTypeId.WPerMK);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymJoulePerGramCelsius, SymbolTypeId.JPerGDegreeC);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymJoulePerGram, SymbolTypeId.JPerG);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymNanogramPerPascalSecondSquareMeter, SymbolTypeId.NgPerPaSMSup2);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymOhmMeter, SymbolTypeId.OhmM);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymBTUPerFootHourFahrenheit, SymbolTypeId.BtuPerHFtDegreeF);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymBTUPerPoundFahrenheit, SymbolTypeId.BtuPerLbDegreeF);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymBTUPerPound, SymbolTypeId.BtuPerLb);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.USSymGrainOverHourSquareFootInch, SymbolTypeId.GrPerHFtSup2InHg);        
        // Per-mille and decimetre, followed by specific heat and thermal expansion coefficients in
        // metric and imperial forms.
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymPerMille, SymbolTypeId.PerMille);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymDM, SymbolTypeId.Dm);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymJoulePerKilogramCelsius, SymbolTypeId.JPerKgDegreeC);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymThermalExpansionPerMeterCelsius, SymbolTypeId.UmPerMDegreeC);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymThermalExpansionPerInchFahrenheit, SymbolTypeId.UinPerInDegreeF);        
        // Three spellings of tons of mass and six of tons of force. Each has a distinct member, so
        // the chosen spelling is kept through reverse lookup.
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymTonsMassTons, SymbolTypeId.UsTonnesMassTons);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymTonsMassT, SymbolTypeId.UsTonnesMassT);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymTonsMassST, SymbolTypeId.UsTonnesMassSt);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymTonsForceTonsf, SymbolTypeId.Tonsf);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymTonsForceTf, SymbolTypeId.Stf);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymTonsForceSTonsf,SymbolTypeId.UsTonnesForceTons);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymTonsForceSTf, SymbolTypeId.UsTonnesForceT);        
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymTonsForceSSTf, SymbolTypeId.UsTonnesForceSt);        
        
        // Litres per minute in a spelled-out and an abbreviated form, the last pairs the table
        // receives.
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymLitersPerMinute, SymbolTypeId.LPerMin); 
        _twoSidedDictionary.Add(RevitUnitSymbolType.UsSymLitersPerMinute2,SymbolTypeId.Lpm);
    }

    /// <summary>
    /// The only instance holder. It is initialized with the type's static fields, before Instance
    /// can read it, and the factory runs once on the first Value access. The factory calls the
    /// private constructor, which is reachable here because the lambda sits inside the class.
    /// </summary>
    private static readonly Lazy<RevitUnitSymbolTypeConverter> _instance = new(() => new());
}

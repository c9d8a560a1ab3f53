/*
 * Holds one row of the wire resistance table: conductor material, one flag, two cross-sections and
 * four resistance values. The ColumnInfo attributes map each property to a named column, numbered
 * 0 to 7 in declaration order, so a CaeColumnInfoTable can fill rows from its data file.
 */
using Galmeria.Reflection;	
		
		namespace Galmeria.Electrica.Wires
		{	 	public class DtWireResistance
		{
    /// <summary>
    /// Backing fields only; each one is read and written through exactly one property below.
    /// </summary>
    private string _material;
    private bool _isOne;
    private double _section1;
    private double _section2;
    private double _r;
    private double _x;
    private double _r0;
    private double _x0;

    [ColumnInfo(Name = "Material", ColumnNumber = 0)]
    public string Material
    {
        get { return _material; }
        set { _material = value; }
    }


    [ColumnInfo(Name = "IsOne", ColumnNumber = 1)]
    public bool IsOne
    {
        get { return _isOne; }
        set { _isOne = value; }
    }


    /// <summary>
    /// Lookups match this exactly against the wire's phase conductor section, and Section2 against
    /// the PEN or phase section.
    /// </summary>
    [ColumnInfo(Name = "Section1", ColumnNumber = 2)]
    public double Section1
    {
        get { return _section1; }
        set { _section1 = value; }
    }


    [ColumnInfo(Name = "Section2", ColumnNumber = 3)]
    public double Section2
    {
        get { return _section2; }
        set { _section2 = value; }
    }


    /// <summary>
    /// R, X, R0 and X0 are copied together from a single matching row, so all four always come from
    /// the same table entry.
    /// </summary>
    [ColumnInfo(Name = "R", ColumnNumber = 4)]
    public double R
    {
        get { return _r; }
        set { _r = value; }
    }


    [ColumnInfo(Name = "X", ColumnNumber = 5)]
    public double X
    {
        get { return _x; }
        set { _x = value; }
    }

    [ColumnInfo(Name = "R0", ColumnNumber = 6)]
    public double R0
    {
        get { return _r0; }
        set { _r0 = value; }
    }

    
    [ColumnInfo(Name = "X0", ColumnNumber = 7)]
    public double X0
    {
        get { return _x0; }
        set { _x0 = value; }
    }
}

}

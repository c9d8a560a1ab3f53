using System.Collections.Generic;
using Galmeria.Reflection;

namespace Galmeria.Acad
{
    /// <summary>
    /// Riser complex; its contents hold the far links and the up and down link objects.
    /// </summary>
    public class AcadLiftingPost : AcadComplex
    {
    	public const int version = 3;
    	
    	public AcadLiftingPost()
    	{
            DescriptionName = "Стояк";
    	}

    	[UgoProperty]
    	[Property(Text = "Номер этажа(стояка)", Category = "Характеристики")]
    	public double FloorNumberD
    	{
    		get
    		{
    			return _floorNumber;
    		}
    		set
    		{
    			_floorNumber = value;
    		}
    	}

    	/// <summary>
    	/// The single floor number starts at 1 for a new riser.
    	/// </summary>
    	private double _floorNumber = 1;

	    /// <summary>
	    /// Номера этажей, обслуживаемых этим стояком строки разделенные точкой с запятой
	    /// </summary>
	    [UgoProperty]
	    public string FloorNumbers
	    {
	    	get { return _floorNumbers; }
	    	set { _floorNumbers = value; }
	    }
	    private string _floorNumbers;
		
	    [Property(Text = "Описание", Category = "Характеристики")]
	    [UgoProperty]
	    public string DescriptionName
	    {
	    	get
	    	{
	    		return _descName;
	    	}
	    	set
	    	{
	    		_descName = value;
	    		// The title always follows the description, so setting DescriptionName also
	    		// renames the object.
	    		TitleName = value;
	    	}
	    }
    	private string _descName;
    
    	
    	public void DisconnectLinks()
    	{
    		// The list is a fresh snapshot, so disconnecting links while iterating does not change
    		// the collection being walked.
    		List<IFarLinkObject> links = FarLinks;
	    	foreach (IFarLinkObject link in links)
	    	{
	    		ToolwareModule.FarLinkService.DisconnectFarLink(link);
	    	}
    	}
    	
    	/// <summary>
    	/// Коллекция дистанционных связей
    	/// </summary>
    	public List<IFarLinkObject> FarLinks
    	{
    		get
    		{
    			List<IFarLinkObject> links = new List<IFarLinkObject>();
    			
    			for (int contInd = 0; contInd < ContentList.Count; contInd++)
    			{
    				IFarLinkObject link = ContentList[contInd] as IFarLinkObject;
    				if (link != null)
    					links.Add(link);
    			}
    			
    			return links;
    		}
    	}
    	
    	public AcadLiftingPostUp GetUpLink()
    	{
    		// Returns the first matching entry only; further up links in the contents are ignored.
    		for (int contInd = 0; contInd < ContentList.Count; contInd++)
    		{
    			AcadLiftingPostUp acadLiftingPost = ContentList[contInd] as AcadLiftingPostUp;
    			if (acadLiftingPost != null)
    			    return acadLiftingPost;
    		}
    		return null;
    	}
    	
    	public AcadLiftingPostDown GetDownLink()
    	{
    		for (int contInd = 0; contInd < ContentList.Count; contInd++)
    		{
    			AcadLiftingPostDown acadLiftingPost = ContentList[contInd] as AcadLiftingPostDown;
    			if (acadLiftingPost != null)
    			    return acadLiftingPost;
    		}
    		return null;
    	}
    	
    	/// <summary>
    	/// Выдает данные типа ассоциативного тектового выноса, выводимого при симуляции технологического
    	/// элемента на чертеже (кружочек, тень, цвет, номер по схеме, характеристики)
    	/// </summary>
    	/// <param name="type">Тип выносной линии, выводимой на чертеж при выбранном типе выноса (параметр ввода)</param>
    	/// <param name="noteType">Тип выносного элемента, выводимый на чертеж при выбранном типе выноса</param>
    	/// <param name="arrowType">Тип стрелки выносного элемента путевки, выводимой на чертеж при выбранном типе выноса</param>
    	/// <param name="strData">Строки для примечания, выводимого на чертеж при выбранном типе выноса</param>
    	/// <returns>true  - если тип выноса определен;
    	///          false - если определить тип выноса по выбранному параметру нельзя.</returns>
    	public override bool GetNoteData(NoteTypeEnum type, out CadNoteTypeList noteType, out AcadNoteLineArrow arrowType, out string[] strData)
    	{
    	    noteType = CadNoteTypeList.NO_TYPE;
    	    strData = null;
    	    arrowType = AcadNoteLineArrow.NO_LINE;
    		
    		switch (type)
    		{
    			// Diameter notes make no sense for a riser, so only the plain label note is
    			// supported.
    			case NoteTypeEnum.WS_LABEL_DIAM_NOTE:
    			case NoteTypeEnum.WS_DIAM_NOTE:
    			    return false;
    			case NoteTypeEnum.WS_LABEL_NOTE:
    			    noteType = CadNoteTypeList.UP_LINE_TYPE;
    			    strData = new string[] {BuildLabelNote()};
    			    return true;
    			default:
    			    return false;
    		}
    	}
    	
        public string BuildLabelNote()
        {
            return DescriptionName;
        }
        
        /// <summary>
        /// Value must not be null. Entries that do not parse are dropped: "1;2;x;4" gives {1, 2,
        /// 4}. Parsing uses the current culture, so "1.5" may fail where the decimal separator is a
        /// comma.
        /// </summary>
        public static double[] ParseFloorNumbers(string value)
        {
            string[] splitted = value.Split(';');
            List<double> result = new List<double>(splitted.Length);
            double buff;
            foreach (string item in splitted)
            {
                if (double.TryParse(item, out buff))
                {
                    result.Add(buff);
                }
            }
            return result.ToArray();
        }
    }
}

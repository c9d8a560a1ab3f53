/*
 * Stores one climatic version entry for the Electrica application, with a main text field and a
 * description, both exposed to the property grid and data storage through attributes.
 */
using System;
using Galmeria.Data;
using Galmeria.Studio;
using Galmeria.Wpf.PropertyGrid.Editors;
using Galmeria.Reflection;

namespace Galmeria.Electrica
{
	/// <summary>
	/// Климатическое исполнение
	/// </summary>
	[Serializable]
	[DataType(Name = "ClimateTable", Text = "Климатические исполнения", Category = @"Параметры исполнения", Application = new[] { ApplicationTypeEnum.Electrica })]
	public class ClimateTable : INotSpecExtraEquipment, IDbIdProvider
	{
        // Starts empty rather than null, so ToString returns an empty string for a new entry.
        private string _climate = "";

        [PropertyOrder(100)]
		[DataFieldPrimitive(Text="Климатическое исполнение", Name="Climate", Main=true)]
		public string Climate
		{
			get { return _climate; }
			set	{_climate = value; }
		}

	    private string _dbDescription = "";
	    [PropertyOrder(101)]
	    [DataFieldPrimitive(Text = "Описание", Name = "Description", EditorType = typeof(MultilineEditor), MaxLength = 4096)]
	    public string DbDescription
	    {
	        get { return _dbDescription; }
	        set { _dbDescription = value; }
	    }
		
		public override string ToString()
		{
			return Climate;
		}

        public int DbId { get; set; }
	}
}

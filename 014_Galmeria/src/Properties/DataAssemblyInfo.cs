using Galmeria.Data;

// The cabling and electrical catalogue: its [DataType] classes (cables and wires, their marks, the tray and fitting
// tables), with the common images table of 022, are the tables of the databases the cable records are read from.
[assembly: DataAssembly(Name = "Galmeria.ObjectLib.WireCommon", Text = "Кабельные системы")]
[assembly: DataAssembliesInclude(TypesForAssembly = new[] { typeof(DbImages) })]
// Its kit classes ([ItemSerializable]: the channel and tray configurations and their parts) are registered by the
// Studio's reflection pass, which reads a kit's stored structure back by them.
[assembly: Galmeria.Studio.Reflection.ItemAssemblySerializableAttrubute]

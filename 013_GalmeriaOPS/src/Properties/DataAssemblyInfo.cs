using Galmeria.Data;

// The OPS catalogue: its [DataType] classes, with the common images table of 022, are the tables of the OPS databases
// that the database editor (028) opens.
[assembly: DataAssembly(Name = "Galmeria.OPS", Text = "ОПС")]
[assembly: DataAssembliesInclude(TypesForAssembly = new[] { typeof(DbImages) })]
// Its kit classes ([ItemSerializable]: the OPS link and its parts) are registered by the Studio's reflection pass,
// which reads a kit's stored structure back by them.
[assembly: Galmeria.Studio.Reflection.ItemAssemblySerializableAttrubute]

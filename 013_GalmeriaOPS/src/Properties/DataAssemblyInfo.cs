using Galmeria.Data;

// The OPS catalogue: its [DataType] classes, with the common images table of 022 and 014's cabling catalogue (which
// the OPS records derive from and pick their cords in), are the tables of the OPS databases that the database editor
// (028) opens and of a project's database.
[assembly: DataAssembly(Name = "Galmeria.OPS", Text = "ОПС")]
[assembly: DataAssembliesInclude(TypesForAssembly = new[] { typeof(DbImages), typeof(Galmeria.Electrica.ElWire) })]
// Its kit classes ([ItemSerializable]: the OPS link and its parts) are registered by the Studio's reflection pass,
// which reads a kit's stored structure back by them.
[assembly: Galmeria.Studio.Reflection.ItemAssemblySerializableAttrubute]

using Galmeria.Data;

// The common tables (the images, DbImages) that the catalogues of the other parts include ([DataAssembliesInclude]).
[assembly: DataAssembly(Name = "Galmeria.Data", Text = "Общие данные")]

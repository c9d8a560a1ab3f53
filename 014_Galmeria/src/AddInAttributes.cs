// 014 is an add-in of the Studio (reflected as an assembly that Galmeria.OPS references): its document type, the
// cabling catalogue's database, is offered to a project's files.
using Galmeria.Studio.Attributes;

[assembly: AddIn]

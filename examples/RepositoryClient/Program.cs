using Galmeria.Api.Repository;
using Galmeria.Common.InternationalSystemOfUnits.Access;
using Galmeria.Common.ValueObjects.Common;
using Galmeria.Core.Container.ProjectScope;
using Galmeria.ModelsRepository;
using Galmeria.ModelsRepository.BasicData;
using Galmeria.ModelsRepository.DataProvider.TransactionDescriptions;

// Pushes a product from one repository to the collaboration server and pulls it into a second one.
// Usage: Galmeria.RepositoryClient [server-url] [folder]   (defaults: http://127.0.0.1:5077, a new temporary folder)
var serverUrl = args.Length > 0 ? args[0] : "http://127.0.0.1:5077";
var folder = args.Length > 1 ? args[1] : Directory.CreateTempSubdirectory("galmeria-repository-client").FullName;
var serverProject = "example-" + DateTime.Now.ToString("yyyyMMdd-HHmmss");

// The project is made on the server first (POST /api/Projects), as the server's own page does it.
using (var http = new HttpClient())
{
    var created = await http.PostAsync($"{serverUrl.TrimEnd('/')}/api/Projects?name={serverProject}", null);
    if (!created.IsSuccessStatusCode)
    {
        Console.Error.WriteLine($"The server {serverUrl} refused the project {serverProject}: {await created.Content.ReadAsStringAsync()}");
        return 1;
    }
}

var factory = new ApiConcurrentRepositoryFactory();

// First repository: add a product, commit it in a new branch and push.
var first = factory.OpenNewRepository(new ProjectLocation(Path.Combine(folder, "first"), "first.gal"));
var firstVcs = ApiRepositoryVCSControllerFactory.CreateVCSController(first);
firstVcs.SetServerConfiguration(false, serverUrl, serverProject);

var length = Length.CreateOrThrow(ValueObjectsAccess.Meter.FromMeter(2.5));
first.TryExecuteTransaction(access =>
{
    var product = access.NewProduct();
    product.TryAddPredefinedFamily<IProductName>(out var name);
    name.EditableFacade().SetProperty(f => f.Name, "Pipe");
    product.TryAddPredefinedFamily<ILinearVolume>(out var volume);
    volume.EditableFacade().SetProperty(f => f.Length, length);
}, TransactionDescription.AddingProduct);

firstVcs.CreateCommitInNewBranch("A pipe", "main");
if (!firstVcs.PushAll(out var pushed))
{
    Console.Error.WriteLine("Push failed: " + pushed.ErrorMessage);
    return 1;
}
Console.WriteLine($"Pushed to {serverUrl}, project {serverProject}.");

// Second repository: pull, move the working copy to the pulled commit, and print what arrived.
var second = factory.OpenNewRepository(new ProjectLocation(Path.Combine(folder, "second"), "second.gal"));
var secondVcs = ApiRepositoryVCSControllerFactory.CreateVCSController(second);
secondVcs.SetServerConfiguration(false, serverUrl, serverProject);
if (!secondVcs.Pull(out var pulled))
{
    Console.Error.WriteLine("Pull failed: " + pulled.ErrorMessage);
    return 1;
}

var pulledCommits = new List<Galmeria.Collaboration.VCS.CommitId>();
using (var vcs = second.VCSReadConnection())
{
    foreach (var commit in vcs.GetCommits().AsEnumerable())
    {
        Console.WriteLine($"Pulled commit {commit.Id} \"{commit.Message}\" in branch {vcs.GetBranch(commit.BranchId).BranchName}");
        pulledCommits.Add(commit.Id);
    }
}

// The read connection holds the repository's read lock: the checkout comes after it is closed.
secondVcs.Checkout(pulledCommits[^1]);

using (var connection = second.ReadConnection(true))
{
    foreach (var product in connection.GetProducts())
    {
        Console.WriteLine($"Product {product.ProductId}: name {product.GetPredefinedFamilyOrThrow<IProductName>().Facade().Name}, " +
                          $"length {ValueObjectsAccess.Meter.ValueInMeter(product.GetPredefinedFamilyOrThrow<ILinearVolume>().Facade().Length.Meter)} m");
    }
}

((IDisposable)first).Dispose();
((IDisposable)second).Dispose();
Console.WriteLine("Repositories in " + folder);
return 0;

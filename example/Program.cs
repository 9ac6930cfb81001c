// Does Visual Studio's part: builds a model as a user draws one, composes the extension through
// MEF, opens the class diagram's menu and picks the command.
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.IO;
using System.Linq;
using Microsoft.VisualStudio.ArchitectureTools.Extensibility.Presentation;
using Microsoft.VisualStudio.Modeling.ExtensionEnablement;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Uml.Classes;
using Microsoft.VisualStudio.Uml.Extensions;
using VisualStudioStandIn;

// Primitive types are referenced by properties but never added to the model; the generator maps
// their names, so "Integer" becomes "int".
var integer = new PrimitiveType("Integer");
var text = new PrimitiveType("String");
var shop = new Model("Shop");

// Descriptions here and on Id, Status and Active are what the summary comments in the output are
// made from.
var entity = shop.Add(new Class("Entity") { IsAbstract = true, Description = "Anything the shop stores." });
entity.Add(new Property("Id", integer) { Description = "Its key." });
var named = shop.Add(new Interface("INamed"));
named.Add(new Property("Title", text));
named.Add(new Operation("Rename", null)).Add(new Parameter("title", text));
var customer = shop.Add(new Class("Customer"));
// Both relations are owned by Customer, the specific class, and point at the general class or at
// the interface it implements.
customer.Add(new Generalization(entity));
customer.Add(new InterfaceRealization(named));
customer.Add(new Property("Title", text));
customer.Add(new Operation("Rename", null)).Add(new Parameter("title", text));
var status = shop.Add(new Enumeration("Status") { Description = "Where a customer stands." });
status.Add(new EnumerationLiteral("Active") { Description = "Buys now." });
status.Add(new EnumerationLiteral("Dormant"));

var sales = shop.Add(new Package("Sales"));
var order = sales.Add(new Class("Order"));
order.Add(new Property("Total", integer));
var state = sales.Add(new Enumeration("OrderState"));
state.Add(new EnumerationLiteral("Open"));
state.Add(new EnumerationLiteral("Paid"));
var returns = sales.Add(new Package("Returns"));
returns.Add(new Class("Refund")).Add(new Property("Amount", integer));

var billing = shop.Add(new Package("Billing"));
var invoice = billing.Add(new Class("Invoice"));
var charge = invoice.Add(new Operation("Charge", integer) { Description = "Charges an order." });
// The parameter is typed by a class from the Sales package, so its name is kept as "Order" instead
// of being mapped.
charge.Add(new Parameter("order", order) { Description = "The order to charge." });
invoice.Add(new Operation("Create", invoice) { IsStatic = true });

var addedFiles = new List<string>();
// The active document belongs to a modeling project over this model; every AddFromFile call on the
// solution is recorded in addedFiles.
var dte = Automation.CreateDte(Automation.CreateModelingProject(new ModelStore(shop)), addedFiles);

// The host's service provider and diagram context are exported by hand next to the extension's own
// parts. GetExportedValue throws unless exactly one ICommandExtension is found.
var container = new CompositionContainer(new AssemblyCatalog(typeof(TemplateHandler.UMLAnalyzer).Assembly));
container.ComposeExportedValue<SVsServiceProvider>(new HostServiceProvider(dte));
container.ComposeExportedValue<IDiagramContext>(new DiagramContext());
var command = container.GetExportedValue<ICommandExtension>();

var menuCommand = new MenuCommand();
// QueryStatus sets Enabled and Visible on menuCommand, which the next line prints.
command.QueryStatus(menuCommand);
Console.WriteLine("Command: {0} (enabled: {1}, visible: {2})", command.Text, menuCommand.Enabled, menuCommand.Visible);

// This snapshot is diffed after Execute. GetFiles is not recursive, so files written inside new
// subfolders are not listed.
var before = Directory.GetFileSystemEntries(".").ToList();
command.Execute(menuCommand);
Console.WriteLine("Added to the solution: {0}", string.Join(", ", addedFiles));
Console.WriteLine("Written:");
foreach (var file in Directory.GetFiles(".").Except(before).OrderBy(f => f))
    Console.WriteLine("  {0}", Path.GetFileName(file));

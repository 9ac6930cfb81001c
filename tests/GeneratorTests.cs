/*
 * Builds small UML models in memory and hands each to Generated.Project, which returns the path of
 * a generated .csproj whose text and neighbouring C# sources are then checked. Every test names
 * its model "Shop", so the root folder, assembly name and root namespace all come from that name,
 * and packages add folder and namespace segments below it. The checks compare exact strings with
 * CRLF line ends and tab indents, so any whitespace change in the templates makes them fail. All
 * but the last test finish with Generated.AssertCompiles on the same project path.
 */
using System.IO;
using Microsoft.VisualStudio.Uml.Classes;
using Xunit;

namespace TemplateHandler.Tests
{
    public class GeneratorTests
    {
        /// <summary>
        /// Shared primitive types; the expected sources show "String" written as string and
        /// "Integer" as int.
        /// </summary>
        private static readonly PrimitiveType Text = new PrimitiveType("String");
        private static readonly PrimitiveType Integer = new PrimitiveType("Integer");

        [Fact]
        public void ProjectSkeletonListsEveryGeneratedFile()
        {
            var model = new Model("Shop");
            model.Add(new Class("Customer"));
            model.Add(new Package("Sales")).Add(new Interface("IOrder"));

            string projectFile = Generated.Project(model);

            // The project sits in a folder named after the model; the backslashes mean the paths
            // are compared in Windows form.
            Assert.EndsWith(@"\Shop\Shop.csproj", projectFile);
            string project = File.ReadAllText(projectFile);
            Assert.Contains("ToolsVersion=\"4.0\"", project);
            Assert.Contains("<TargetFrameworkVersion>v4.0</TargetFrameworkVersion>", project);
            Assert.Contains("<RootNamespace>Shop</RootNamespace>", project);
            Assert.Contains("<AssemblyName>Shop</AssemblyName>", project);
            // Assert.Equal on the array also checks order: AssemblyInfo comes first, then package
            // contents, then top-level types, so Sales\IOrder.cs precedes Customer.cs although
            // Customer was added first.
            Assert.Equal(new[] { @"Properties\AssemblyInfo.cs", @"Sales\IOrder.cs", "Customer.cs" }, Generated.CompileItems(projectFile));
            Assert.Contains("[assembly: AssemblyTitle(\"Shop\")]", Generated.Read(projectFile, @"Properties\AssemblyInfo.cs"));
            Generated.AssertCompiles(projectFile);
        }

        [Fact]
        public void ClassBecomesSourceFile()
        {
            var model = new Model("Shop");
            var order = model.Add(new Package("Sales")).Add(new Class("Order"));
            var entity = model.Add(new Class("Entity"));
            // The space stays in the file name "Sales Invoice.cs" but is dropped from the
            // identifier SalesInvoice, and the newline in the description yields two summary
            // lines.
            var invoice = model.Add(new Class("Sales Invoice") { IsAbstract = true, Description = "A bill.\nSent monthly." });
            invoice.Add(new Generalization(entity));
            // Package visibility is expected as internal, and the class property body lists set
            // before get on separate lines.
            invoice.Add(new Property("Number", Integer) { Description = "Its number.", Visibility = VisibilityKind.Package });
            // Static operation returning Text: the expected signature is public static string,
            // with a body that throws NotImplementedException.
            var charge = invoice.Add(new Operation("Charge", Text) { IsStatic = true, Description = "Charges it." });
            charge.Add(new Parameter("order", order) { Description = "What is charged." });
            // A parameter with no description still gets a param tag, left empty.
            charge.Add(new Parameter("times", Integer));
            // A null return type is expected to produce void.
            invoice.Add(new Operation("Cancel", null) { Visibility = VisibilityKind.Protected });

            string projectFile = Generated.Project(model);
            string source = Generated.Read(projectFile, "Sales Invoice.cs");

            // Order lives in the Sales package, so the invoice that uses it as a parameter type
            // must import Shop.Sales.
            Assert.Contains("using System.Text;\r\nusing Shop.Sales;", source);
            Assert.Contains("namespace Shop\r\n{\r\n\t/// <summary>\r\n\t/// A bill.\r\n\t/// Sent monthly.\r\n\t/// </summary>\r\n\tpublic abstract class SalesInvoice : Entity\r\n", source);
            Assert.Contains("\t\t/// <summary>\r\n\t\t/// Its number.\r\n\t\t/// </summary>\r\n\t\tinternal int Number\r\n\t\t{\r\n\t\t\tset;\r\n\t\t\tget;\r\n\t\t}", source);
            Assert.Contains("\t\t/// <summary>\r\n\t\t/// Charges it.\r\n\t\t/// </summary>\r\n\t\t/// <param name=\"order\">What is charged.</param>\r\n\t\t/// <param name=\"times\"></param>\r\n\t\tpublic static string Charge(Order order, int times)\r\n\t\t{\r\n\t\t\tthrow new NotImplementedException();", source);
            Assert.Contains("\t\tprotected void Cancel()", source);
            Generated.AssertCompiles(projectFile);
        }

        [Fact]
        public void InterfaceBecomesSourceFile()
        {
            var model = new Model("Shop");
            var named = model.Add(new Interface("INamed") { Description = "Has a name." });
            named.Add(new Property("Title", Text) { Description = "The name." });
            named.Add(new Operation("Rename", null) { Description = "Renames it." }).Add(new Parameter("title", Text));
            // An operation with no parameters is expected as "int Length();" with empty
            // parentheses.
            named.Add(new Operation("Length", Integer));

            string projectFile = Generated.Project(model);
            string source = Generated.Read(projectFile, "INamed.cs");

            // Interface types and members carry no access modifier on their members, unlike the
            // class case.
            Assert.Contains("namespace Shop\r\n{\r\n\t/// <summary>\r\n\t/// Has a name.\r\n\t/// </summary>\r\n\tpublic interface INamed\r\n\t{\r\n", source);
            // Interface properties use the one-line "{ get; set; }" form, not the multi-line
            // layout the class test expects.
            Assert.Contains("\t\t/// <summary>\r\n\t\t/// The name.\r\n\t\t/// </summary>\r\n\t\tstring Title { get; set; }\r\n", source);
            Assert.Contains("\t\t/// <param name=\"title\"></param>\r\n\t\tvoid Rename(string title);\r\n", source);
            Assert.Contains("\t\tint Length();\r\n", source);
            Generated.AssertCompiles(projectFile);
        }

        [Fact]
        public void EnumerationBecomesSourceFile()
        {
            var model = new Model("Shop");
            var status = model.Add(new Enumeration("Status") { Description = "Where it stands." });
            status.Add(new EnumerationLiteral("Open") { Description = "Not yet paid." });
            status.Add(new EnumerationLiteral("Paid"));
            status.Add(new EnumerationLiteral("Closed"));

            string projectFile = Generated.Project(model);
            string source = Generated.Read(projectFile, "Status.cs");

            // The expected enum text has a tab before the namespace brace and no access modifier
            // on enum Status; the string must match exactly as written.
            Assert.Contains("namespace Shop\r\n\t{\r\n\t/// <summary>\r\n\t/// Where it stands.\r\n\t/// </summary>\r\n\tenum Status\r\n\t{\r\n", source);
            // Only the described literal gets a summary; each literal but the last is followed by
            // " ," and the last by a single space.
            Assert.Contains("\t\t/// <summary>\r\n\t\t/// Not yet paid.\r\n\t\t/// </summary>\r\n\t\tOpen ,\r\n\t\tPaid ,\r\n\t\tClosed \r\n\t}", source);
            Generated.AssertCompiles(projectFile);
        }

        [Fact]
        public void PackagesBecomeFoldersAndNamespaces()
        {
            var model = new Model("Shop");
            model.Add(new Class("Customer"));
            model.Add(new Interface("INamed"));
            model.Add(new Enumeration("Status")).Add(new EnumerationLiteral("Open"));
            // Two nested packages are expected to become the folder Sales\Returns and the
            // namespace Shop.Sales.Returns.
            var returns = model.Add(new Package("Sales")).Add(new Package("Returns"));
            returns.Add(new Class("Refund"));
            returns.Add(new Interface("IRefundable"));
            returns.Add(new Enumeration("Reason")).Add(new EnumerationLiteral("Broken"));

            string projectFile = Generated.Project(model);

            // Top-level types of each kind land in the root namespace, checked separately for
            // class, interface and enumeration.
            Assert.Contains("namespace Shop\r\n", Generated.Read(projectFile, "Customer.cs"));
            Assert.Contains("namespace Shop\r\n", Generated.Read(projectFile, "INamed.cs"));
            Assert.Contains("namespace Shop\r\n", Generated.Read(projectFile, "Status.cs"));
            Assert.Contains("namespace Shop.Sales.Returns\r\n", Generated.Read(projectFile, @"Sales\Returns\Refund.cs"));
            Assert.Contains("namespace Shop.Sales.Returns\r\n", Generated.Read(projectFile, @"Sales\Returns\IRefundable.cs"));
            Assert.Contains("namespace Shop.Sales.Returns\r\n", Generated.Read(projectFile, @"Sales\Returns\Reason.cs"));
            Generated.AssertCompiles(projectFile);
        }

        [Fact]
        public void BaseClassAndInterfacesAreSeparatedByCommasAndImported()
        {
            var model = new Model("Shop");
            var entity = model.Add(new Package("Core")).Add(new Class("Entity"));
            var named = model.Add(new Interface("INamed"));
            var priced = model.Add(new Package("Billing")).Add(new Interface("IPriced"));
            // Generalizing a class from the Core package must also import Shop.Core into
            // BaseOnly.cs.
            model.Add(new Class("BaseOnly")).Add(new Generalization(entity));
            // InterfaceRealization links a class to an interface; with no base class the interface
            // is expected right after the colon.
            model.Add(new Class("OneInterface")).Add(new InterfaceRealization(named));
            var both = model.Add(new Package("Sales")).Add(new Class("BaseAndInterface"));
            both.Add(new Generalization(entity));
            both.Add(new InterfaceRealization(named));
            var two = model.Add(new Class("TwoInterfaces"));
            two.Add(new InterfaceRealization(named));
            two.Add(new InterfaceRealization(priced));

            string projectFile = Generated.Project(model);

            Assert.Contains("class BaseOnly : Entity\r\n", Generated.Read(projectFile, "BaseOnly.cs"));
            Assert.Contains("class OneInterface : INamed\r\n", Generated.Read(projectFile, "OneInterface.cs"));
            // When both exist, the base class is expected before the interface, separated by a
            // comma and a space.
            Assert.Contains("class BaseAndInterface : Entity, INamed\r\n", Generated.Read(projectFile, @"Sales\BaseAndInterface.cs"));
            Assert.Contains("class TwoInterfaces : INamed, IPriced\r\n", Generated.Read(projectFile, "TwoInterfaces.cs"));
            Assert.Contains("using Shop.Core;", Generated.Read(projectFile, "BaseOnly.cs"));
            // Each realized interface from another package adds its own using, here Shop.Billing
            // for IPriced.
            Assert.Contains("using Shop.Billing;", Generated.Read(projectFile, "TwoInterfaces.cs"));
            Generated.AssertCompiles(projectFile);
        }

        [Fact]
        public void EnumerationInPackageIsWrittenOnlyThere()
        {
            var model = new Model("Shop");
            model.Add(new Package("Sales")).Add(new Enumeration("OrderState")).Add(new EnumerationLiteral("Open"));

            string projectFile = Generated.Project(model);

            // Only two compile items are expected, so the enumeration must not also be listed at
            // the project root.
            Assert.Equal(new[] { @"Properties\AssemblyInfo.cs", @"Sales\OrderState.cs" }, Generated.CompileItems(projectFile));
            // Checks that no copy of the file exists beside the .csproj, built by replacing the
            // project file name in the returned path.
            Assert.False(File.Exists(projectFile.Replace("Shop.csproj", "OrderState.cs")));
            Assert.Contains("namespace Shop.Sales\r\n", Generated.Read(projectFile, @"Sales\OrderState.cs"));
        }
    }
}

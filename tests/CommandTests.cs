using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.IO;
using EnvDTE;
using Microsoft.VisualStudio.ArchitectureTools.Extensibility.Presentation;
using Microsoft.VisualStudio.Modeling.ExtensionEnablement;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Uml.Classes;
using Microsoft.VisualStudio.Uml.Extensions;
using VisualStudioStandIn;
using Xunit;

namespace TemplateHandler.Tests
{
    public class CommandTests
    {
        /// <summary>Composes the extension through MEF as Visual Studio does.</summary>
        private static ICommandExtension Compose(DTE dte)
        {
            // The same wiring as the example program; GetExportedValue fails unless exactly one
            // command is exported.
            var container = new CompositionContainer(new AssemblyCatalog(typeof(UMLAnalyzer).Assembly));
            container.ComposeExportedValue<SVsServiceProvider>(new HostServiceProvider(dte));
            container.ComposeExportedValue<IDiagramContext>(new DiagramContext());
            return container.GetExportedValue<ICommandExtension>();
        }

        [Fact]
        public void CommandGeneratesProjectAndAddsItToSolution()
        {
            var model = new Model("Shop");
            model.Add(new Class("Customer"));
            var addedFiles = new List<string>();
            var command = Compose(Automation.CreateDte(Automation.CreateModelingProject(new ModelStore(model)), addedFiles));
            var menuCommand = new MenuCommand();
            // Output lands in the current folder, so this fresh folder must be set before Execute
            // runs.
            Generated.NewWorkingFolder();

            command.QueryStatus(menuCommand);
            command.Execute(menuCommand);

            Assert.True(menuCommand.Enabled);
            Assert.True(menuCommand.Visible);
            string projectFile = Assert.Single(addedFiles);
            // Both the folder and the project file take the model's name.
            Assert.EndsWith(@"\Shop\Shop.csproj", projectFile);
            Assert.Contains("Customer.cs", Generated.CompileItems(projectFile));
        }

        [Fact]
        public void CommandDoesNothingWhenDocumentBelongsToNoProject()
        {
            var addedFiles = new List<string>();
            // A null containing project means the active document's item belongs to no project.
            var command = Compose(Automation.CreateDte(null, addedFiles));
            string folder = Generated.NewWorkingFolder();

            command.Execute(new MenuCommand());

            // The folder was empty when it was made, so any entry here would come from Execute.
            Assert.Empty(Directory.GetFileSystemEntries(folder));
            Assert.Empty(addedFiles);
        }
    }
}

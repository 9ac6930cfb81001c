using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.VisualStudio.Uml.Classes;
using Microsoft.VisualStudio.Uml.Extensions;
using TemplateHandler;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TemplateHandler.Tests
{
    /// <summary>
    /// Runs the extension's model walk in a fresh working folder and reads its output back by the
    /// backslashed paths it builds, each of which is one file name here.
    /// </summary>
    static class Generated
    {
        /// <summary>Makes a fresh, empty working folder the current one.</summary>
        public static string NewWorkingFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            Directory.SetCurrentDirectory(folder);
            return folder;
        }

        /// <summary>Generates the project as UMLUI does and returns the project file's path.</summary>
        public static string Project(IModel model)
        {
            NewWorkingFolder();
            string projectFile;
            UMLAnalyzer.HandlerPackage(new ModelStore(model), out projectFile, model.Name);
            return projectFile;
        }

        /// <summary>A file of the project, by its path relative to the project folder.</summary>
        public static string Read(string projectFile, string relativePath)
        {
            return File.ReadAllText(projectFile.Substring(0, projectFile.LastIndexOf('\\') + 1) + relativePath);
        }

        public static string[] CompileItems(string projectFile)
        {
            var project = XDocument.Load(projectFile);
            return project.Descendants(project.Root.Name.Namespace + "Compile").Select(c => c.Attribute("Include").Value).ToArray();
        }

        /// <summary>Compiles every file that the project file lists and fails on any error.</summary>
        public static void AssertCompiles(string projectFile)
        {
            var trees = CompileItems(projectFile).Select(item => CSharpSyntaxTree.ParseText(Read(projectFile, item)));
            var references = ((string)AppContext.GetData("TRUSTED_PLATFORM_ASSEMBLIES")).Split(Path.PathSeparator)
                .Select(path => MetadataReference.CreateFromFile(path));
            var compilation = CSharpCompilation.Create("Generated", trees, references, new CSharpCompilationOptions(OutputKind.DynamicallyLinkedLibrary));
            var errors = compilation.GetDiagnostics().Where(d => d.Severity == DiagnosticSeverity.Error).Select(d => d.ToString());
            Assert.Empty(errors);
        }
    }
}

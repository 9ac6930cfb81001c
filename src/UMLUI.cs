/*
 * Adds a command to class diagrams that generates code from the active modeling project's store
 * and adds a file to the open solution. Execute reaches the project through the Visual Studio
 * automation object. It passes the store and its root name to UMLAnalyzer.HandlerPackage, then
 * adds the file whose path that call returns.
 */
namespace TemplateHandler
{
    using System;
    using System.ComponentModel.Composition;
    using Microsoft.VisualStudio.Shell;
    using Microsoft.VisualStudio.Modeling.ExtensionEnablement;
    using Microsoft.VisualStudio.ArchitectureTools.Extensibility;
    using Microsoft.VisualStudio.ArchitectureTools.Extensibility.Presentation;
    using Microsoft.VisualStudio.ArchitectureTools.Extensibility.Uml;
   

    /// <summary>
    /// MEF exports this as a command extension, and the attribute limits it to class diagrams.
    /// </summary>
    [ClassDesignerExtension]
    [Export(typeof(ICommandExtension))]
    class UMLUI : ICommandExtension
    {
        #region Import
        [Import]
        public IDiagramContext DiagramContext { get; set; }

        [Import]
        public SVsServiceProvider ServiceProvider { get; set; }

        [Import]
        IDiagramContext context { get; set; }
        #endregion

        public void Execute(IMenuCommand command)
        {
            // The project is found through the active document's project item, so an open document
            // is expected.
            var dte = (EnvDTE.DTE)ServiceProvider.GetService(typeof(EnvDTE.DTE));
            var project = dte.ActiveDocument.ProjectItem.ContainingProject;
            
            // With no containing project there is no model to read, so the command ends here.
            if (project == null) { return; }

            IModelingProject modelingProject = project as IModelingProject;

            var model = modelingProject.Store;

            string filename = "";
            // HandlerPackage sets filename through the out parameter, and that path is what gets
            // added below.
            UMLAnalyzer.HandlerPackage(model, out filename, model.Root.Name);

            var sln = dte.Solution;

            sln.AddFromFile(filename);
        }

        public void QueryStatus(IMenuCommand command)
        {
            // Shown and enabled everywhere, without checking the diagram or selection.
            command.Enabled = command.Visible = true;
        }

        public string Text
        {
            get { return "Generator CS By Mileren"; }
        }
    }
}

namespace EnvDTE
{
    using System;
    using System.Reflection;
    using System.Runtime.InteropServices;
    /// <summary>
    /// Declared for type equivalence with the COM interface of this GUID, holding only the member
    /// read above.
    /// </summary>
    [ComImport()]
    [DefaultMember("Name")]
    [Guid("0B48100A-473E-433C-AB8F-66B9739AB620")]
    [TypeIdentifier()]
    public interface ProjectItem
    {
        Project ContainingProject { [DispId(121)][return: MarshalAs(UnmanagedType.Interface)] get; }
    }
    [ComImport()]
    [Guid("26F6CC4B-7A48-4E4D-8AF5-9E960232E05F")]
    [DefaultMember("Item")]
    [TypeIdentifier()]
    public interface _Solution : System.Collections.IEnumerable
    {
        [DispId(16)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Project AddFromFile([MarshalAs(UnmanagedType.BStr)][In()] string FileName, [In()] bool Exclusive = false);
    }
}   

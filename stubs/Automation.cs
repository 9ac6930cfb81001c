// Stands in for Visual Studio: the automation objects (DTE, Document, ProjectItem, Project,
// Solution) that the extension walks, the service provider that hands out the DTE, and the
// diagram context and menu command that the host gives a command extension.
namespace VisualStudioStandIn
{
    using System;
    using System.Collections.Generic;
    using System.Reflection;
    using EnvDTE;
    using Microsoft.VisualStudio.ArchitectureTools.Extensibility;
    using Microsoft.VisualStudio.ArchitectureTools.Extensibility.Presentation;
    using Microsoft.VisualStudio.ArchitectureTools.Extensibility.Uml;
    using Microsoft.VisualStudio.Modeling.ExtensionEnablement;
    using Microsoft.VisualStudio.Shell;

    /// <summary>An automation object that answers only the members it is given, by member name.</summary>
    public class AutomationObject : DispatchProxy
    {
        private Dictionary<string, Func<object[], object>> members;

        protected override object Invoke(MethodInfo targetMethod, object[] args)
        {
            Func<object[], object> member;
            if (members.TryGetValue(targetMethod.Name, out member))
                return member(args);
            throw new NotImplementedException(targetMethod.Name + " is not answered by the Visual Studio stand-in.");
        }

        internal static T Create<T, TProxy>(Dictionary<string, Func<object[], object>> members) where TProxy : AutomationObject
        {
            T proxy = DispatchProxy.Create<T, TProxy>();
            ((AutomationObject)(object)proxy).members = members;
            return proxy;
        }
    }

    /// <summary>The project of a modeling project: an EnvDTE.Project that is also an IModelingProject.</summary>
    public class ModelingProjectObject : AutomationObject, IModelingProject
    {
        public IModelStore Store { get; internal set; }
    }

    public static class Automation
    {
        /// <summary>A modeling project over the given model store.</summary>
        public static Project CreateModelingProject(IModelStore store)
        {
            Project project = AutomationObject.Create<Project, ModelingProjectObject>(new Dictionary<string, Func<object[], object>>());
            ((ModelingProjectObject)(object)project).Store = store;
            return project;
        }

        /// <summary>
        /// A DTE whose active document's item belongs to containingProject (null for none), and
        /// whose solution puts every path that AddFromFile receives into addedFiles.
        /// </summary>
        public static DTE CreateDte(Project containingProject, List<string> addedFiles)
        {
            var item = AutomationObject.Create<ProjectItem, AutomationObject>(new Dictionary<string, Func<object[], object>>
            {
                { "get_ContainingProject", args => containingProject }
            });
            var document = AutomationObject.Create<Document, AutomationObject>(new Dictionary<string, Func<object[], object>>
            {
                { "get_ProjectItem", args => item }
            });
            var solution = AutomationObject.Create<Solution, AutomationObject>(new Dictionary<string, Func<object[], object>>
            {
                { "AddFromFile", args => AddFromFile(addedFiles, (string)args[0]) }
            });
            return AutomationObject.Create<DTE, AutomationObject>(new Dictionary<string, Func<object[], object>>
            {
                { "get_ActiveDocument", args => document },
                { "get_Solution", args => solution }
            });
        }

        private static Project AddFromFile(List<string> addedFiles, string fileName)
        {
            addedFiles.Add(fileName);
            return AutomationObject.Create<Project, AutomationObject>(new Dictionary<string, Func<object[], object>>
            {
                { "get_FullName", args => fileName }
            });
        }
    }

    /// <summary>Hands out the DTE, as Visual Studio's service provider does.</summary>
    public class HostServiceProvider : SVsServiceProvider
    {
        private readonly DTE dte;

        public HostServiceProvider(DTE dte) { this.dte = dte; }

        public object GetService(Type serviceType)
        {
            return serviceType == typeof(DTE) ? dte : null;
        }
    }

    public class DiagramContext : IDiagramContext { }

    public class MenuCommand : IMenuCommand
    {
        public bool Enabled { get; set; }
        public bool Visible { get; set; }
    }
}

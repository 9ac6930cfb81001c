// Stands in for Visual Studio: the modeling project, the model store and the command extension
// API that the extension is written against.
namespace Microsoft.VisualStudio.ArchitectureTools.Extensibility.Uml
{
    using System;
    using System.Collections.Generic;
    using Microsoft.VisualStudio.Uml.Classes;

    public interface IModelStore
    {
        IModel Root { get; }
        IEnumerable<T> AllInstances<T>() where T : class, IElement;
        IEnumerable<T> Instances<T>() where T : class, IElement;
    }

    /// <summary>Puts a command extension on class diagram menus.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ClassDesignerExtensionAttribute : Attribute { }
}

namespace Microsoft.VisualStudio.ArchitectureTools.Extensibility
{
    using Microsoft.VisualStudio.ArchitectureTools.Extensibility.Uml;

    public interface IModelingProject
    {
        IModelStore Store { get; }
    }
}

namespace Microsoft.VisualStudio.ArchitectureTools.Extensibility.Presentation
{
    public interface IDiagramContext { }
}

namespace Microsoft.VisualStudio.Modeling.ExtensionEnablement
{
    public interface IMenuCommand
    {
        bool Enabled { get; set; }
        bool Visible { get; set; }
    }

    public interface ICommandExtension
    {
        void Execute(IMenuCommand command);
        void QueryStatus(IMenuCommand command);
        string Text { get; }
    }
}

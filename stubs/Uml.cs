// Stands in for Visual Studio: the UML model interfaces that the extension reads, with only the
// members that it calls.
namespace Microsoft.VisualStudio.Uml.Classes
{
    using System.Collections.Generic;
    using Microsoft.VisualStudio.Uml.CommonBehaviors;

    public enum VisibilityKind { Public, Private, Protected, Package }

    public interface IElement
    {
        string Description { get; }
        IElement Owner { get; }
        IEnumerable<IElement> OwnedElements { get; }
    }

    public interface INamedElement : IElement
    {
        string Name { get; }
        VisibilityKind Visibility { get; }
        INamespace Namespace { get; }
    }

    public interface INamespace : INamedElement
    {
        IEnumerable<INamedElement> OwnedMembers { get; }
    }

    public interface IPackage : INamespace
    {
        IEnumerable<IPackage> NestedPackages { get; }
        IPackage NestingPackage { get; }
    }

    public interface IModel : IPackage { }

    public interface IType : INamedElement { }

    public interface IClass : IType, INamespace, IBehavioredClassifier
    {
        bool IsAbstract { get; }
        IEnumerable<IProperty> OwnedAttributes { get; }
        IEnumerable<IOperation> OwnedOperations { get; }
        IEnumerable<IGeneralization> Generalizations { get; }
    }

    public interface IInterface : IType, INamespace
    {
        IEnumerable<IProperty> OwnedAttributes { get; }
        IEnumerable<IOperation> OwnedOperations { get; }
    }

    public interface IEnumeration : IType, INamespace { }

    public interface IProperty : INamedElement
    {
        IType Type { get; }
    }

    public interface IOperation : INamedElement
    {
        bool IsStatic { get; }
        IType Type { get; }
    }

    public interface IParameter : INamedElement
    {
        IType Type { get; }
    }

    /// <summary>
    /// Visual Studio's IGeneralization has General and Specific ends; this stub gives only Target.
    /// </summary>
    public interface IGeneralization : IElement
    {
        IType Target { get; }
    }

    public interface IInterfaceRealization : IElement
    {
        IType Target { get; }
    }
}

namespace Microsoft.VisualStudio.Uml.CommonBehaviors
{
    using System.Collections.Generic;
    using Microsoft.VisualStudio.Uml.Classes;

    public interface IBehavioredClassifier : IType
    {
        IEnumerable<IInterfaceRealization> InterfaceRealizations { get; }
    }
}

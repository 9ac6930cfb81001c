// Stands in for Visual Studio: a small UML model behind the interfaces, built by adding each
// element to its owner, and the model store over its root.
namespace Microsoft.VisualStudio.Modeling
{
    using System.Collections.Generic;
    using System.Linq;
    using Microsoft.VisualStudio.Uml.Classes;

    public abstract class ElementBase : INamedElement
    {
        private readonly List<IElement> ownedElements = new List<IElement>();

        protected ElementBase(string name) { Name = name; }

        public string Name { get; set; }
        public string Description { get; set; }
        public VisibilityKind Visibility { get; set; }
        public IElement Owner { get; private set; }
        public IEnumerable<IElement> OwnedElements { get { return ownedElements; } }
        public INamespace Namespace { get { return Owner as INamespace; } }
        public IEnumerable<INamedElement> OwnedMembers { get { return ownedElements.OfType<INamedElement>(); } }

        /// <summary>Makes this element the owner of child and returns child.</summary>
        public T Add<T>(T child) where T : ElementBase
        {
            // Visual Studio's UML API creates elements through create methods on their owner; this
            // stub instead lets an element be built alone and then attached with Add.
            child.Owner = this;
            ownedElements.Add(child);
            return child;
        }
    }
}

namespace Microsoft.VisualStudio.Uml.Classes
{
    using System.Collections.Generic;
    using System.Linq;
    using Microsoft.VisualStudio.Modeling;

    public class Package : ElementBase, IPackage
    {
        public Package(string name) : base(name) { }
        public IEnumerable<IPackage> NestedPackages { get { return OwnedElements.OfType<IPackage>(); } }
        public IPackage NestingPackage { get { return Owner as IPackage; } }
    }

    public class Model : Package, IModel
    {
        public Model(string name) : base(name) { }
    }

    public class PrimitiveType : ElementBase, IType
    {
        public PrimitiveType(string name) : base(name) { }
    }

    public class Class : ElementBase, IClass
    {
        public Class(string name) : base(name) { }
        public bool IsAbstract { get; set; }
        public IEnumerable<IProperty> OwnedAttributes { get { return OwnedElements.OfType<IProperty>(); } }
        public IEnumerable<IOperation> OwnedOperations { get { return OwnedElements.OfType<IOperation>(); } }
        public IEnumerable<IGeneralization> Generalizations { get { return OwnedElements.OfType<IGeneralization>(); } }
        public IEnumerable<IInterfaceRealization> InterfaceRealizations { get { return OwnedElements.OfType<IInterfaceRealization>(); } }
    }

    public class Interface : ElementBase, IInterface
    {
        public Interface(string name) : base(name) { }
        public IEnumerable<IProperty> OwnedAttributes { get { return OwnedElements.OfType<IProperty>(); } }
        public IEnumerable<IOperation> OwnedOperations { get { return OwnedElements.OfType<IOperation>(); } }
    }

    public class Enumeration : ElementBase, IEnumeration
    {
        public Enumeration(string name) : base(name) { }
    }

    /// <summary>
    /// In Visual Studio a literal is an IEnumerationLiteral; in this stub it implements no UML
    /// interface of its own, only INamedElement through ElementBase.
    /// </summary>
    public class EnumerationLiteral : ElementBase
    {
        public EnumerationLiteral(string name) : base(name) { }
    }

    public class Property : ElementBase, IProperty
    {
        public Property(string name, IType type) : base(name) { Type = type; }
        public IType Type { get; set; }
    }

    /// <summary>An operation owns its parameters; Type is its return type, null for none.</summary>
    public class Operation : ElementBase, IOperation
    {
        public Operation(string name, IType type) : base(name) { Type = type; }
        public bool IsStatic { get; set; }
        public IType Type { get; set; }
    }

    public class Parameter : ElementBase, IParameter
    {
        public Parameter(string name, IType type) : base(name) { Type = type; }
        public IType Type { get; set; }
    }

    /// <summary>Owned by the specific class; Target is its general class.</summary>
    public class Generalization : ElementBase, IGeneralization
    {
        public Generalization(IType target) : base(null) { Target = target; }
        public IType Target { get; set; }
    }

    /// <summary>Owned by the implementing class; Target is the interface.</summary>
    public class InterfaceRealization : ElementBase, IInterfaceRealization
    {
        public InterfaceRealization(IType target) : base(null) { Target = target; }
        public IType Target { get; set; }
    }
}

namespace Microsoft.VisualStudio.Uml.Extensions
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Microsoft.VisualStudio.ArchitectureTools.Extensibility.Uml;
    using Microsoft.VisualStudio.Uml.Classes;

    public class ModelStore : IModelStore
    {
        public ModelStore(IModel root) { Root = root; }

        public IModel Root { get; private set; }

        /// <summary>Every element of the model, root included, that is a T or of a subtype of T.</summary>
        public IEnumerable<T> AllInstances<T>() where T : class, IElement
        {
            return Walk(Root).OfType<T>();
        }

        /// <summary>Only the elements whose own kind is T, not a subtype of it.</summary>
        public IEnumerable<T> Instances<T>() where T : class, IElement
        {
            return AllInstances<T>().Where(e => !e.GetType().GetInterfaces().Any(i => i != typeof(T) && typeof(T).IsAssignableFrom(i)));
        }

        private static IEnumerable<IElement> Walk(IElement element)
        {
            return new[] { element }.Concat(element.OwnedElements.SelectMany(Walk));
        }
    }
}

/*
 * Lists three kinds of model element: classes, interfaces and enumerations.
 */
using Microsoft.VisualStudio.Uml.Classes;

namespace TemplateHandler
{
    enum ElementKind
    {
        Class,
        Interface,
        Enumeration
    }
}

#pragma warning disable 1591
namespace TemplateHandler {
    using Microsoft.VisualStudio.Uml.Classes;
    using System.Linq;
    
    /// <summary>
    /// Class to produce the template output
    /// </summary>
    
    #line 1 "E:\新建文件夹\ClassCreator\TemplateHandler\TemplateEnumeration.tt"
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.TextTemplating", "10.0.0.0")]
    public class TemplateEnumeration : CommonTemplate {
        #line hidden
        /// <summary>
        /// Create the template output
        /// </summary>
        public override string TransformText() {
            // Emits the using directives and the namespace keyword; the namespace name is the one
            // handed to the constructor, not read from the model.
            this.Write("using System;\r\nusing System.Collections.Generic;\r\nusing System.Linq;\r\nusing S" +
                    "ystem.Text;\r\nnamespace ");
            
            #line 13 "E:\新建文件夹\ClassCreator\TemplateHandler\TemplateEnumeration.tt"
 this.Write(this.ToStringHelper.ToStringWithCulture(enumerationModel));
            
            #line default
            #line hidden
            this.Write("\r\n");
            this.Write("\t");
            this.Write("{\r\n");
            
            #line 15 "E:\新建文件夹\ClassCreator\TemplateHandler\TemplateEnumeration.tt"
// The enumeration's own description is rendered by HandleNote with the "enumeration" tag before
// the enum keyword, so it lands above the declaration.
Write(this.ToStringHelper.ToStringWithCulture(HandleNote(this.enumeration.Description, "enumeration")));
            
            #line default
            #line hidden
            this.Write("\r\n\t");
            this.Write("enum ");
            
            #line 16 "E:\新建文件夹\ClassCreator\TemplateHandler\TemplateEnumeration.tt"
Write(this.ToStringHelper.ToStringWithCulture(this.enumeration.Name));
            
            #line default
            #line hidden
            this.Write("\r\n\t");
            this.Write("{\r\n");
            
            #line 17 "E:\新建文件夹\ClassCreator\TemplateHandler\TemplateEnumeration.tt"
// Only the owned elements that are literals are written; any other kind of owned element is skipped.
foreach(EnumerationLiteral literal in this.enumeration.OwnedElements.OfType<EnumerationLiteral>()) {
            
            #line default
            #line hidden
            
            #line 18 "E:\新建文件夹\ClassCreator\TemplateHandler\TemplateEnumeration.tt"
// Each literal's description is written before its name, so the note sits directly above the value
// it describes.
Write(this.ToStringHelper.ToStringWithCulture(HandleNote(literal.Description, "enumerationValue")));
            
            #line default
            #line hidden
            this.Write("\t");
            this.Write("\t");
            
            #line 19 "E:\新建文件夹\ClassCreator\TemplateHandler\TemplateEnumeration.tt"
Write(this.ToStringHelper.ToStringWithCulture(literal.Name));
            
            #line default
            #line hidden
            this.Write(" ");
            
            #line 19 "E:\新建文件夹\ClassCreator\TemplateHandler\TemplateEnumeration.tt"
// EnumerationLastChar receives both the enumeration and the current literal, so the text after
// each name can differ for the final literal.
Write(this.ToStringHelper.ToStringWithCulture(EnumerationLastChar(this.enumeration,literal)));
            
            #line default
            #line hidden
            this.Write("\r\n");
            
            #line 20 "E:\新建文件夹\ClassCreator\TemplateHandler\TemplateEnumeration.tt"
}
            
            #line default
            #line hidden
            this.Write("\t");
            this.Write("}\r\n}");
            // GenerationEnvironment keeps everything written so far, so each further call appends
            // to the earlier output unless it is cleared first.
            return this.GenerationEnvironment.ToString();
        }
        
        #line 23 "E:\新建文件夹\ClassCreator\TemplateHandler\TemplateEnumeration.tt"
        
			IEnumeration enumeration;
			string enumerationModel;
            /// <summary>
            /// The enumeration and the namespace text are fixed at construction, so one instance
            /// renders exactly one enum.
            /// </summary>
            public TemplateEnumeration(IEnumeration enumeration, string enumerationModel)
            {
                this.enumeration = enumeration;
                this.enumerationModel = enumerationModel;
            }

        
        #line default
        #line hidden
    }
}
#pragma warning restore 1591

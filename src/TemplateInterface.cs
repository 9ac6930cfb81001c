using System;
using Microsoft.VisualStudio.Uml.Classes;
using System.CodeDom.Compiler;

namespace TemplateHandler
{
 /// <summary>
 /// 接口代码模板（说明，属性，方法签名）
 /// </summary>
 [GeneratedCodeAttribute("Microsoft.VisualStudio.TextTemplating", "10.0.0.0")]
 public class TemplateInterface : CommonTemplate
 {
  private IInterface interfaceHelper;
  private string interfaceModel;
  public override string TransformText()
  {
   this.Write("using System;\r\nusing System.Collections.Generic;\r\nusing System.Linq;\r\nusing System.Text;" +
    "\r\n");
   this.Write("\r\nnamespace ");
   this.Write(this.ToStringHelper.ToStringWithCulture(this.interfaceModel));
   this.Write("\r\n{");
   this.Write(this.ToStringHelper.ToStringWithCulture(HandleNote(interfaceHelper.Description, "class")));
   this.Write("\r\n\t");
   this.Write(this.ToStringHelper.ToStringWithCulture(ModifyAuthority(interfaceHelper.Visibility.ToString())));
   this.Write(" interface ");
   this.Write(this.ToStringHelper.ToStringWithCulture(GetNewName(interfaceHelper.Name)));
   this.Write("\r\n\t{\r\n");
   foreach (IProperty property in interfaceHelper.OwnedAttributes)
   {
    this.Write(this.ToStringHelper.ToStringWithCulture(HandleNote(property.Description, "property")));
    this.Write("\t\t");
    this.Write(this.ToStringHelper.ToStringWithCulture(HandlerStyle(property.Type)));
    this.Write(" ");
    this.Write(this.ToStringHelper.ToStringWithCulture(property.Name));
    this.Write(" { get; set; }\r\n");
   }
   foreach (IOperation operation in interfaceHelper.OwnedOperations)
   {
    this.Write(" \r\n");
    this.Write(this.ToStringHelper.ToStringWithCulture(HandlerAnnotation(operation)));
    this.Write("\r\n\t\t");
    this.Write(this.ToStringHelper.ToStringWithCulture(operation.Type == null ? "void" : GetStyle(operation.Type.Name)));
    this.Write(" ");
    this.Write(this.ToStringHelper.ToStringWithCulture(operation.Name));
    this.Write("(");
    this.Write(this.ToStringHelper.ToStringWithCulture(HandlerOperationParameters(operation)));
    this.Write(");\r\n");
   }
   this.Write("\t}\r\n}\r\n\r\n");
   return this.GenerationEnvironment.ToString();
  }

  public TemplateInterface(IInterface interfaceHelper, string interfaceModel)
  {
   this.interfaceHelper = interfaceHelper;
   this.interfaceModel = interfaceModel;
  }
 }
}

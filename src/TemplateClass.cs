using System;
using Microsoft.VisualStudio.Uml.Classes;
using Microsoft.VisualStudio.Uml.CommonBehaviors;
using System.CodeDom.Compiler;

namespace TemplateHandler
{
 /// <summary>
 /// 类相关代码模板部分（说明，属性，方法）
 /// </summary>
 [GeneratedCodeAttribute("Microsoft.VisualStudio.TextTemplating", "10.0.0.0")]
 public class TemplateClass : CommonTemplate
 {
 
  private IClass classHelper;
  private string classModel;
  private string fatherName;
  private string packRef;
  public override string TransformText()
     {
   this.Write("using System;\r\nusing System.Collections.Generic;\r\nusing System.Linq;\r\nusing System.Text;" +
    "\r\n");
   this.Write(this.ToStringHelper.ToStringWithCulture(this.packRef));
   this.Write("\r\nnamespace ");
   this.Write(this.ToStringHelper.ToStringWithCulture(this.classModel));
   this.Write("\r\n{");
   this.Write(this.ToStringHelper.ToStringWithCulture(HandleNote(classHelper.Description,"class")));
   this.Write("\r\n");
   this.Write("\t");
   this.Write(this.ToStringHelper.ToStringWithCulture(ModifyAuthority(classHelper.Visibility.ToString())));
   this.Write(" ");
   this.Write(this.ToStringHelper.ToStringWithCulture(JudgeAbstract(classHelper.IsAbstract)));
   this.Write("class ");
   this.Write(this.ToStringHelper.ToStringWithCulture(GetNewName(classHelper.Name)));
   
   this.Write(" ");
        
   if (fatherName == "") { } else {
   this.Write(": ");
   this.Write(this.ToStringHelper.ToStringWithCulture(fatherName));
   }
   this.Write("\r\n");
   this.Write("\t");
   this.Write("{\r\n");
          foreach (IProperty property in classHelper.OwnedAttributes)
          {
   this.Write(this.ToStringHelper.ToStringWithCulture(HandleNote(property.Description,"property")));
this.Write("\t");
this.Write("\t");
this.Write(this.ToStringHelper.ToStringWithCulture(ModifyAuthority(property.Visibility.ToString())));
this.Write(" ");
this.Write(this.ToStringHelper.ToStringWithCulture(HandlerStyle(property.Type)));
this.Write(" ");
WritePropertyName(property.Name);
this.Write("\t{\r\n");
this.Write("\t");
this.Write("\t");
this.Write("\t");
this.Write("set;");
this.Write("\r\n");
this.Write("\t");
this.Write("\t");
this.Write("\t");
this.Write("get;\r\n");
this.Write("\t");
this.Write("\t}");
this.Write("\r\n");
          }
          foreach (IOperation operation in classHelper.OwnedOperations)
          {
              string operatorStr = "";
              string static_status = JudgeStatic(operation.IsStatic);
              string operationMethod = HandlerAnnotation(operation);
              if (operation.OwnedElements != null)
              {
                  operatorStr = HandlerOperationParameters(operation);
              
              }
   this.Write(" \r\n");
   this.Write(this.ToStringHelper.ToStringWithCulture(operationMethod));
   this.Write("\r\n");
this.Write("\t");
this.Write("\t");
this.Write(this.ToStringHelper.ToStringWithCulture(ModifyAuthority(operation.Visibility.ToString())));
this.Write(this.ToStringHelper.ToStringWithCulture(static_status));
this.Write(" ");
this.Write(this.ToStringHelper.ToStringWithCulture(operation.Type == null ? "void" : GetStyle(operation.Type.Name)));
this.Write(" ");
this.Write(this.ToStringHelper.ToStringWithCulture(operation.Name));
this.Write("(");
this.Write(this.ToStringHelper.ToStringWithCulture(operatorStr));
this.Write(")");
this.Write("\r\n");
this.Write("\t");
this.Write("\t");
this.Write("{\r\n");
this.Write("\t");
this.Write("\t");
this.Write("\t");
this.Write("throw new NotImplementedException();\t\t\r\n");
this.Write("\t");
this.Write("\t");
this.Write("}\r\n");
          }
   this.Write("\t");
   this.Write("}\r\n}\r\n\r\n");
   return this.GenerationEnvironment.ToString();
        }
        
public TemplateClass(IClass classHelper,string classModel,string fatherName,string packRef)
        {
            this.classHelper= classHelper;
            this.classModel = classModel;
            this.fatherName = fatherName;
            this.packRef = packRef;
        }
    }
}

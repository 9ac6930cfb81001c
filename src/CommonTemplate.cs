/*
 * Base class for the text templates: a derived TransformText appends pieces through Write into one
 * shared StringBuilder and returns its contents, and the helpers turn UML model values into C#
 * text (modifiers, type names, identifiers, doc comments, parameter lists). Nothing here clears
 * the buffer, so text from every Write on an instance stays in it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Microsoft.VisualStudio.Uml.Classes;

namespace TemplateHandler
{
    /// <summary>
    /// 模板基类：文本模板成员与模板共用的转换方法
    /// </summary>
    public abstract class CommonTemplate
    {
        /// <summary>
        /// The only buffer: Write appends to it and GenerationEnvironment exposes the same instance
        /// to derived templates.
        /// </summary>
        private readonly StringBuilder generationEnvironment = new StringBuilder();
        private readonly ToStringInstanceHelper toStringHelper = new ToStringInstanceHelper();

        /// <summary>
        /// 已生成的文本
        /// </summary>
        protected StringBuilder GenerationEnvironment { get { return generationEnvironment; } }

        public ToStringInstanceHelper ToStringHelper { get { return toStringHelper; } }

        public abstract string TransformText();

        public void Write(string textToAppend)
        {
            generationEnvironment.Append(textToAppend);
        }

        public class ToStringInstanceHelper
        {
            public string ToStringWithCulture(object objectToConvert)
            {
                // Invariant culture makes numbers format the same on any machine; a null object
                // gives an empty string.
                return Convert.ToString(objectToConvert, CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// 生成说明注释：class一个制表符且以换行开头；enumeration一个制表符；property与enumerationValue两个制表符且以换行结尾
        /// </summary>
        protected string HandleNote(string description, string kind)
        {
            // A null or empty description yields no comment at all.
            if (string.IsNullOrEmpty(description))
                return "";
            // For "class" with description "A" this gives "\r\n\t/// <summary>\r\n\t/// A\r\n\t///
            // </summary>". Any kind other than "class" or "enumeration", "property" included,
            // falls to the last branch.
            if (kind == "class")
                return "\r\n" + Summary("\t", description);
            if (kind == "enumeration")
                return Summary("\t", description);
            return Summary("\t\t", description) + "\r\n";
        }

        private static string Summary(string tabs, string description)
        {
            // Splitting on '\n' and trimming '\r' handles both CRLF and LF text: "a\r\nb" becomes
            // the two lines "\t/// a" and "\t/// b".
            var lines = description.Split('\n').Select(line => tabs + "/// " + line.TrimEnd('\r'));
            return tabs + "/// <summary>\r\n" + string.Join("\r\n", lines) + "\r\n" + tabs + "/// </summary>";
        }

        /// <summary>
        /// 可见性转为C#修饰符
        /// </summary>
        protected string ModifyAuthority(string visibility)
        {
            // Package becomes "internal"; Public, Private and Protected are just lower-cased to
            // "public", "private" and "protected".
            return visibility == "Package" ? "internal" : visibility.ToLower();
        }

        protected string JudgeAbstract(bool isAbstract)
        {
            // The space follows "abstract" here but precedes "static" in JudgeStatic, so callers
            // must place the two accordingly.
            return isAbstract ? "abstract " : "";
        }

        protected string JudgeStatic(bool isStatic)
        {
            return isStatic ? " static" : "";
        }

        /// <summary>
        /// 去掉C#标识符不能包含的字符（如空格）
        /// </summary>
        protected string GetNewName(string name)
        {
            // "Order Line" becomes "OrderLine". A name made only of other characters becomes an
            // empty string, a leading digit is kept, and a null name throws.
            return new string(name.Where(c => char.IsLetterOrDigit(c) || c == '_').ToArray());
        }

        /// <summary>
        /// UML基本类型名转为C#类型名，其他类型名不变
        /// </summary>
        protected string GetStyle(string typeName)
        {
            string style;
            // "Integer" gives "int", while a model type such as "Order" is returned unchanged.
            return UMLHelper.NormalStyles.TryGetValue(typeName, out style) ? style : typeName;
        }

        protected string HandlerStyle(IType type)
        {
            // An untyped element becomes "object"; an untyped operation's return type is handled
            // elsewhere, as "void".
            return type == null ? "object" : GetStyle(type.Name);
        }

        /// <summary>
        /// 写出属性名并换行，其后的"\t{"与属性对齐
        /// </summary>
        protected void WritePropertyName(string name)
        {
            Write(name + "\r\n\t");
        }

        /// <summary>
        /// 方法的说明与参数注释
        /// </summary>
        protected string HandlerAnnotation(IOperation operation)
        {
            var lines = new List<string>();
            if (!string.IsNullOrEmpty(operation.Description))
                lines.Add(Summary("\t\t", operation.Description));
            // Every parameter gets a param line, even with no description. Lines are joined by
            // CRLF with no trailing newline, so an operation with neither a description nor
            // parameters gives "".
            foreach (IParameter parameter in operation.OwnedElements.OfType<IParameter>())
                lines.Add(string.Format("\t\t/// <param name=\"{0}\">{1}</param>", parameter.Name, parameter.Description));
            return string.Join("\r\n", lines);
        }

        /// <summary>
        /// 方法参数列表，如 "int a, string b"
        /// </summary>
        protected string HandlerOperationParameters(IOperation operation)
        {
            // For Charge in the example model this gives "Order order"; parameter names are not
            // passed through GetNewName.
            return string.Join(", ", operation.OwnedElements.OfType<IParameter>().Select(p => HandlerStyle(p.Type) + " " + p.Name));
        }

        /// <summary>
        /// 枚举值后的逗号，最后一个值之后为空
        /// </summary>
        protected string EnumerationLastChar(IEnumeration enumeration, IElement literal)
        {
            // Compared against the enumeration's very last owned element of any kind: for Status,
            // owning Active then Dormant, Active gets "," and Dormant gets "".
            return enumeration.OwnedElements.Last() == literal ? "" : ",";
        }
    }
}

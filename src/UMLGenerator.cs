using Microsoft.VisualStudio.Uml.Classes;
using Microsoft.VisualStudio.Uml.CommonBehaviors;
using System;
using Microsoft.VisualStudio.ArchitectureTools.Extensibility.Uml;
using System.IO;
using VSLangProj;

namespace TemplateHandler
{
    class UMLGenerator
    {
  
        #region 解析UML图

        /// <summary>
        /// 解析UML类图
        /// </summary>
        public static void HandlerClass(IModelStore store, string path, string dirName)
        {
            foreach (IClass umlClass in store.AllInstances<IClass>())
            {
                // Only classes directly under the model root are handled here. Classes inside
                // packages are generated through CreateFile.
                if (umlClass.Owner.Owner == null)
                {
                    string refPacks = UMLAnalyzer.GetRef(umlClass, store);
                    string s;
                    TemplateClass classTemplate = new TemplateClass(umlClass, store.Root.Name, UMLAnalyzer.HandleInherit(umlClass, out s), refPacks + s);
                    // Top-level files are written into the project folder, so path serves as both
                    // arguments, and inPackage false adds them to the project without a package
                    // subfolder.
                    GeneratorCSFile(path, path, dirName, umlClass.Name, classTemplate.TransformText(),false);

                }
            }
        }

        /// <summary>
        /// 解析UML接口
        /// </summary>
        public static void HandleInterface(IModelStore store, string path, string dirName)
        {
            foreach (IInterface umlInterface in store.AllInstances<IInterface>())
            {
                if (umlInterface.Owner.Owner == null)
                {
                    TemplateInterface interfaceTemplate = new TemplateInterface(umlInterface, store.Root.Name);
                    GeneratorCSFile(path, path, dirName, umlInterface.Name, interfaceTemplate.TransformText(),false);
                }
            }
        }

        /// <summary>
        /// 解析枚举类型
        /// </summary>
        public static void HandleEnumeration(IModelStore store, string path, string dirName)
        {
            foreach (IEnumeration umlEnum in store.AllInstances<IEnumeration>())
            {
                if (umlEnum.Owner.Owner == null)
                {
                    TemplateEnumeration templateEnum = new TemplateEnumeration(umlEnum, store.Root.Name);
                    GeneratorCSFile(path, path, dirName, umlEnum.Name, templateEnum.TransformText(),false);
                }
            }
        }

        #endregion

        /// <summary>
        /// 生成cs文件并加入工程文件
        /// </summary>
        /// <param name="slnPath">工程路径</param>
        /// <param name="packageNamePath">包路径</param>
        /// <param name="dirName">文件夹名</param>
        /// <param name="fileName">文件（类，接口，枚举）名</param>
        /// <param name="generatedText">生成文本</param>
        /// <param name="inPackage">是否位于包内</param>
        public static void GeneratorCSFile(string slnPath,string packageNamePath, string dirName, string fileName, string generatedText,bool inPackage)
        {
            // With inPackage set, the file goes into the package folder and the project entry takes
            // its folder path relative to the project. Otherwise the file sits in the project folder
            // and is added by its name alone.
            if (inPackage)
            {
                File.WriteAllText(string.Format(@"{0}\{1}.cs", packageNamePath, fileName), generatedText);
               UMLHelper.UpdateProjectFile(slnPath, "", string.Format(@"{0}\{1}",UMLHelper.RelativePackagePath(packageNamePath, dirName),fileName));
            }
           else
           {
               File.WriteAllText(string.Format(@"{0}\{1}.cs", slnPath, fileName), generatedText);
               UMLHelper.UpdateProjectFile(slnPath, dirName, fileName);
           }
        }
        /// <summary>
        /// 按包生成相应的cs文件
        /// </summary>
        /// <param name="package">包</param>
        /// <param name="packageNamePath">路径</param>
        public static void CreateFile(IPackage package, string packageNamePath,string slnPath,string dirName,string rootName,IModelStore store)
        {
            foreach (INamedElement element in package.OwnedMembers)
            {
                // Element kind is matched on the runtime type name, so it relies on the model's
                // concrete class names equalling the ElementKind member names.
                string elementStyle = element.GetType().Name;
                if (elementStyle == ElementKind.Class.ToString())
                {
                    var refPacks = UMLAnalyzer.GetRef((IClass)element, store);
                    string s;
                    // The namespace is the root name followed by the package folder path relative
                    // to the project, with backslashes turned into dots.
                    TemplateClass classTemplate = new TemplateClass((IClass)element, rootName+"."+UMLHelper.RelativePackagePath(packageNamePath,dirName).Replace("\\","."), UMLAnalyzer.HandleInherit((IClass)element, out s), refPacks + s);
                    GeneratorCSFile(slnPath, packageNamePath, dirName, element.Name, classTemplate.TransformText(),true);
                }
                else if (elementStyle == ElementKind.Interface.ToString())
                {
                    TemplateInterface interfaceTemplate = new TemplateInterface((IInterface)element, rootName + "." + UMLHelper.RelativePackagePath(packageNamePath, dirName).Replace("\\", "."));
                    GeneratorCSFile(slnPath,packageNamePath, dirName, element.Name, interfaceTemplate.TransformText(),true);
                }
                else if (elementStyle == ElementKind.Enumeration.ToString())
                {
                    TemplateEnumeration templateEnum = new TemplateEnumeration((IEnumeration)element, rootName + "." + UMLHelper.RelativePackagePath(packageNamePath, dirName).Replace("\\", "."));
                    GeneratorCSFile(slnPath, packageNamePath, dirName, element.Name, templateEnum.TransformText(),true);
                }
            }
        }
    }
   
}

/*
 * Turns a UML model store into a generated C# class library on disk. HandlerPackage creates the
 * project, its csproj and AssemblyInfo, then hands packages to RecursionPack, which mirrors
 * package nesting as folders and has UMLGenerator write each package's classes, interfaces and
 * enumerations. Elements outside packages are generated last. GetRef with GetRefStr, and
 * HandleInherit with HandlerPackageRef, build the using directives and base list that
 * TemplateClass writes into each class file.
 */
using Microsoft.VisualStudio.Uml.Classes;
using Microsoft.VisualStudio.Uml.CommonBehaviors;
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using Microsoft.VisualStudio.ArchitectureTools.Extensibility.Uml;
using VSLangProj;
using Microsoft.VisualStudio.Uml.Extensions;
namespace TemplateHandler
{
    /// <summary>
    /// 将Uml处理成对应的Template
    /// </summary>
    public class UMLAnalyzer
    {
        #region 解析UML图
        /// <summary>
        /// Base folder under which the class library project folder is created. HandlerPackage
        /// builds every project path from it.
        /// </summary>
        private const string slnName = @"C:\Users\devuser\Documents\Visual Studio 2010\Projects\";

        /// <summary>
        /// 递归包处理
        /// </summary>
        /// <param name="package">包元素</param>
        /// <param name="path">路径</param>
        public static void RecursionPack(IPackage package, string path, string slnPath, string dirName, string rootName, IModelStore store)
        {
            if (package != null)
            {
                // The folder path grows by one package name per level, so the folder tree on disk
                // follows the package nesting.
                var packageName = path + @"\" + package.Name;
                // The folder must exist before CreateFile writes the package's .cs files into it.
                Directory.CreateDirectory(packageName);
                UMLGenerator.CreateFile(package, packageName, slnPath, dirName, rootName, store);
                if (package.NestedPackages.Count() != 0)
                { 
                    // Each nested package gets the new folder as its parent path, so its files
                    // land one level deeper.
                    foreach (IPackage nestPackage in package.NestedPackages)
                        RecursionPack(nestPackage, packageName, slnPath, dirName,rootName, store);
                }
                
            }
        }

        /// <summary>
        /// 获得引用的包名
        /// </summary>
        /// <param name="umlClass">类</param>
        public static string GetRef(IClass umlClass, IModelStore store)
        {
            string packName="";
            List<string> packAddressList = new List<string>();
            // Using directives come only from operation parameter types; property types and return
            // types add none here.
            foreach (IOperation operation in umlClass.OwnedOperations)
            {
                if (operation.OwnedElements != null)
                {
                    foreach (IParameter parameter in operation.OwnedElements.OfType<IParameter>())
                    {
                        // Only the operation's parameters are read. A parameter with no type gives an
                        // empty name.
                        string typeName = parameter.Type == null ? "" : parameter.Type.Name;
                        // Only types that IsNormalStyle rejects are looked up among the model's
                        // classes.
                        if (!UMLHelper.IsNormalStyle(typeName))
                        {
                            // Every package in the store is searched. A directive found more than
                            // once is kept once by the Contains check below.
                            foreach (IPackage package in store.AllInstances<IPackage>())
                            {
                                string addressStr = GetRefStr(package, typeName, "Package");
                                if (addressStr != "")
                                {
                                    // GetRefStr returns names from innermost to outermost, each
                                    // followed by a dot. For class Order in package Sales inside
                                    // Shop inside model Root, this gives "Sales.Shop.Root." and
                                    // the trailing dot is removed here.
                                    addressStr = addressStr.Remove(addressStr.Length - 1);
                                    var pathArr = addressStr.Split('.');
                                    string packageStr = "";
                                    // Walking the parts backwards puts the outermost name first,
                                    // with dots between the parts: "Sales.Shop.Root" becomes
                                    // "Root.Shop.Sales".
                                    for (int i = pathArr.Length - 1; i >= 0; i--)
                                    {
                                        packageStr += i == 0 ? pathArr[i] : string.Format("{0}.", pathArr[i]);
                                    }
                                    if (!packAddressList.Contains(packageStr))
                                        packAddressList.Add(packageStr);
                                }

                            }
                        }
                    }
                }
            }
            foreach (var addr in packAddressList)
                packName += string.Format("using {0};{1}", addr, Environment.NewLine);
            return packName;
        }
        /// <summary>
        /// Returns the dotted path, from innermost to outermost with a trailing dot, of the package
        /// that holds a class named paramType. It returns an empty string when no class of that
        /// name is found.
        /// </summary>
        protected static string GetRefStr(IPackage package, string paramType, string isPackage)
        {
            string reStr = ""; bool flag = true;
            foreach (IElement pa in package.OwnedMembers)
            {
                if (pa is IClass)
                {
                    if (((IClass)pa).Name == paramType)
                    {
                        string addrStr = "";
                        addrStr += package.Name + ".";
                        INamespace upPackageName = package.Namespace;
                        // "NotPackage" stops before the outermost namespace, so the model root is
                        // left out. Any other value walks up to the root and includes it.
                        if (isPackage == "NotPackage")
                        {
                            while (upPackageName.Namespace != null)
                            {
                                addrStr += upPackageName.Name + ".";

                                upPackageName = upPackageName.Namespace;
                            }
                        }
                        else
                        {
                            while (upPackageName != null)
                            {
                                addrStr += upPackageName.Name + ".";
                                upPackageName = upPackageName.Namespace;
                            }
                        }
                        flag = false;
                        reStr = addrStr;
                        break;
                    }
                }
            }
            // When no class in this package matches, the search moves on to its nested packages.
            if (flag)
            {
                if (package.NestedPackages.Count() > 0)
                {
                    foreach (IPackage nestedPackage in package.NestedPackages)
                    {
                        reStr = GetRefStr(nestedPackage, paramType, isPackage);
                    }
                }
            }
            return reStr;
        }
        #endregion

        #region 解析命名空间

        /// <summary>
        /// 遍历包
        /// </summary>
        /// <param name="store">存放UML容器</param>
        /// <param name="fullPath">该类库全路径</param>
        public static void HandlerPackage(IModelStore store, out string fullPath,string rootName)
        {
            //创建工程文件
            var projectName = UMLHelper.CreateClassLibrary(slnName, rootName);
            // The csproj path is returned to the caller and also passed down as slnPath, so every
            // generated file is added to this project.
            fullPath = string.Format(@"{0}\{1}\{1}.csproj", slnName, projectName);
            Guid projectGuid;
            UMLHelper.WriteCsprojFile(slnName, projectName, UMLHelper.CreateCsprojFile(projectName, out projectGuid));

            //创建cs文件夹
            UMLHelper.CreateDirectoryAssembly(slnName + projectName);

            //创建AssemblyInfo文件
            UMLHelper.CreateAssemblyInfo(string.Format(@"{0}\{1}\Properties\AssemblyInfo.cs", slnName, projectName), UMLHelper.CombineAssemblyInfoStr(projectName));
          
            // Package folders are created directly under the project folder.
            string packageNamePath = string.Format(@"{0}\{1}", slnName, projectName); //包所在的路径

            foreach (var package in store.Instances<IPackage>())
            {
                // Only packages whose parent has no parent of its own start the recursion. Deeper
                // packages are reached through RecursionPack.
                if (package.NestingPackage.NestingPackage == null)
                {
                    RecursionPack(package, packageNamePath, fullPath, projectName,rootName, store);
                }
            }

            // Classes, interfaces and enumerations whose owner has no owner are generated into the
            // project folder itself, after the package trees are done.
            UMLGenerator.HandlerClass(store, packageNamePath, projectName);
            UMLGenerator.HandleInterface(store, packageNamePath, projectName);
            UMLGenerator.HandleEnumeration(store, packageNamePath, projectName);
        }

        /// <summary>
        /// 处理包引用
        /// </summary>
        /// <param name="fatherType">父基类</param>
        /// <returns></returns>
        protected static string HandlerPackageRef(IType fatherType)
        {

            string refPackageAddr = "";
            string packageAddressName = "using ";
            // The loop runs until one step past the outermost namespace, so every enclosing name is
            // collected.
            INamespace packageName = fatherType.Namespace;
            while (packageName != null)
            {
                refPackageAddr += packageName.Name + ",";
                packageName = packageName.Namespace;
            }
            // The trailing comma leaves an empty last element, so the loop starts at Length - 2.
            // For a type in B inside A inside Root, "B,A,Root," gives "using Root.A.B;".
            string[] packageArr = refPackageAddr.Split(',');
            for (int i = packageArr.Length - 2; i >= 0; i--)
            {
                // The innermost name, at index 0, is written last and closes the directive with a
                // semicolon. Every other name is followed by a dot.
                packageAddressName += i == 0 ? packageArr[i] + ";" : packageArr[i] + ".";
            }
            // A type with no enclosing namespace would give a bare "using ", so an empty string
            // is returned in its place.
            if (packageAddressName == "using ")
                packageAddressName = "";
            return packageAddressName;
        }

        #endregion

        /// <summary>
        /// 判断继承关系
        /// </summary>
        /// <param name="umlClass">类</param>
        /// <param name="s">引用包字符串</param>
        /// <returns></returns>
        public static string HandleInherit(IClass umlClass, out string s)
        {
            s = "";
            // The namespaces of the base class and of each interface are imported once each, and
            // the caller receives them through s.
            var parents = umlClass.Generalizations.Take(1).Select(g => g.Target).Concat(umlClass.InterfaceRealizations.Select(r => r.Target));
            foreach (string parentRef in parents.Select(HandlerPackageRef).Distinct())
                s += parentRef + Environment.NewLine;
            string inheritStr = "";
            // Only the first generalization is used, so the base class name always comes first,
            // before any interface.
            if (umlClass.Generalizations.Count() != 0)
                inheritStr += umlClass.Generalizations.FirstOrDefault().Target.Name;

            if (umlClass.InterfaceRealizations.FirstOrDefault() != null)
            {
                // Interfaces follow, separated by ", ". With base Animal and interfaces IRun and
                // ISwim, the result is "Animal, IRun, ISwim". With no base class, the first
                // interface takes no leading comma.
                for (var i = 0; i < umlClass.InterfaceRealizations.Count(); i++)
                    inheritStr += inheritStr == "" ? umlClass.InterfaceRealizations.ElementAt(i).Target.Name : ", " + umlClass.InterfaceRealizations.ElementAt(i).Target.Name;
            }
            // An empty result means TemplateClass writes no colon after the class name.
            return inheritStr;
        }

    }
}

/*
 * Static helpers that lay out a generated class library on disk: they create the project folder,
 * build and write the .csproj text with a fresh GUID, make the Properties folder and AssemblyInfo
 * file, and append Compile entries to the project file. They also hold the UML-to-C# type map that
 * the templates read. Paths are joined with literal backslashes. UpdateProjectFile needs a project
 * file that already holds a Compile element, which the text from CreateCsprojFile provides through
 * its AssemblyInfo entry.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace TemplateHandler
{
    /// <summary>
    /// 工程文件、AssemblyInfo与路径的辅助方法
    /// </summary>
    static class UMLHelper
    {
        /// <summary>
        /// UML基本类型对应的C#类型
        /// </summary>
        internal static readonly Dictionary<string, string> NormalStyles = new Dictionary<string, string>
        {
            { "Boolean", "bool" }, { "Integer", "int" }, { "String", "string" }, { "UnlimitedNatural", "int" }
        };

        /// <summary>
        /// 是否为无需引用的类型（空或UML基本类型）
        /// </summary>
        public static bool IsNormalStyle(string typeName)
        {
            // "" and "Integer" give true and "Order" gives false; a null name throws from
            // ContainsKey.
            return typeName == "" || NormalStyles.ContainsKey(typeName);
        }

        /// <summary>
        /// 创建工程文件夹，返回工程名
        /// </summary>
        public static string CreateClassLibrary(string slnName, string rootName)
        {
            // The two names are concatenated with no separator, so slnName must end with one.
            // Creating a folder that already exists does nothing.
            Directory.CreateDirectory(slnName + rootName);
            return rootName;
        }

        /// <summary>
        /// 生成VS2010类库工程文件文本
        /// </summary>
        public static string CreateCsprojFile(string projectName, out Guid projectGuid)
        {
            // A new GUID on each call, handed back through projectGuid. In the format string
            // "{{{1}}}" writes braces around it, so it becomes "{" plus the upper-case GUID plus
            // "}".
            projectGuid = Guid.NewGuid();
            return string.Format(@"<?xml version=""1.0"" encoding=""utf-8""?>
<Project ToolsVersion=""4.0"" DefaultTargets=""Build"" xmlns=""http://schemas.microsoft.com/developer/msbuild/2003"">
  <PropertyGroup>
    <Configuration Condition="" '$(Configuration)' == '' "">Debug</Configuration>
    <Platform Condition="" '$(Platform)' == '' "">AnyCPU</Platform>
    <ProjectGuid>{{{1}}}</ProjectGuid>
    <OutputType>Library</OutputType>
    <RootNamespace>{0}</RootNamespace>
    <AssemblyName>{0}</AssemblyName>
    <TargetFrameworkVersion>v4.0</TargetFrameworkVersion>
    <OutputPath>bin\$(Configuration)\</OutputPath>
  </PropertyGroup>
  <ItemGroup>
    <Reference Include=""System"" />
    <Reference Include=""System.Core"" />
    <Reference Include=""System.Xml"" />
  </ItemGroup>
  <ItemGroup>
    <Compile Include=""Properties\AssemblyInfo.cs"" />
  </ItemGroup>
  <Import Project=""$(MSBuildToolsPath)\Microsoft.CSharp.targets"" />
</Project>
", projectName, projectGuid.ToString().ToUpper());
        }

        /// <summary>
        /// 写入工程文件
        /// </summary>
        public static void WriteCsprojFile(string slnName, string projectName, string text)
        {
            // For slnName "Out" and projectName "Shop" this writes Out\Shop\Shop.csproj, so the
            // project folder must already exist.
            File.WriteAllText(string.Format(@"{0}\{1}\{1}.csproj", slnName, projectName), text);
        }

        /// <summary>
        /// 创建Properties文件夹
        /// </summary>
        public static void CreateDirectoryAssembly(string projectPath)
        {
            Directory.CreateDirectory(projectPath + @"\Properties");
        }

        /// <summary>
        /// 生成AssemblyInfo文本
        /// </summary>
        public static string CombineAssemblyInfoStr(string projectName)
        {
            // A second, separate GUID, not the project's, written in Guid's default lower-case
            // hyphenated form.
            return string.Format(@"using System.Reflection;
using System.Runtime.InteropServices;

[assembly: AssemblyTitle(""{0}"")]
[assembly: AssemblyProduct(""{0}"")]
[assembly: ComVisible(false)]
[assembly: Guid(""{1}"")]
[assembly: AssemblyVersion(""1.0.0.0"")]
[assembly: AssemblyFileVersion(""1.0.0.0"")]
", projectName, Guid.NewGuid());
        }

        /// <summary>
        /// 写入AssemblyInfo文件
        /// </summary>
        public static void CreateAssemblyInfo(string path, string text)
        {
            File.WriteAllText(path, text);
        }

        /// <summary>
        /// 将cs文件加入工程文件
        /// </summary>
        /// <param name="slnPath">dirName为空时为工程文件路径，否则为工程文件夹</param>
        /// <param name="dirName">工程名</param>
        /// <param name="fileName">相对工程的文件名（不含.cs）</param>
        public static void UpdateProjectFile(string slnPath, string dirName, string fileName)
        {
            // With dirName "" slnPath is itself the project file; with "Out\Shop" and "Shop" it
            // becomes Out\Shop\Shop.csproj.
            string projectFile = dirName == "" ? slnPath : string.Format(@"{0}\{1}.csproj", slnPath, dirName);
            XDocument project = XDocument.Load(projectFile);
            XNamespace ns = project.Root.Name.Namespace;
            // The new Compile element goes after the last existing one and uses the document's
            // MSBuild namespace. Last() throws if the file has no Compile element, and adding the
            // same name twice gives two entries.
            project.Descendants(ns + "Compile").Last().AddAfterSelf(new XElement(ns + "Compile", new XAttribute("Include", fileName + ".cs")));
            project.Save(projectFile);
        }

        /// <summary>
        /// 包文件夹相对工程文件夹的路径，如 Pkg\Sub
        /// </summary>
        public static string RelativePackagePath(string packageNamePath, string dirName)
        {
            string projectFolder = @"\" + dirName + @"\";
            // For "Out\Shop\Sales\Returns" and "Shop" the result is "Sales\Returns". The path must
            // contain "\dirName\", and the first occurrence is the one cut at.
            return packageNamePath.Substring(packageNamePath.IndexOf(projectFolder) + projectFolder.Length);
        }
    }
}

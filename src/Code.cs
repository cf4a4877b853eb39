/*
 * Declares marker attributes, which carry no data and are used only by their presence, and the
 * XML-serializable configuration for a code generator. CodeGenerationGlobalConfig is the document
 * root: it holds source assembly strings and several CodeGenConfig entries. Each entry reads its
 * paths and namespace from XML attributes and its type names from repeated child elements. The
 * XmlIgnore Type lists are never read from or written to XML, so they start empty after
 * deserialization.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace CodeGeneration
{
    /// <summary>
    /// Valid only on properties.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class CodeGenerationIgnoreAttribute : Attribute
    {
        public CodeGenerationIgnoreAttribute()
        {

        }
    }

    [AttributeUsage(AttributeTargets.Interface)]
    public class GenerateInteropControllerAttribute : Attribute
    {
        public GenerateInteropControllerAttribute()
        {

        }
    }

    [AttributeUsage(AttributeTargets.Interface)]
    public class GenerateInteropInterfaceAttribute : Attribute
    {
        public GenerateInteropInterfaceAttribute()
        {

        }
    }

    /// <summary>
    /// Unlike the interface markers, this one may tag classes and enums.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Enum)]
    public class GenerateInteropDataObjectAttribute : Attribute
    {
        public GenerateInteropDataObjectAttribute()
        {

        }
    }

    [Serializable]
    public class CodeGenConfig
    {
        [XmlAttribute]
        public string OutputPath { get; set; }
        [XmlAttribute]
        public string ManagedNamespace { get; set; }
        [XmlAttribute]
        public string Dependency { get; set; }

        /// <summary>
        /// XmlSerializer skips get-only non-collection properties, so this always stays
        /// "GeneratedClasses" regardless of the XML.
        /// </summary>
        public string InteropNamespace { get; } = "GeneratedClasses";

        /// <summary>
        /// XmlElement on a list maps each repeated dataobject child to one string, with no wrapping
        /// element.
        /// </summary>
        [XmlElement("dataobject")]
        public List<string> DataTypeStrings = new List<string>();
        [XmlElement("controller")]
        public List<string> ControllerSources = new List<string>();
        [XmlElement("interface")]
        public List<string> InterfaceSources = new List<string>();

        /// <summary>
        /// Concat is lazy, so it reflects the lists' contents when enumerated, listing DataTypes
        /// first and keeping duplicates.
        /// </summary>
        [XmlIgnore]
        public IEnumerable<Type> AllDataTypes => DataTypes.Concat(IncludedTypes);

        [XmlIgnore]
        public List<Type> ControllerTypes = new List<Type>();
        [XmlIgnore]
        public List<Type> InterfaceTypes = new List<Type>();
        [XmlIgnore]
        public List<Type> DataTypes = new List<Type>();
        [XmlIgnore]
        public List<Type> IncludedTypes = new List<Type>();
    }

    [XmlRoot("root")]
    public class CodeGenerationGlobalConfig
    {
        [XmlElement("source")]
        public List<string> SourceAssembly { get; set; }
        [XmlElement("config")]
        public List<CodeGenConfig> Configurations { get; set; }
    }
}

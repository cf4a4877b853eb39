/*
 * Tests the interop attributes and the configuration model through reflection and XmlSerializer.
 * The nested sample types carry attribute combinations whose stored values and AttributeUsage
 * targets are read back. An inline XML document is deserialized, extended with types in code and
 * then serialized again.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Serialization;
using Xunit;

namespace CodeGeneration
{
    public class JobTests
    {
        [GenerateInterop, GenerateInteropDataObject] class Default
        {
            [CodeGenerationIgnore] public int Ignored { get; set; }
        }
        [GenerateInterop(GenerateWrappers.None), GenerateInteropController] interface INoWrapper { }
        [GenerateInterop(GenerateWrappers.ManagedWrapper, StringType.StdString), GenerateInteropInterface] interface IManaged { }
        [GenerateInterop(StringType.StdWString)] enum Wide { }

        [Fact]
        public void GenerateInteropIsReadBack()
        {
            // Compares all three settings as one tuple, so a failure shows the whole expected set
            // next to the whole actual set.
            void Check<T>(bool managed, bool unmanaged, StringType? stringType)
            {
                var attribute = typeof(T).GetCustomAttribute<GenerateInteropAttribute>();
                Assert.Equal((managed, unmanaged, stringType),
                    (attribute.GenerateManagedWrapper, attribute.GenerateUnmanagedWrapper, attribute.StringType));
            }
            // With no arguments the attribute is expected to enable both wrappers and leave the
            // string type null. Wide shows that giving only a string type keeps both wrappers on.
            Check<Default>(true, true, null);
            Check<INoWrapper>(false, false, null);
            Check<IManaged>(true, false, StringType.StdString);
            Check<Wide>(true, true, StringType.StdWString);
        }

        [Fact]
        public void RoleAttributesAreFoundWhereAllowed()
        {
            var roles = new[] { typeof(GenerateInteropControllerAttribute), typeof(GenerateInteropInterfaceAttribute),
                typeof(GenerateInteropDataObjectAttribute), typeof(CodeGenerationIgnoreAttribute) };
            MemberInfo[] marked = { typeof(INoWrapper), typeof(IManaged), typeof(Default), typeof(Default).GetProperty("Ignored") };
            // roles and marked are paired by position, so each attribute type must stay at the
            // same index as the member that carries it.
            Assert.All(roles.Zip(marked), pair => Assert.True(pair.Second.IsDefined(pair.First)));
            Assert.Equal(new[] { AttributeTargets.Interface, AttributeTargets.Interface,
                    AttributeTargets.Class | AttributeTargets.Enum, AttributeTargets.Property },
                roles.Select(role => role.GetCustomAttribute<AttributeUsageAttribute>().ValidOn));
        }

        [Fact]
        public void ConfigurationIsReadAndWritten()
        {
            const string xml = "<root><source>a</source><source>b</source><config OutputPath='o' ManagedNamespace='m' "
                + "Dependency='d'><dataobject>D1</dataobject><dataobject>D2</dataobject><controller>C</controller>"
                + "<interface>I</interface></config></root>";
            var serializer = new XmlSerializer(typeof(CodeGenerationGlobalConfig));
            var global = (CodeGenerationGlobalConfig)serializer.Deserialize(new StringReader(xml));
            var config = Assert.Single(global.Configurations);
            Assert.Equal(new[] { "a", "b" }, global.SourceAssembly);
            // InteropNamespace is absent from the XML, yet it is expected to read as
            // GeneratedClasses.
            Assert.Equal(("o", "m", "d", "GeneratedClasses"),
                (config.OutputPath, config.ManagedNamespace, config.Dependency, config.InteropNamespace));
            Assert.Equal(new[] { "D1", "D2", "C", "I" },
                config.DataTypeStrings.Concat(config.ControllerSources).Concat(config.InterfaceSources));

            config.IncludedTypes.Add(typeof(string));
            config.DataTypes.Add(typeof(int));
            // The directly added data types are expected ahead of the included ones. This gives
            // int then string, even though string was added first.
            Assert.Equal(new[] { typeof(int), typeof(string) }, config.AllDataTypes);

            var written = new StringWriter();
            serializer.Serialize(written, global);
            Assert.Contains("<dataobject>D2</dataobject>", written.ToString());
            // The pattern is a regular expression. Neither InteropNamespace nor any name
            // containing Types may appear in the written XML.
            Assert.DoesNotMatch("InteropNamespace|Types", written.ToString());
        }
    }
}

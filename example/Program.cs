/*
 * Loads a code-generation configuration from the XML file named by the first argument and prints
 * what it holds. For each configuration, the type-name lists are resolved into Type objects. Every
 * resolved data, controller and interface type is then reported with its role attribute and the
 * wrapper and string settings of its GenerateInterop attribute. The two types above are sample
 * inputs that carry these attributes.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Serialization;

namespace CodeGeneration
{
    [GenerateInteropController, GenerateInterop(GenerateWrappers.UnmanagedWrapper, StringType.StdString)]
    public interface IOrderService { }

    [GenerateInteropDataObject, GenerateInterop]
    public class Order
    {
        public int Id { get; set; }
        [CodeGenerationIgnore]
        public string Note { get; set; }
    }

    public static class Program
    {
        public static void Main(string[] args)
        {
            using var reader = File.OpenRead(args[0]);
            var global = (CodeGenerationGlobalConfig)new XmlSerializer(typeof(CodeGenerationGlobalConfig)).Deserialize(reader);
            Console.WriteLine("sources: " + string.Join(", ", global.SourceAssembly));
            foreach (var config in global.Configurations)
            {
                // Type.GetType returns null for a name it cannot resolve, and it looks up an
                // assembly-unqualified name only in the calling assembly and the core library.
                config.DataTypes.AddRange(config.DataTypeStrings.Select(name => Type.GetType(name)));
                config.ControllerTypes.AddRange(config.ControllerSources.Select(name => Type.GetType(name)));
                config.InterfaceTypes.AddRange(config.InterfaceSources.Select(name => Type.GetType(name)));
                Console.WriteLine($"{config.OutputPath}: {config.ManagedNamespace}, {config.InteropNamespace}, needs {config.Dependency}");
                foreach (var type in config.AllDataTypes.Concat(config.ControllerTypes).Concat(config.InterfaceTypes))
                {
                    var interop = type.GetCustomAttribute<GenerateInteropAttribute>();
                    // The role is whichever non-GenerateInterop attribute comes first, such as
                    // GenerateInteropControllerAttribute for IOrderService.
                    var role = type.GetCustomAttributes().First(a => !(a is GenerateInteropAttribute));
                    Console.WriteLine($"  {type.Name}, {role.GetType().Name}: managed {interop.GenerateManagedWrapper}, " +
                        $"unmanaged {interop.GenerateUnmanagedWrapper}, string {interop.StringType}");
                }
            }
        }
    }
}

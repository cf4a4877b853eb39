/*
 * Carries interop generation settings on enums, classes and interfaces: which wrappers to generate
 * and an optional string type. Because of the DEBUG condition, the attribute is kept only where
 * that symbol is defined. The wrapper choice is stored as flags and read through two booleans.
 */
using System;
using System.Diagnostics;

namespace CodeGeneration
{
    [AttributeUsage(AttributeTargets.Enum | AttributeTargets.Class | AttributeTargets.Interface),
    Conditional("DEBUG")]
    public class GenerateInteropAttribute : Attribute
    {
        /// <summary>
        /// Chains with Both, so both wrapper properties return true.
        /// </summary>
        public GenerateInteropAttribute(StringType stringType) : this(GenerateWrappers.Both)
        {
            StringType = stringType;
        }

        public GenerateInteropAttribute(GenerateWrappers mode, StringType stringType) : this(mode)
        {
            StringType = stringType;
        }

        public GenerateInteropAttribute(GenerateWrappers mode = GenerateWrappers.Both)
        {
            _generationMode = mode;
        }

        /// <summary>
        /// Stays null unless a constructor taking a string type was used or it is set.
        /// </summary>
        public StringType? StringType { get; set; }

        public bool GenerateManagedWrapper
        {
            // With None, both wrapper properties return false.
            get { return _generationMode.HasFlag(GenerateWrappers.ManagedWrapper); }
        }

        public bool GenerateUnmanagedWrapper
        {
            get { return _generationMode.HasFlag(GenerateWrappers.UnmanagedWrapper); }
        }

        private readonly GenerateWrappers _generationMode;
    }

    [Flags]
    public enum GenerateWrappers
    {
        None = 0,
        ManagedWrapper = 0b00000001,
        UnmanagedWrapper = 0b00000010,
        /// <summary>
        /// Both is 0b11, value 3.
        /// </summary>
        Both = ManagedWrapper | UnmanagedWrapper
    }

    public enum StringType
    {
        CString,
        StdString,
        StdWString
    }
}

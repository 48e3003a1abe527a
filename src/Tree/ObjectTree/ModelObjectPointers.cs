/*
 * Holds three 64-bit pointers belonging to an object: one for its properties and one each for the
 * dependencies above and below it. The struct is immutable, so the Change methods return an
 * updated copy. The nested Formatter writes and reads the three values as Int64 in a fixed order,
 * property, above, under, which gives the 24 bytes that StructSize states.
 */
using System;
using System.Diagnostics;
using System.IO;
using Quest.Shared.Serialization;

namespace Quest.Schema.Common.Tree.ObjectTree
{
    /// <summary>
    /// Struct contain pointers on other variables of Object
    /// we can change pointer
    /// </summary>
    [SerializableFormatter(typeof(Formatter))]
    public struct ModelObjectPointers
    {
        /// <summary>
        /// These fields are readonly and set only in the constructor, so a value never changes
        /// after it is created.
        /// </summary>
        private readonly long m_propertyPointer;
        private readonly long m_aboveDependPointer;
        private readonly long m_underDependPointer;

        public ModelObjectPointers(long propertyPointer, long aboveDependPointer, long underDependPointer)
            : this()
        {
            m_propertyPointer = propertyPointer;
            m_aboveDependPointer = aboveDependPointer;
            m_underDependPointer = underDependPointer;
        }

        /// <summary>
        /// All three pointers are zero here, the same as default(ModelObjectPointers).
        /// </summary>
        public static readonly ModelObjectPointers Empty = new ModelObjectPointers();

        /// <summary>
        /// Length of pointer information in bytes
        /// </summary>
        public static readonly int StructSize = 24;

        public long PropertyPointer { [DebuggerStepThrough]get { return m_propertyPointer; } }

        public long AboveDependPointer { [DebuggerStepThrough]get { return m_aboveDependPointer; } }

        public long UnderDependPointer { [DebuggerStepThrough]get { return m_underDependPointer; } }

        /// <summary>
        /// Returns a new value and leaves the receiver unchanged, so a caller must store the result
        /// to see the change; the same holds for the two methods below.
        /// </summary>
        public ModelObjectPointers ChangePropertyPointer(long value)
        {
            return new ModelObjectPointers(value, AboveDependPointer, UnderDependPointer);
        }

        public ModelObjectPointers ChangeAboveDependPointer(long value)
        {
            return new ModelObjectPointers(PropertyPointer, value, UnderDependPointer);
        }

        public ModelObjectPointers ChangeUnderDependPointer(long value)
        {
            return new ModelObjectPointers(PropertyPointer, AboveDependPointer, value);
        }

        #region Serialization

        /// <summary>
        /// Registered on the struct through SerializableFormatter and used in place of a default
        /// serializer.
        /// </summary>
        sealed class Formatter : Shared.Serialization.Formatter<ModelObjectPointers>
        {
            /// <summary>
            /// The write order must match the read order in DeserializeFrom.
            /// </summary>
            public override void SerializeTo(ModelObjectPointers value, BinaryWriter writer)
            {
                writer.Write(value.PropertyPointer);
                writer.Write(value.AboveDependPointer);
                writer.Write(value.UnderDependPointer);
            }

            public override ModelObjectPointers DeserializeFrom(BinaryReader reader)
            {
                // C# evaluates arguments left to right, so the three reads happen in property,
                // above, under order, mirroring SerializeTo.
                return new ModelObjectPointers(reader.ReadInt64(), reader.ReadInt64(), reader.ReadInt64());
            }
        }

        #endregion
    }
}

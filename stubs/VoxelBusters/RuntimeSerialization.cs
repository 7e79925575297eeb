// Stand-in for VoxelBusters' runtime serialization: only its marker attributes, which the game's save code reads from its classes.
using System;

namespace VoxelBusters.RuntimeSerialization
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct)]
    public sealed class RuntimeSerializableAttribute : Attribute
    {
        public Type ObjectBaseType { get; private set; }
        public bool SerializeAllPublicVariables { get; private set; }
        public bool SerializeAllNonPublicVariables { get; private set; }
        public RuntimeSerializableAttribute() : this(null, true, false) { }
        public RuntimeSerializableAttribute(Type objectBaseType, bool serializeAllPublicVariables, bool serializeAllNonPublicVariables)
        {
            ObjectBaseType = objectBaseType;
            SerializeAllPublicVariables = serializeAllPublicVariables;
            SerializeAllNonPublicVariables = serializeAllNonPublicVariables;
        }
    }

    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public sealed class NonRuntimeSerializedFieldAttribute : Attribute { }
}

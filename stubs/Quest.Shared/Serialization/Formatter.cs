// Stand-in for Quest.Shared: binary formatter of one type.
using System.IO;

namespace Quest.Shared.Serialization
{
    public abstract class Formatter<T>
    {
        public abstract void SerializeTo(T value, BinaryWriter writer);

        public abstract T DeserializeFrom(BinaryReader reader);
    }
}

namespace Galmeria.DataStream
{
    /// <summary>
    /// Writes and reads primitive values; every value is read back in the order it was written.
    /// </summary>
    public interface IPrimitiveSerializer
    {
        void SerializeBool(bool value);

        bool DeserializeBool();

        void SerializeByte(byte value);

        byte DeserializeByte();

        void SerializeInt(int value);

        int DeserializeInt();

        void SerializeUInt(uint value);

        uint DeserializeUInt();

        void SerializeLong(long value);

        long DeserializeLong();

        void SerializeGuid(Guid value);

        Guid DeserializeGuid();

        void SerializeString(string value);

        string DeserializeString();
    }
}

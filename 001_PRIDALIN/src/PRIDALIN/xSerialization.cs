using System.Text.Json;

namespace PRIDALIN
{
    /// <summary>
    /// Turns an object's public fields into UTF-8 JSON bytes; a byte[] field is written as Base64.
    /// </summary>
    public static class xSerialization<T>
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        public static byte[] Serialize(T obj)
        {
            return JsonSerializer.SerializeToUtf8Bytes(obj, options);
        }
    }
}

using System;
using System.Security.Cryptography;
using System.Text;

namespace WelreLio.Sys
{
    /// <summary>
    /// Name-based GUIDs (RFC 4122, version 5): the same namespace id and name always give the
    /// same GUID, so ids derived during an import are stable.
    /// </summary>
    public static class GuidUtility
    {
        public static Guid Create(Guid namespaceId, string name)
        {
            if (name == null)
                throw new ArgumentNullException(nameof(name));
            var namespaceBytes = namespaceId.ToByteArray();
            SwapByteOrder(namespaceBytes);
            var nameBytes = Encoding.UTF8.GetBytes(name);
            var data = new byte[namespaceBytes.Length + nameBytes.Length];
            Buffer.BlockCopy(namespaceBytes, 0, data, 0, namespaceBytes.Length);
            Buffer.BlockCopy(nameBytes, 0, data, namespaceBytes.Length, nameBytes.Length);
            var hash = SHA1.HashData(data);
            var guid = new byte[16];
            Array.Copy(hash, 0, guid, 0, 16);
            guid[6] = (byte)((guid[6] & 0x0F) | (5 << 4));
            guid[8] = (byte)((guid[8] & 0x3F) | 0x80);
            SwapByteOrder(guid);
            return new Guid(guid);
        }

        /// <summary>
        /// The 22-character URL-safe Base64 form of a GUID.
        /// </summary>
        public static string ToShortGuid(Guid id)
        {
            return Convert.ToBase64String(id.ToByteArray()).Replace('/', '_').Replace('+', '-').Substring(0, 22);
        }

        // Guid.ToByteArray is little-endian in its first three fields; RFC 4122 is network order.
        private static void SwapByteOrder(byte[] guid)
        {
            Swap(guid, 0, 3);
            Swap(guid, 1, 2);
            Swap(guid, 4, 5);
            Swap(guid, 6, 7);
        }

        private static void Swap(byte[] guid, int left, int right)
        {
            (guid[left], guid[right]) = (guid[right], guid[left]);
        }
    }
}

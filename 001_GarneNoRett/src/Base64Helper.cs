/*
 * Adds back the trailing '=' padding that Base64 text may lack, then decodes the text to bytes.
 */
using System;

namespace GarneNo.Rett
{
    public static class Base64Helper
    {
        public static byte[] FromBase64(string encoded)
        {
            // Length 6 gives 4 - 2 = 2 pad characters; a length that is already a multiple of 4
            // gives 4, which is reset to 0.
            var padding = 4 - (encoded.Length % 4);
            if (padding == 4)
            {
                padding = 0;
            }
            encoded = encoded.PadRight(encoded.Length + padding, '=');
            
            return Convert.FromBase64String(encoded ?? string.Empty);
        }
    }
}

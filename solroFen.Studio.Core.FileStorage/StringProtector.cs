/*
 * Encrypts strings with Windows DPAPI, scoped to the current user account, and stores them as
 * Base64; Unprotect reverses both steps. Any failure in either direction returns the input
 * unchanged, so null stays null.
 */
using System.Security.Cryptography;
using System.Text;

namespace solroFen.Studio.Core.FileStorage
{
    public class StringProtector
    {
        public string Protect(string? text)
        {
            try
            {
                var plainText = Encoding.Default.GetBytes(text);
                var encrypted = ProtectedData.Protect(plainText, null, DataProtectionScope.CurrentUser);
                return Convert.ToBase64String(encrypted);
            }
            catch 
            {
                return text!;
            }
            
        }

        public string Unprotect(string? text)
        {
            try
            {
                var decoded = Convert.FromBase64String(text);
                var decrypted = ProtectedData.Unprotect(decoded, null, DataProtectionScope.CurrentUser);
                return Encoding.Default.GetString(decrypted);
            }
            catch 
            {
                // Text that is not valid Base64 or was not protected by this user comes back as it
                // was given.
                return text!;
            }
        }
    }
}

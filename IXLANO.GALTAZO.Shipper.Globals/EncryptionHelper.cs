/*
 * Wraps the .NET RC2, Rijndael, DES and TripleDES ciphers in matching encrypt and decrypt methods
 * that stream a byte array through a CryptoStream into memory. The Encrypt and Decrypt overloads
 * derive key and IV with PBKDF2 from a password, or from a token byte array turned into a password
 * by Restore, and choose key and IV sizes by SymmetricEncryptionAlgorithm. String overloads add
 * UTF-16 encoding and Base64 around the byte versions. The connection-string helpers always use
 * Rijndael_256 with DefaultToken unless another token is passed, and hand back their input when
 * anything fails. Decryption only succeeds with the same algorithm value and password or token
 * used to encrypt, because key and IV are recomputed the same way each time.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace IXLANO.GALTAZO.Shipper.Globals
{
    internal static class EncryptionHelper
    {
        #region RC2......
        /// <summary>
        /// Streams the whole input through an RC2 encryptor into memory. The key must be 5 to 16
        /// bytes and the IV 8 bytes, or the setters throw. With the default CBC mode and PKCS7
        /// padding, output grows to the next whole 8-byte block, with a full extra block when the
        /// input already fills one: 5 bytes become 8 and 16 become 24.
        /// </summary>
        public static byte[] RC2Encrypt(byte[] inputData, byte[] key, byte[] iv)
        {
            using (RC2 crypt = RC2.Create())
            {
                crypt.Key = key;
                crypt.IV = iv;
                using (MemoryStream memOut = new MemoryStream())
                {
                    using (CryptoStream ost = new CryptoStream(memOut, crypt.CreateEncryptor(), CryptoStreamMode.Write))
                    {
                        ost.Write(inputData, 0, inputData.Length);
                        // Close writes the final padded block into memOut before it is read;
                        // ToArray still works after CryptoStream has closed the MemoryStream.
                        ost.Close();
                    }
                    return memOut.ToArray();
                }
            }
        }
        /// <summary>
        /// Reverses RC2Encrypt and needs the same key and IV. A wrong key or damaged data usually
        /// fails with a CryptographicException at Close, when padding is checked, and otherwise
        /// returns wrong bytes.
        /// </summary>
        public static byte[] RC2Decrypt(byte[] encryptedData, byte[] key, byte[] iv)
        {
            using (RC2 crypt = RC2.Create())
            {
                crypt.Key = key;
                crypt.IV = iv;
                using (MemoryStream memOut = new MemoryStream())
                {
                    using (CryptoStream ost = new CryptoStream(memOut, crypt.CreateDecryptor(), CryptoStreamMode.Write))
                    {
                        ost.Write(encryptedData, 0, encryptedData.Length);
                        ost.Close();
                    }
                    return memOut.ToArray();
                }
            }
        }
        #endregion

        #region Rijndael.....
        /// <summary>
        /// Rijndael keys are 16, 24 or 32 bytes and, with the default 128-bit block, the IV is 16
        /// bytes; a 20-byte input becomes 32 bytes of output, and so does a 16-byte input.
        /// </summary>
        public static byte[] RijndaelEncrypt(byte[] inputData, byte[] key, byte[] iv)
        {
            using (var crypt = Rijndael.Create())
            {
                crypt.Key = key;
                crypt.IV = iv;
                using (var memOut = new MemoryStream())
                {
                    using (var ost = new CryptoStream(memOut, crypt.CreateEncryptor(), CryptoStreamMode.Write))
                    {
                        ost.Write(inputData, 0, inputData.Length);
                        ost.Close();
                    }
                    return memOut.ToArray();
                }
            }
        }
        /// <summary>
        /// Same pattern as RC2Decrypt with Rijndael; the key length the caller passes selects the
        /// variant.
        /// </summary>
        public static byte[] RijndaelDecrypt(byte[] encryptedData, byte[] key, byte[] iv)
        {
            using (var crypt = Rijndael.Create())
            {
                crypt.Key = key;
                crypt.IV = iv;
                using (var memOut = new MemoryStream())
                {
                    using (var ost = new CryptoStream(memOut, crypt.CreateDecryptor(), CryptoStreamMode.Write))
                    {
                        ost.Write(encryptedData, 0, encryptedData.Length);
                        ost.Close();
                    }
                    return memOut.ToArray();
                }
            }
        }
        #endregion

        #region DES.....
        /// <summary>
        /// DES takes exactly an 8-byte key and an 8-byte IV; output grows to the next 8-byte block.
        /// </summary>
        public static byte[] DESEncrypt(byte[] inputData, byte[] key, byte[] iv)
        {
            using (var crypt = DES.Create())
            {
                crypt.Key = key;
                crypt.IV = iv;
                using (var memOut = new MemoryStream())
                {
                    using (var ost = new CryptoStream(memOut, crypt.CreateEncryptor(), CryptoStreamMode.Write))
                    {
                        ost.Write(inputData, 0, inputData.Length);
                        ost.Close();
                    }
                    return memOut.ToArray();
                }
            }
        }
        /// <summary>
        /// Reverses DESEncrypt and needs the same 8-byte key and IV.
        /// </summary>
        public static byte[] DESDecrypt(byte[] encryptedData, byte[] key, byte[] iv)
        {
            using (var crypt = DES.Create())
            {
                crypt.Key = key;
                crypt.IV = iv;
                using (var memOut = new MemoryStream())
                {
                    using (var ost = new CryptoStream(memOut, crypt.CreateDecryptor(), CryptoStreamMode.Write))
                    {
                        ost.Write(encryptedData, 0, encryptedData.Length);
                        ost.Close();
                    }
                    return memOut.ToArray();
                }
            }
        }
        #endregion

        #region TripleDES.....
        /// <summary>
        /// TripleDES accepts a 16- or 24-byte key and an 8-byte IV; blocks are 8 bytes.
        /// </summary>
        public static byte[] TripleDESEncrypt(byte[] inputData, byte[] key, byte[] iv)
        {
            using (var crypt = TripleDES.Create())
            {
                crypt.Key = key;
                crypt.IV = iv;
                using (var memOut = new MemoryStream())
                {
                    using (var ost = new CryptoStream(memOut, crypt.CreateEncryptor(), CryptoStreamMode.Write))
                    {
                        ost.Write(inputData, 0, inputData.Length);
                        ost.Close();
                    }
                    return memOut.ToArray();
                }
            }
        }
        /// <summary>
        /// Reverses TripleDESEncrypt and needs the same key and IV.
        /// </summary>
        public static byte[] TripleDESDecrypt(byte[] encryptedData, byte[] key, byte[] iv)
        {
            using (var crypt = TripleDES.Create())
            {
                crypt.Key = key;
                crypt.IV = iv;
                using (var memOut = new MemoryStream())
                {
                    using (var ost = new CryptoStream(memOut, crypt.CreateDecryptor(), CryptoStreamMode.Write))
                    {
                        ost.Write(encryptedData, 0, encryptedData.Length);
                        ost.Close();
                    }
                    return memOut.ToArray();
                }
            }
        }
        #endregion
        /// <summary>
        /// Text is encoded as UTF-16 (Encoding.Unicode) before encryption and the ciphertext is
        /// returned as Base64, so the string Decrypt must receive the same password and algorithm.
        /// </summary>
        public static string Encrypt(string inputData, SymmetricEncryptionAlgorithm algorithm, string pwd)
        {
            return Convert.ToBase64String(Encrypt(Encoding.Unicode.GetBytes(inputData), algorithm, pwd));
        }
        /// <summary>
        /// Same as the password overload, but the key material comes from the token through
        /// Restore.
        /// </summary>
        public static string Encrypt(string inputData, SymmetricEncryptionAlgorithm algorithm, byte[] token)
        {
            return Convert.ToBase64String(Encrypt(Encoding.Unicode.GetBytes(inputData), algorithm, token));
        }
        /// <summary>
        /// This Rfc2898DeriveBytes constructor uses HMAC-SHA1, 1000 iterations and a salt from a
        /// constant string, so one password always yields one key and IV. GetBytes continues a
        /// single output stream, so each case takes the key first and the IV from the bytes that
        /// follow; swapping the calls or changing a size makes existing ciphertext unreadable.
        /// Example: Rijndael_128 uses bytes 0 to 15 as key and 16 to 31 as IV.
        /// </summary>
        public static byte[] Encrypt(byte[] input, SymmetricEncryptionAlgorithm algorithm, string pwd)
        {
            // Create Byte Array with salt
            byte[] salt = Encoding.UTF8.GetBytes("SALT_PLACEHOLDER");

            // Create Encryptor
            Rfc2898DeriveBytes pdb = new Rfc2898DeriveBytes(pwd, //Sets the password to derive key from
                                                            salt,
                                                            1000);
            switch (algorithm)
            {
                case SymmetricEncryptionAlgorithm.Rijndael_128:
                    return RijndaelEncrypt(input, pdb.GetBytes(16), pdb.GetBytes(16));
                case SymmetricEncryptionAlgorithm.Rijndael_192:
                    return RijndaelEncrypt(input, pdb.GetBytes(24), pdb.GetBytes(16));
                case SymmetricEncryptionAlgorithm.Rijndael_256:
                    return RijndaelEncrypt(input, pdb.GetBytes(32), pdb.GetBytes(16));
                case SymmetricEncryptionAlgorithm.RC2_40:
                    return RC2Encrypt(input, pdb.GetBytes(5), pdb.GetBytes(8));
                case SymmetricEncryptionAlgorithm.RC2_64:
                    return RC2Encrypt(input, pdb.GetBytes(8), pdb.GetBytes(8));
                case SymmetricEncryptionAlgorithm.RC2_128:
                    return RC2Encrypt(input, pdb.GetBytes(16), pdb.GetBytes(8));
                case SymmetricEncryptionAlgorithm.DES:
                    return DESEncrypt(input, pdb.GetBytes(8), pdb.GetBytes(8));
                case SymmetricEncryptionAlgorithm.TripleDES_128:
                    return TripleDESEncrypt(input, pdb.GetBytes(16), pdb.GetBytes(8));
                case SymmetricEncryptionAlgorithm.TripleDES_192:
                    return TripleDESEncrypt(input, pdb.GetBytes(24), pdb.GetBytes(8));
                // Unknown enum values fall back to the Rijndael_256 sizes, matching the default in
                // Decrypt, so such values still round-trip.
                default:
                    return RijndaelEncrypt(input, pdb.GetBytes(32), pdb.GetBytes(16));
            }
        }
        /// <summary>
        /// Same derivation as the password overload, but the password is token.Restore(), the token
        /// bytes XORed with the built-in byte and read as UTF-8; a null token throws
        /// ArgumentNullException there.
        /// </summary>
        public static byte[] Encrypt(byte[] input, SymmetricEncryptionAlgorithm algorithm, byte[] token)
        {
            // Create Byte Array with salt
            byte[] salt = Encoding.UTF8.GetBytes("SALT_PLACEHOLDER");

            // Create Encryptor
            Rfc2898DeriveBytes pdb = new Rfc2898DeriveBytes(token.Restore(), //Sets the password to derive key from
                                                            salt,
                                                            1000);
            switch (algorithm)
            {
                case SymmetricEncryptionAlgorithm.Rijndael_128:
                    return RijndaelEncrypt(input, pdb.GetBytes(16), pdb.GetBytes(16));
                case SymmetricEncryptionAlgorithm.Rijndael_192:
                    return RijndaelEncrypt(input, pdb.GetBytes(24), pdb.GetBytes(16));
                case SymmetricEncryptionAlgorithm.Rijndael_256:
                    return RijndaelEncrypt(input, pdb.GetBytes(32), pdb.GetBytes(16));
                case SymmetricEncryptionAlgorithm.RC2_40:
                    return RC2Encrypt(input, pdb.GetBytes(5), pdb.GetBytes(8));
                case SymmetricEncryptionAlgorithm.RC2_64:
                    return RC2Encrypt(input, pdb.GetBytes(8), pdb.GetBytes(8));
                case SymmetricEncryptionAlgorithm.RC2_128:
                    return RC2Encrypt(input, pdb.GetBytes(16), pdb.GetBytes(8));
                case SymmetricEncryptionAlgorithm.DES:
                    return DESEncrypt(input, pdb.GetBytes(8), pdb.GetBytes(8));
                case SymmetricEncryptionAlgorithm.TripleDES_128:
                    return TripleDESEncrypt(input, pdb.GetBytes(16), pdb.GetBytes(8));
                case SymmetricEncryptionAlgorithm.TripleDES_192:
                    return TripleDESEncrypt(input, pdb.GetBytes(24), pdb.GetBytes(8));
                default:
                    return RijndaelEncrypt(input, pdb.GetBytes(32), pdb.GetBytes(16));
            }
        }
        /// <summary>
        /// Expects Base64 input, otherwise Convert.FromBase64String throws FormatException; the
        /// decrypted bytes are read as UTF-16 to mirror Encrypt.
        /// </summary>
        public static string Decrypt(string str, SymmetricEncryptionAlgorithm algorithm, string pwd)
        {
            return Encoding.Unicode.GetString(Decrypt(Convert.FromBase64String(str), algorithm, pwd));
        }
        public static string Decrypt(string str, SymmetricEncryptionAlgorithm algorithm, byte[] token)
        {
            return Encoding.Unicode.GetString(Decrypt(Convert.FromBase64String(str), algorithm, token));
        }
        /// <summary>
        /// Rebuilds the same PBKDF2 stream as Encrypt, so key and IV match only when password,
        /// algorithm value and the key-then-IV order are the same as at encryption.
        /// </summary>
        public static byte[] Decrypt(byte[] input, SymmetricEncryptionAlgorithm algorithm, string pwd)
        {
            // Create Byte Array with salt
            byte[] salt = Encoding.UTF8.GetBytes("SALT_PLACEHOLDER");

            // Create Encryptor

            Rfc2898DeriveBytes pdb = new Rfc2898DeriveBytes(pwd, //Sets the password to derive key from
                                                            salt,
                                                            1000);
            byte[] outputArray = null;
            switch (algorithm)
            {
                case SymmetricEncryptionAlgorithm.Rijndael_128:
                    outputArray = RijndaelDecrypt(input, pdb.GetBytes(16), pdb.GetBytes(16));
                    break;
                case SymmetricEncryptionAlgorithm.Rijndael_192:
                    outputArray = RijndaelDecrypt(input, pdb.GetBytes(24), pdb.GetBytes(16));
                    break;
                case SymmetricEncryptionAlgorithm.Rijndael_256:
                    outputArray = RijndaelDecrypt(input, pdb.GetBytes(32), pdb.GetBytes(16));
                    break;
                case SymmetricEncryptionAlgorithm.RC2_40:
                    outputArray = RC2Decrypt(input, pdb.GetBytes(5), pdb.GetBytes(8));
                    break;
                case SymmetricEncryptionAlgorithm.RC2_64:
                    outputArray = RC2Decrypt(input, pdb.GetBytes(8), pdb.GetBytes(8));
                    break;
                case SymmetricEncryptionAlgorithm.RC2_128:
                    outputArray = RC2Decrypt(input, pdb.GetBytes(16), pdb.GetBytes(8));
                    break;
                case SymmetricEncryptionAlgorithm.DES:
                    outputArray = DESDecrypt(input, pdb.GetBytes(8), pdb.GetBytes(8));
                    break;
                case SymmetricEncryptionAlgorithm.TripleDES_128:
                    outputArray = TripleDESDecrypt(input, pdb.GetBytes(16), pdb.GetBytes(8));
                    break;
                case SymmetricEncryptionAlgorithm.TripleDES_192:
                    outputArray = TripleDESDecrypt(input, pdb.GetBytes(24), pdb.GetBytes(8));
                    break;
                default:
                    outputArray = RijndaelDecrypt(input, pdb.GetBytes(32), pdb.GetBytes(16));
                    break;
            }
            return outputArray;
        }
        /// <summary>
        /// Token counterpart of the password Decrypt; the token goes through Restore exactly as in
        /// Encrypt, so the same raw token bytes must be supplied.
        /// </summary>
        public static byte[] Decrypt(byte[] input, SymmetricEncryptionAlgorithm algorithm, byte[] token)
        {
            // Create Byte Array with salt
            byte[] salt = Encoding.UTF8.GetBytes("SALT_PLACEHOLDER");

            // Create Encryptor

            Rfc2898DeriveBytes pdb = new Rfc2898DeriveBytes(token.Restore(), //Sets the password to derive key from
                                                            salt,
                                                            1000);
            byte[] outputArray = null;
            switch (algorithm)
            {
                case SymmetricEncryptionAlgorithm.Rijndael_128:
                    outputArray = RijndaelDecrypt(input, pdb.GetBytes(16), pdb.GetBytes(16));
                    break;
                case SymmetricEncryptionAlgorithm.Rijndael_192:
                    outputArray = RijndaelDecrypt(input, pdb.GetBytes(24), pdb.GetBytes(16));
                    break;
                case SymmetricEncryptionAlgorithm.Rijndael_256:
                    outputArray = RijndaelDecrypt(input, pdb.GetBytes(32), pdb.GetBytes(16));
                    break;
                case SymmetricEncryptionAlgorithm.RC2_40:
                    outputArray = RC2Decrypt(input, pdb.GetBytes(5), pdb.GetBytes(8));
                    break;
                case SymmetricEncryptionAlgorithm.RC2_64:
                    outputArray = RC2Decrypt(input, pdb.GetBytes(8), pdb.GetBytes(8));
                    break;
                case SymmetricEncryptionAlgorithm.RC2_128:
                    outputArray = RC2Decrypt(input, pdb.GetBytes(16), pdb.GetBytes(8));
                    break;
                case SymmetricEncryptionAlgorithm.DES:
                    outputArray = DESDecrypt(input, pdb.GetBytes(8), pdb.GetBytes(8));
                    break;
                case SymmetricEncryptionAlgorithm.TripleDES_128:
                    outputArray = TripleDESDecrypt(input, pdb.GetBytes(16), pdb.GetBytes(8));
                    break;
                case SymmetricEncryptionAlgorithm.TripleDES_192:
                    outputArray = TripleDESDecrypt(input, pdb.GetBytes(24), pdb.GetBytes(8));
                    break;
                default:
                    outputArray = RijndaelDecrypt(input, pdb.GetBytes(32), pdb.GetBytes(16));
                    break;
            }
            return outputArray;
        }

        #region EncryptDecrypt ConnectionString
        /// <summary>
        /// These bytes are not the password itself: Encrypt and Decrypt pass them through Restore
        /// first. The array is static and writable, so changing its contents or reassigning it
        /// changes the key for every later call and leaves strings encrypted earlier unreadable.
        /// </summary>
        internal static byte[] DefaultToken = Encoding.UTF8.GetBytes("KEY_PLACEHOLDER");
        internal static string EncryptConnectionString(string connectionString)
        {
            return EncryptConnectionString(connectionString, DefaultToken);
        }
        /// <summary>
        /// Null or empty input gives the empty string; otherwise the text is encrypted with
        /// Rijndael_256 and the token, as UTF-16, and returned as Base64. If anything throws, the
        /// input comes back unchanged, so the result alone doesn't show whether encryption took
        /// place.
        /// </summary>
        internal static string EncryptConnectionString(string connectionString, byte[] token)
        {
            if (!string.IsNullOrEmpty(connectionString))
            {
                try
                {
                    return Convert.ToBase64String(Encrypt(Encoding.Unicode.GetBytes(connectionString), SymmetricEncryptionAlgorithm.Rijndael_256, token));
                }
                catch
                {
                    return connectionString;
                }
            }
            return string.Empty;
        }

        internal static string DecryptConnectionString(string encryptedConnectionString)
        {
            return DecryptConnectionString(encryptedConnectionString, DefaultToken);
        }
        /// <summary>
        /// Input that isn't Base64 or fails to decrypt is returned as given, so a plain connection
        /// string normally comes back unchanged; null or empty input, or Base64 that decodes to no
        /// bytes, gives the empty string. The token must match the one used by
        /// EncryptConnectionString.
        /// </summary>
        internal static string DecryptConnectionString(string encryptedConnectionString, byte[] token)
        {
            string retVal = string.Empty;
            if (!string.IsNullOrEmpty(encryptedConnectionString))
            {
                try
                {
                    byte[] bytes = Convert.FromBase64String(encryptedConnectionString);
                    if (bytes != null && bytes.Length > 0)
                    {
                        byte[] decrypted = Decrypt(bytes, SymmetricEncryptionAlgorithm.Rijndael_256, token);
                        // Reads the decrypted bytes as UTF-16, the same text
                        // Encoding.Unicode.GetString would give.
                        retVal = new string(Encoding.Unicode.GetChars(decrypted));
                    }
                }
                catch
                {
                    retVal = encryptedConnectionString;
                }
            }
            return retVal;
        }
        #endregion
    }
}

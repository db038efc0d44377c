using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.Text;
using System.Xml;

namespace Lordenex.DocumentCapture.Dynamics.Nav.Shared
{
    /// <summary>
    /// Hashing, encryption and XML signing. A certificate is always named by the path of its PFX
    /// file, with the file's password. Methods that fail return false or an empty string, and
    /// GetLastError tells why.
    /// </summary>
    [ProgId("Cryptography")]
    [ClassInterface(ClassInterfaceType.None)]
    public class Cryptography : ICryptography
    {
        private string m_lastError = string.Empty;

        /// <summary>
        /// The HMAC-SHA1 of valueToHash under validationKey, both as UTF-8, in Base64.
        /// </summary>
        public string HashValueSHA1(string validationKey, string valueToHash)
        {
            using (HMACSHA1 hmac = new HMACSHA1(Encoding.UTF8.GetBytes(validationKey)))
            {
                return Convert.ToBase64String(hmac.ComputeHash(Encoding.UTF8.GetBytes(valueToHash)));
            }
        }

        /// <summary>
        /// Encrypts with the certificate's public RSA key (OAEP padding) into Base64.
        /// </summary>
        public bool EncryptString(string stringToEncrypt, ref string encryptedString, string certName, string certPassword)
        {
            try
            {
                using (RSA rsa = new X509Certificate2(certName, certPassword).GetRSAPublicKey())
                {
                    encryptedString = Convert.ToBase64String(rsa.Encrypt(Encoding.UTF8.GetBytes(stringToEncrypt), RSAEncryptionPadding.OaepSHA1));
                }
                return true;
            }
            catch (Exception ex)
            {
                m_lastError = ex.Message;
                return false;
            }
        }

        public bool DecryptString(string stringToDecrypt, ref string decryptedString, string certName, string certPassword)
        {
            try
            {
                using (RSA rsa = new X509Certificate2(certName, certPassword).GetRSAPrivateKey())
                {
                    decryptedString = Encoding.UTF8.GetString(rsa.Decrypt(Convert.FromBase64String(stringToDecrypt), RSAEncryptionPadding.OaepSHA1));
                }
                return true;
            }
            catch (Exception ex)
            {
                m_lastError = ex.Message;
                return false;
            }
        }

        public bool CertificateExists(string certificateName)
        {
            return File.Exists(certificateName);
        }

        /// <summary>
        /// Encrypts for the current user of this machine (data protection), into Base64.
        /// </summary>
        public string EncryptBasic(string UnencryptedString)
        {
            try
            {
                return Convert.ToBase64String(ProtectedData.Protect(Encoding.UTF8.GetBytes(UnencryptedString), null, DataProtectionScope.CurrentUser));
            }
            catch (Exception ex)
            {
                m_lastError = ex.Message;
                return string.Empty;
            }
        }

        public string DecryptBasic(string EncryptedString)
        {
            try
            {
                return Encoding.UTF8.GetString(ProtectedData.Unprotect(Convert.FromBase64String(EncryptedString), null, DataProtectionScope.CurrentUser));
            }
            catch (Exception ex)
            {
                m_lastError = ex.Message;
                return string.Empty;
            }
        }

        /// <summary>
        /// The SHA-256 of the file's content as upper-case hex.
        /// </summary>
        public string GetFileHash(string FilePath)
        {
            try
            {
                using (SHA256 sha256 = SHA256.Create())
                using (FileStream stream = File.OpenRead(FilePath))
                {
                    return BitConverter.ToString(sha256.ComputeHash(stream)).Replace("-", string.Empty);
                }
            }
            catch (Exception ex)
            {
                m_lastError = ex.Message;
                return string.Empty;
            }
        }

        /// <summary>
        /// Adds an enveloped RSA-SHA256 signature of the whole document, with the certificate in
        /// its KeyInfo, and writes the result to XMLFileOutputPath.
        /// </summary>
        public bool SignXml(string XMLFilePath, string XMLFileOutputPath, string CertificatePath, string CertificatePassword)
        {
            try
            {
                XmlDocument document = new XmlDocument();
                document.PreserveWhitespace = true;
                document.Load(XMLFilePath);

                X509Certificate2 certificate = new X509Certificate2(CertificatePath, CertificatePassword);
                SignedXml signedXml = new SignedXml(document);
                signedXml.SigningKey = certificate.GetRSAPrivateKey();
                signedXml.SignedInfo.SignatureMethod = SignedXml.XmlDsigRSASHA256Url;

                Reference reference = new Reference(string.Empty);
                reference.DigestMethod = SignedXml.XmlDsigSHA256Url;
                reference.AddTransform(new XmlDsigEnvelopedSignatureTransform());
                signedXml.AddReference(reference);

                signedXml.KeyInfo = new KeyInfo();
                signedXml.KeyInfo.AddClause(new KeyInfoX509Data(certificate));
                signedXml.ComputeSignature();

                document.DocumentElement.AppendChild(document.ImportNode(signedXml.GetXml(), true));
                document.Save(XMLFileOutputPath);
                return true;
            }
            catch (Exception ex)
            {
                m_lastError = ex.Message;
                return false;
            }
        }

        public string GetLastError()
        {
            return m_lastError;
        }
    }
}

/*
 * Declares a dual COM interface for hashing, string encryption and decryption, certificate lookup,
 * basic string encoding, file hashing and XML signing, plus a call that returns the last error
 * message as a string.
 */
using System.Runtime.InteropServices;

namespace Lordenex.DocumentCapture.Dynamics.Nav.Shared
{
    /// <summary>
    /// The fixed GUID is this interface's COM identity, and InterfaceIsDual lets clients call
    /// members either through vtable slots or through IDispatch by DispId.
    /// </summary>
    [Guid("057D4FEC-A288-47A3-AD28-CAC8C9567129")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface ICryptography
    {
        [DispId(1)]
        string HashValueSHA1([In] string validationKey, [In] string valueToHash);

        [DispId(2)]
        bool EncryptString([In] string stringToEncrypt, [In, Out] ref string encryptedString, [In] string certName, [In] string certPassword);

        [DispId(3)]
        bool DecryptString([In] string stringToDecrypt, [In, Out] ref string decryptedString, [In] string certName, [In] string certPassword);

        [DispId(4)]
        bool CertificateExists([In] string certificateName);

        [DispId(10)]
        string EncryptBasic([In] string UnencryptedString);

        [DispId(11)]
        string DecryptBasic([In] string EncryptedString);

        [DispId(20)]
        string GetFileHash([In] string FilePath);

        [DispId(30)]
        bool SignXml([In] string XMLFilePath, [In] string XMLFileOutputPath, [In] string CertificatePath, [In] string CertificatePassword);

        /// <summary>
        /// Late-bound callers reach every member by these DispId numbers, so changing one breaks
        /// them.
        /// </summary>
        [DispId(100)]
        string GetLastError();
    }
}

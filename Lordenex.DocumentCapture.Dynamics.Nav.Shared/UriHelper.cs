using System;
using System.Runtime.InteropServices;

namespace Lordenex.DocumentCapture.Dynamics.Nav.Shared
{
    [ProgId("UriHelper")]
    [ClassInterface(ClassInterfaceType.None)]
    public class UriHelper : IUriHelper
    {
        /// <summary>
        /// Encodes the given URL into a URL safe version
        /// </summary>
        /// <param name="uriToEncode"></param>
        /// <returns></returns>
        public string Encode(string uriToEncode)
        {
            // Escapes every reserved character, including '/' and ':', so it suits single values
            // rather than a whole address.
            return Uri.EscapeDataString(uriToEncode);
        }

        /// <summary>
        /// Decodes the given URL
        /// </summary>
        /// <param name="uriToDecode"></param>
        /// <returns></returns>
        public string Decode(string uriToDecode)
        {
            // Turns %XX sequences back into characters; '+' stays as it is and is not read as a
            // space.
            return Uri.UnescapeDataString(uriToDecode);
        }
    }
}

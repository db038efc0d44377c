/*
 * Declares a dual COM interface for composing and sending a mail message. Settable properties hold
 * the server, port, credentials, authentication method, TLS flag, sender, subject and body. The
 * Add members take recipients by display name and address, and attachments by filename. Send
 * returns a bool, and the last error is read through a read-only property or passed to
 * SaveLastError with a filename.
 */
using System.Runtime.InteropServices;

namespace Lordenex.DocumentCapture.Dynamics.Nav.Shared
{
    [Guid("DAB9BB5D-D244-46FD-9B68-65EA09D5E2E4")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface ISmtpMail
    {
        [DispId(1)]
        string Body{get;set;}

        [DispId(2)]
        bool BodyIsHtml{get;set;}

        [DispId(3)]
        string FromAddress{get;set;}

        [DispId(4)]
        string FromName{get;set;}

        [DispId(5)]
        string LastErrorMessage{get;}

        [DispId(6)]
        string Password{get;set;}

        [DispId(7)]
        string ServerAddress{get;set;}

        [DispId(8)]
        int ServerPort {get; set;}

        [DispId(9)]
        string SmtpAuthMethod{get;set;}

        [DispId(10)]
        string Subject{get;set;}

        [DispId(11)]
        string Username{get;set;}

        [DispId(12)]
        bool StartTLS {get; set;}

        [DispId(100)]
        void AddAttachment([In]string filename);

        [DispId(101)]
        void AddBcc(
            [In]string displayName,
            [In]string email);

        [DispId(102)]
        void AddCC(
            [In]string displayName,
            [In]string email);

        [DispId(103)]
        void AddTo(
            [In]string displayName,
            [In]string email);

        [DispId(104)]
        void AppendToBody([In] string text);

        [DispId(105)]
        bool Send();

        /// <summary>
        /// SaveLastError is declared before SetBodyFromBigString although its DispId is higher.
        /// Early-bound clients use declaration order for vtable slots and late-bound clients use
        /// DispIds, so neither may change.
        /// </summary>
        [DispId(107)]
        void SaveLastError(string filename);

        [DispId(106)]
        void SetBodyFromBigString([In] IBigString bigString);
    }
}

using System;
using System.Runtime.InteropServices;
using System.IO;

namespace MapiMail
{
    /// <summary>
    /// Sends e-mail through the default MAPI mail client.
    /// </summary>
    public class MailSender
    {
        #region [ MAPI Constants ]
        /// <summary>
        /// Recipient class: To.
        /// </summary>
        public const int MapiTo = 1;
        /// <summary>
        /// Show a logon dialog box if the user is not logged on.
        /// </summary>
        public const int MapiLogonUi = 1;
        /// <summary>
        /// Show the compose dialog box so the user can edit the message before sending.
        /// </summary>
        public const int MapiDialog = 8;
        #endregion

        #region [ DLL Import ]
        /// <summary>
        /// Send Mail using the MAPI interface.
        /// </summary>
        /// <param name="sess">Session handle, or zero for a new session.</param>
        /// <param name="uiParam">Parent window handle if MAPI_DIALOG flag is used.</param>
        /// <param name="lpszMessage">Pointer to the message structure.</param>
        /// <param name="flg">Send option flags.</param>
        /// <param name="uiReserved">Reserved for future use. Must be 0.</param>
        /// <returns>Returns success if success or error code if fails.</returns>
        [DllImport("mapi32.dll", EntryPoint = "MAPISendMail")]
        public static extern int MAPISendMail(IntPtr sess, IntPtr uiParam, IntPtr lpszMessage, uint flg, uint uiReserved);
        #endregion

        #region [ Main send mail method ]
        /// <summary>
        /// Send e-mail using the default mail system configured in windows.
        /// </summary>
        /// <param name="to">Name and address of the recipient.</param>
        /// <param name="subject">Subject of the message.</param>
        /// <param name="body">Note text of the message.</param>
        /// <param name="attachmentPath">Full path of the file to attach.</param>
        /// <returns>Returns the MAPI result code.</returns>
        public static int SendMail(string to, string subject, string body, string attachmentPath)
        {
            // One attachment is described; PathName is the full path given by the caller, and a
            // null FileName leaves the name the recipient sees to the mail client.
            MapiFileDescription file = new MapiFileDescription();
            file.Reserved = 0;
            file.Flags = 0;
            file.FileType = IntPtr.Zero;
            file.Position = 0;
            file.PathName = attachmentPath;
            file.FileName = null;

            // The message and the recipient and file descriptors are copied into unmanaged memory,
            // because MAPISendMail takes raw pointers rather than managed structures.
            MapiMessage message = new MapiMessage();
            message.FileCount = 1;
            // Files points to one unmanaged MapiFileDescription, which matches FileCount = 1. That
            // block must stay allocated until MAPISendMail returns.
            IntPtr filePtr = Marshal.AllocCoTaskMem(Marshal.SizeOf(file));
            // fDeleteOld is false because the block is freshly allocated and holds no earlier
            // structure to release.
            Marshal.StructureToPtr(file, filePtr, false);
            message.Files = filePtr;
            message.Subject = subject;
            message.NoteText = body;
            message.RecipientCount = 1;

            MapiRecipient recipient = new MapiRecipient();
            recipient.Reserved = 0;
            recipient.RecipClass = MapiTo;
            // The same string is passed as both display name and address, so the caller supplies
            // one value for both.
            recipient.Name = to;
            recipient.Address = to;
            recipient.EntryIdSize = 0;
            recipient.EntryId = IntPtr.Zero;
            // RecipientCount is 1, so Recipients points at exactly one MapiRecipient.
            IntPtr recipientPtr = Marshal.AllocCoTaskMem(Marshal.SizeOf(recipient));
            Marshal.StructureToPtr(recipient, recipientPtr, false);
            message.Recipients = recipientPtr;

            // The message structure is marshalled last, after Files and Recipients are set, so the
            // copy holds the final pointer values.
            IntPtr lpMsg = Marshal.AllocCoTaskMem(Marshal.SizeOf(message));
            Marshal.StructureToPtr(message, lpMsg, false);

            int iReturnCode = 0;
            try
            {
                // MapiLogonUi | MapiDialog (1 | 8 = 9) lets MAPI ask for a logon and shows the
                // compose window so the user can edit the message before it is sent. A zero
                // session handle asks for a new session.
                iReturnCode = MAPISendMail(IntPtr.Zero, IntPtr.Zero, lpMsg, MapiLogonUi | MapiDialog, 0);
            }
            catch (Exception ex)
            {
                //just in case user has no default mail client setup
                iReturnCode = Marshal.GetHRForException(ex);
            }

            // The three blocks are freed only after the call returns. StructureToPtr also
            // allocated ANSI copies of the string fields, and FreeCoTaskMem does not release
            // those.
            Marshal.FreeCoTaskMem(filePtr);
            Marshal.FreeCoTaskMem(recipientPtr);
            Marshal.FreeCoTaskMem(lpMsg);

            // When the call throws, for example when no mail client is registered, the method
            // returns the exception's failure code.
            return iReturnCode;
        }
        #endregion

        #region [ MAPI structures ]
        /// <summary>
        /// Structure that defines a recipient or sender.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        internal struct MapiRecipient
        {
            /// <summary>
            /// Ignored.
            /// </summary>
            internal uint Reserved;
            /// <summary>
            /// Recipient type: Originator, To, Cc or Bcc.
            /// </summary>
            internal uint RecipClass;
            /// <summary>
            /// Name of recipient or sender.
            /// </summary>
            [MarshalAs(UnmanagedType.LPStr)]
            internal string Name;
            /// <summary>
            /// Value that matches one of the supported address types.
            /// </summary>
            [MarshalAs(UnmanagedType.LPStr)]
            internal string Address;
            /// <summary>
            /// Ignored.
            /// </summary>
            internal uint EntryIdSize;
            /// <summary>
            /// Ignored.
            /// </summary>
            internal IntPtr EntryId;
        }

        /// <summary>
        /// Structure that describes a file attachment.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        internal struct MapiFileDescription
        {
            /// <summary>
            /// Ignored.
            /// </summary>
            internal uint Reserved;
            /// <summary>
            /// Attachment flags.
            /// </summary>
            internal uint Flags;
            /// <summary>
            /// Position of the attachment in the message body.
            /// </summary>
            internal uint Position;
            /// <summary>
            /// Full path of the attached file.
            /// </summary>
            [MarshalAs(UnmanagedType.LPStr)]
            internal string PathName;
            /// <summary>
            /// File name seen by the recipient.
            /// </summary>
            [MarshalAs(UnmanagedType.LPStr)]
            internal string FileName;
            /// <summary>
            /// Pointer to the file type descriptor.
            /// </summary>
            internal IntPtr FileType;
        }

        /// <summary>
        /// Structure that defines the message parameters.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        internal struct MapiMessage
        {
            /// <summary>
            /// Ignored.
            /// </summary>
            internal uint Reserved;
            /// <summary>
            /// Null or message subject.
            /// </summary>
            [MarshalAs(UnmanagedType.LPStr)]
            internal string Subject;
            /// <summary>
            /// Null or note text string.
            /// </summary>
            [MarshalAs(UnmanagedType.LPStr)]
            internal string NoteText;
            /// <summary>
            /// Null or the message class.
            /// </summary>
            [MarshalAs(UnmanagedType.LPStr)]
            internal string MessageType;
            /// <summary>
            /// Null or the timestamp. MAPI will assign value.
            /// </summary>
            [MarshalAs(UnmanagedType.LPStr)]
            internal string DateReceived;
            /// <summary>
            /// Null or the conversation thread identifier.
            /// </summary>
            [MarshalAs(UnmanagedType.LPStr)]
            internal string ConversationId;
            /// <summary>
            /// Message flags.
            /// </summary>
            internal uint Flags;
            /// <summary>
            /// Message originator descriptor pointer.
            /// </summary>
            internal IntPtr Originator;
            /// <summary>
            /// Number of recipients.
            /// </summary>
            internal uint RecipientCount;
            /// <summary>
            /// Recipient array.
            /// </summary>
            internal IntPtr Recipients;
            /// <summary>
            /// Number of attachments.
            /// </summary>
            internal uint FileCount;
            /// <summary>
            /// File array.
            /// </summary>
            internal IntPtr Files;
        }
        #endregion
    }
}

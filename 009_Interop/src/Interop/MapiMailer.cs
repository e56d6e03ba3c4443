/*
 * Sends one mail with one recipient and one attachment through MAPISendMail in mapi32.dll.
 * SendMail fills the attachment and recipient structures and copies each into a CoTaskMem block.
 * It stores those pointers in the message structure, copies the message last and passes that
 * pointer to the native call. The three blocks are freed after the call, and the native result or
 * an exception's HRESULT is returned.
 */
using System;
using System.Runtime.InteropServices;

namespace Interop
{
    public class MapiMailer
    {
        #region API Function

        // INPUT PARAM
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        internal struct MapiMessage
        {
            /// <summary>
            /// Sequential layout makes this field order the native order, so fields here and in the
            /// other two structures must not be reordered, added or removed.
            /// </summary>
            internal uint Reserved;
            [MarshalAs(UnmanagedType.LPStr)]
            internal string Subject;
            [MarshalAs(UnmanagedType.LPStr)]
            internal string NoteText;
            [MarshalAs(UnmanagedType.LPStr)]
            internal string MessageType;
            [MarshalAs(UnmanagedType.LPStr)]
            internal string DateReceived;
            [MarshalAs(UnmanagedType.LPStr)]
            internal string ConversationId;
            internal uint Flags;
            /// <summary>
            /// SendMail leaves Reserved, Flags, Originator, MessageType, DateReceived and
            /// ConversationId at their defaults of zero or null.
            /// </summary>
            internal IntPtr Originator;
            internal uint RecipCount;
            internal IntPtr Recipients;
            internal uint FileCount;
            internal IntPtr Files;
        }

        // INPUT PARAM
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        internal struct MapiRecipient
        {
            internal uint Reserved;
            internal uint RecipClass;
            [MarshalAs(UnmanagedType.LPStr)]
            internal string Name;
            [MarshalAs(UnmanagedType.LPStr)]
            internal string Address;
            internal uint EntrySize;
            internal IntPtr EntryId;
        }
        
        // INPUT PARAM
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        internal struct MapiHeader
        {
            internal uint Version;
            internal uint Options;
            internal uint Length;
            [MarshalAs(UnmanagedType.LPStr)]
            internal string Text;
            [MarshalAs(UnmanagedType.LPStr)]
            internal string Tag;
            internal IntPtr Handle;
        }


        /// <summary>
        /// The flags value 8 | 1 passed by SendMail equals DialogFlag | LogonUiFlag, which is 9.
        /// </summary>
        public const int LogonUiFlag = 1;
        public const int ModalFlag = 1;
        public const int DialogFlag = 8;

        [DllImport("mapi32.dll", EntryPoint = "MAPISendMail")]
        public static extern int MAPISendMail(IntPtr sessionId, IntPtr hwnd, IntPtr message, uint flg, uint reserved);

        public static int SendMail(string toAddress, string subject, string body, string attachmentPath)
        {
            // Only Text carries data, set to the attachment path; the numeric and handle fields
            // stay zero and Tag stays null.
            MapiHeader file = new MapiHeader();

            file.Version = 0;
            file.Options = 0;
            file.Handle = IntPtr.Zero;
            file.Length = 0;
            file.Text = attachmentPath;
            file.Tag = null;

            MapiMessage message = new MapiMessage();
            // FileCount is always 1, so one attachment descriptor is sent even when attachmentPath
            // is null.
            message.FileCount = 1;

            // The attachment is copied to unmanaged memory before the message is marshaled,
            // because the message block must hold this already-allocated pointer.
            IntPtr pFile = System.Runtime.InteropServices.Marshal.AllocCoTaskMem(System.Runtime.InteropServices.Marshal.SizeOf(file));
            System.Runtime.InteropServices.Marshal.StructureToPtr(file, pFile, false);
            message.Files = pFile;

            message.Subject = subject;
            message.NoteText = body;
            message.RecipCount = 1;

            MapiRecipient recip = new MapiRecipient();
            recip.Reserved = 0;
            recip.RecipClass = 1;//收件人类型：原收件人
            // The same string serves as both the display name and the address.
            recip.Name = toAddress;
            recip.Address = toAddress;
            recip.EntrySize = 0;
            recip.EntryId = IntPtr.Zero;

            IntPtr pRecip = System.Runtime.InteropServices.Marshal.AllocCoTaskMem(System.Runtime.InteropServices.Marshal.SizeOf(recip));
            System.Runtime.InteropServices.Marshal.StructureToPtr(recip, pRecip, false);
            message.Recipients = pRecip;

            // The message is marshaled last, after Files and Recipients are set, because
            // StructureToPtr copies the current field values and marshaling it earlier would store
            // zero pointers.
            IntPtr pMessage = System.Runtime.InteropServices.Marshal.AllocCoTaskMem(System.Runtime.InteropServices.Marshal.SizeOf(message));
            System.Runtime.InteropServices.Marshal.StructureToPtr(message, pMessage, false);

            // If the call throws, for example when mapi32.dll cannot be loaded, the exception's
            // failure code is returned instead.
            int Err = 0;
            try
            {
                Err = MAPISendMail(IntPtr.Zero, IntPtr.Zero, pMessage, 8 | 1, 0);
            }
            catch (Exception ex) { Err = System.Runtime.InteropServices.Marshal.GetHRForException(ex); }
            // The catch above handles every exception, so these frees run whether or not the
            // native call succeeded.
            System.Runtime.InteropServices.Marshal.FreeCoTaskMem(pFile);
            System.Runtime.InteropServices.Marshal.FreeCoTaskMem(pRecip);
            System.Runtime.InteropServices.Marshal.FreeCoTaskMem(pMessage);
            return Err;
        }
        #endregion
    }
}

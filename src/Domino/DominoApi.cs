/*
 * Declares COM interop views of two COM interfaces, each bound by its GUID, so managed code can
 * call a COM component through runtime-generated wrappers rather than managed method bodies. Every
 * member carries a DispId and InternalCall. MarshalAs attributes fix how values cross the
 * boundary: strings as BSTRs, loosely typed results as VARIANT structs surfaced as object, and
 * object results as interface pointers. Optional parameters carry DefaultParameterValue so callers
 * may leave them out. Warning 1591 for missing XML docs is turned off across the declarations and
 * restored afterwards.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

//*******************************NOTES*********************************/
#pragma warning disable 1591

namespace Domino
{
    //*******************************NOTES*********************************/
    [ComImport, Guid("29131567-2EED-1069-BF5D-00DD011186B7")]
    [DefaultMember("UniversalID")]
    public interface IDocument
    {
        /// <summary>
        /// Only a getter is declared, so managed code can read this flag but not set it.
        /// </summary>
        [DispId(1610743818)]
        bool HasEmbedded { [DispId(1610743818), MethodImpl(MethodImplOptions.InternalCall)] get; }
        /// <summary>
        /// Comes back as a VARIANT typed as object, so the caller must cast or inspect the value
        /// itself.
        /// </summary>
        [DispId(1610743827)]
        object Items { [DispId(1610743827), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Struct)] get; }
        /// <summary>
        /// DispId 0 together with DefaultMember makes this the default property, so a late-bound
        /// read of the object itself resolves here. It is both readable and writable as a BSTR.
        /// </summary>
        [DispId(0)]
        string UniversalID { [DispId(0), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(0), MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }

        /// <summary>
        /// bReplace is passed as false when the caller omits it.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1610743850)]
        void CopyAllItems([In, MarshalAs(UnmanagedType.Interface)] NotesDocument pIDoc, [In, Optional, DefaultParameterValue(false)] bool bReplace);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1610743856)]
        [return: MarshalAs(UnmanagedType.Interface)]
        NotesEmbeddedObject GetAttachment([In, MarshalAs(UnmanagedType.BStr)] string pFilename);
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(1610743857), MethodImpl(MethodImplOptions.InternalCall)]
        NotesItem GetFirstItem([In, MarshalAs(UnmanagedType.BStr)] string pName);
        [DispId(1610743858), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object GetItemValue([In, MarshalAs(UnmanagedType.BStr)] string pName);
        [DispId(1610743862), MethodImpl(MethodImplOptions.InternalCall)]
        bool Remove([In] bool bForce);
        /// <summary>
        /// When the name is omitted, "Body" is passed.
        /// </summary>
        [DispId(1610743872), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        NotesMIMEEntity GetMIMEEntity([In, Optional, DefaultParameterValue("Body"), MarshalAs(UnmanagedType.BStr)] string pName);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1610743875)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object GetReceivedItemText();
    }
    //*******************************NOTES*********************************/
    [ComImport, Guid("29131578-2EED-1069-BF5D-00DD011186B7"), DefaultMember("UserName")]
    public interface ISession
    {
        /// <summary>
        /// The only settable member of ISession. Both accessors share one DispId.
        /// </summary>
        [DispId(1610743816)]
        bool ConvertMime { [DispId(1610743816), MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(1610743816)] [param: In] set; }
        [DispId(0)]
        string UserName { [DispId(0), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        /// <summary>
        /// bCreateonfail is passed as true unless the caller supplies false.
        /// </summary>
        [DispId(1610743841), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        NotesDatabase GetDatabase([In, MarshalAs(UnmanagedType.BStr)] string pServer, [In, MarshalAs(UnmanagedType.BStr)] string pFile, [In, Optional, DefaultParameterValue(true)] bool bCreateonfail);
        [DispId(1610743845), MethodImpl(MethodImplOptions.InternalCall)]
        void Initialize([In, Optional, DefaultParameterValue(""), MarshalAs(UnmanagedType.BStr)] string pPassword);
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(1610743855), MethodImpl(MethodImplOptions.InternalCall)]
        NotesDXLExporter CreateDXLExporter();
    }
}
 #pragma warning restore 1591

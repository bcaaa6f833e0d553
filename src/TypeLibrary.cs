/*
 * Managed declarations of COM types, so .NET code can call a selector and qualifier component
 * through its interfaces and receive its ExpandPath event. The runtime forwards calls on the
 * interfaces to the COM object that the GUIDs identify, and the DispIds fix the member numbers
 * that late-bound callers use. The enums give the numeric values that cross that boundary.
 */
namespace CommonSelectorsModel
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Declares no members of its own; IQualifiers2 derives from it and adds every callable member.
    /// </summary>
    [ComImport, Guid("5ebe82fa-c376-4086-97ef-5692d8a624b7"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
    public interface IQualifiers
    {
    }

    [ComImport, Guid("98894e9e-b6b3-4baa-a3b7-03c4f946fea3"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
    public interface IQualifiers2 : IQualifiers
    {
        /// <summary>
        /// The getter and setter share DispId 0x201, so through IDispatch they are the get and put
        /// of one property; the string crosses as a BSTR.
        /// </summary>
        [DispId(0x201)]
        string Id
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(0x201)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall), DispId(0x201)]
            [param: MarshalAs(UnmanagedType.BStr), In]
            set;
        }
        [DispId(0x202)]
        string Name
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(0x202)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall), DispId(0x202)]
            [param: MarshalAs(UnmanagedType.BStr), In]
            set;
        }
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x203)]
        void AddQualifier([MarshalAs(UnmanagedType.BStr), In] string ext);
        /// <summary>
        /// UnmanagedType.Struct on an object return marshals it as a VARIANT, so the caller must
        /// check the runtime type of what comes back.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x204)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object GetQualifiers();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x205)]
        void ClearQualifiers();
        [DispId(0x206)]
        string ImplementationObject
        {
            // FHidden hides this property from type-library browsers, but it can still be called
            // by DispId 0x206.
            [MethodImpl(MethodImplOptions.InternalCall), DispId(0x206), TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall), DispId(0x206), TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [param: MarshalAs(UnmanagedType.BStr), In]
            set;
        }
    }

    /// <summary>
    /// The interface is IDispatch-only, so the component raises ExpandPath by DispId 1 and not
    /// through a vtable.
    /// </summary>
    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIDispatch), TypeLibType(TypeLibTypeFlags.FDispatchable), Guid("af646e79-2aca-4b87-a67f-694d30cfdee6")]
    public interface _ISelectorEvents
    {
        /// <summary>
        /// The result comes back through expandedPath, an out BSTR, so every handler must assign
        /// it.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1)]
        void ExpandPath([MarshalAs(UnmanagedType.BStr), In] string path, [MarshalAs(UnmanagedType.BStr)] out string expandedPath);
    }

    /// <summary>
    /// .NET event view of _ISelectorEvents; the runtime creates the provider named here for a
    /// component's object.
    /// </summary>
    [ComEventInterface(typeof(_ISelectorEvents), typeof(_ISelectorEvents_EventProvider))]
    public interface _ISelectorEvents_Event
    {
        event _ISelectorEvents_ExpandPathEventHandler ExpandPath;
    }

    /// <summary>
    /// ComVisible(false) keeps the delegate out of COM; its signature matches ExpandPath, so it can
    /// serve as the handler type for the event.
    /// </summary>
    [ComVisible(false)]
    public delegate void _ISelectorEvents_ExpandPathEventHandler([MarshalAs(UnmanagedType.BStr), In] string path, [MarshalAs(UnmanagedType.BStr)] out string expandedPath);

    /// <summary>
    /// The values combine bits: PATH is 1, QUALIFIERS is 2 and VOLREFS is 4, so PATH_AND_VOLREFS is
    /// 1|4 = 5 and ALL is 7.
    /// </summary>
    public enum eEXPANDED_PROPERTIES
    {
        EXPANDED_PROPERTIES_ALL = 7,
        EXPANDED_PROPERTIES_NONE = 0,
        EXPANDED_PROPERTIES_PATH = 1,
        EXPANDED_PROPERTIES_PATH_AND_QUALIFIERS = 3,
        EXPANDED_PROPERTIES_PATH_AND_VOLREFS = 5,
        EXPANDED_PROPERTIES_QUALIFIERS = 2,
        EXPANDED_PROPERTIES_QUALIFIERS_AND_VOLREFS = 6,
        EXPANDED_PROPERTIES_VOLREFS = 4
    }

    public enum ePARTICIPATION_TYPE
    {
        EXCLUDE = 1,
        /// <summary>
        /// INCLUDE is 0, so a default-initialized value means include.
        /// </summary>
        INCLUDE = 0
    }

    public enum eQUALIFIER_SCOPE
    {
        APPLY_NONE = 0,
        /// <summary>
        /// BOTH is 3, the bitwise OR of FILES_ONLY (1) and DIRECTORIES_ONLY (2).
        /// </summary>
        BOTH = 3,
        DIRECTORIES_ONLY = 2,
        FILES_ONLY = 1
    }

    public enum eQUALIFIER_TYPE
    {
        EXCLUDE_ADHOC = 4,
        EXCLUDE_BACKUP = 1,
        EXCLUDE_COMPRESS = 2,
        EXCLUDE_ENCRYPT = 3,
        FIXED_DELTA = 5,
        /// <summary>
        /// INCLUDE_BACKUP is 0, which makes it the type's default value; the six values run from 0
        /// to 5.
        /// </summary>
        INCLUDE_BACKUP = 0
    }
}

// ATL's native code that Module's own helpers call. Nothing outside Module calls it.
internal partial class Module
{
    public static uint IsWin9xGuard;
    public static bool IsWin9x;

    /// <summary>
    /// Unmanaged with PreserveSig marks a body compiled to native code in this same assembly,
    /// called with its native signature and no HRESULT-to-exception conversion;
    /// SuppressUnmanagedCodeSecurity drops the runtime's permission check on the transition. The
    /// externs below follow the same pattern.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public extern static unsafe void AtlThrow(int p0);

    /// <summary>
    /// Returns a raw native pointer, and the garbage collector does not track what it points to.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public extern static unsafe ATL.CStringData* CSimpleStringT_CloneData(ATL.CStringData* p0);

    /// <summary>
    /// Each CSimpleStringT_ call takes the string object by pointer, so a managed caller has to
    /// pass a pointer that stays fixed until the call returns.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public extern static unsafe void CSimpleStringT_Fork(ATL.CSimpleStringT* p0, int p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public extern static unsafe void CSimpleStringT_Reallocate(ATL.CSimpleStringT* p0, int p1);

    /// <summary>
    /// The bytes behind the sbyte pointer must stay pinned for the whole call, for example through
    /// a fixed statement.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public extern static unsafe void CSimpleStringT_SetString(ATL.CSimpleStringT* p0, sbyte* p1, int p2);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public extern static unsafe void CSimpleStringT_Append(ATL.CSimpleStringT* p0, sbyte* p1, int p2);

    /// <summary>
    /// Both arguments are string objects passed by pointer, and both must stay valid for the call.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public extern static unsafe void CSimpleStringT_Assign(ATL.CSimpleStringT* p0, ATL.CSimpleStringT* p1);
}

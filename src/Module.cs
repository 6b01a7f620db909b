/*
 * Exposes native C runtime, Win32, OLE and TPIClient entry points as static extern methods,
 * alongside managed versions of ATL-style helper routines that work on native objects through raw
 * pointers. Most helpers take a pointer to the object as their first argument (h or p) and read or
 * write its fields at fixed byte offsets. Pointers and handles are stored as 4-byte ints
 * throughout, so every offset matches a 4-byte pointer layout. The string helpers keep a 16-byte
 * reference-counted header just before the characters and hand changes to
 * CSimpleStringT_SetString, Append, Fork, PrepareWrite2 and Reallocate. The buffer helpers use a
 * 128-byte inline area and fall back to malloc for larger requests. Failures come back as HRESULT
 * return values or go to AtlThrow as E_OUTOFMEMORY or a converted Win32 error, and the only shared
 * state touched here is the IsWin9xGuard and IsWin9x pair that InitPlatformThunk fills on its
 * first call.
 */
using System.Runtime.InteropServices;

internal partial class Module
{
    /// <summary>
    /// Native allocator used by CCRTAllocator_Allocate, CAtlSafeAllocBufferManager_Allocate,
    /// CTempBuffer_AllocateHeap and CW2A_Init; a null return is its only failure signal, and the
    /// helpers below release such blocks with free.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public extern static unsafe void* malloc(uint p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public extern static unsafe void free(void* p0);

    /// <summary>
    /// _resetstkoflw restores the stack guard page after a stack overflow has been caught; it
    /// returns nonzero on success.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public extern static int _resetstkoflw();

    /// <summary>
    /// The 32-bit atomic exchange behind InterlockedExchangePointer and InitPlatformThunk; it
    /// returns the value the target held before the swap.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public extern static unsafe int InterlockedExchange(int* p0, int p1);

    /// <summary>
    /// GetACP returns the process ANSI code page as a real page number, unlike the constant that
    /// AtlGetConversionACP reports.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public extern static uint GetACP();

    /// <summary>
    /// GetLocaleInfoA writes into a caller buffer whose size in characters is the last argument,
    /// and returns 0 on failure.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public extern static unsafe int GetLocaleInfoA(uint p0, uint p1, sbyte* p2, int p3);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public extern static uint GetThreadLocale();

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public extern static unsafe int GetVersionExA(_OSVERSIONINFOA* p0);

    /// <summary>
    /// MultiByteToWideChar and WideCharToMultiByte return 0 on failure, with the reason available
    /// from GetLastError; CW2A_Init relies on that to route failures into AtlThrowLastWin32.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public extern static unsafe int MultiByteToWideChar(uint p0, uint p1, sbyte* p2, int p3, ushort* p4, int p5);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public extern static unsafe int WideCharToMultiByte(uint p0, uint p1, ushort* p2, int p3, sbyte* p4, int p5, sbyte* p6, int* p7);

    /// <summary>
    /// With a zero argument count and a null argument array, RaiseException raises a structured
    /// exception carrying only a code and flags; AtlRaiseException and CSimpleArray_GetAt call it
    /// that way.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public extern static unsafe void RaiseException(uint p0, uint p1, uint p2, uint* p3);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public extern static unsafe void _CxxThrowException(void* p0, _s__ThrowInfo* p1);

    /// <summary>
    /// GetLastError reads the calling thread's last Win32 error, so AtlThrowLastWin32 must run
    /// before any other call that could overwrite it.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public extern static uint GetLastError();

    /// <summary>
    /// Critical-section setup and teardown used by CComCriticalSection_Init and
    /// CComCriticalSection_Term; a section must be initialized before it is used and deleted at
    /// most once.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public extern static unsafe void InitializeCriticalSection(_RTL_CRITICAL_SECTION* p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public extern static unsafe void DeleteCriticalSection(_RTL_CRITICAL_SECTION* p0);

    /// <summary>
    /// BSTR length and allocation used by the CComBSTR copy helpers; SysStringByteLen gives the
    /// byte count without the terminator and SysAllocStringByteLen copies exactly that many bytes,
    /// so embedded nulls survive a copy.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public extern static unsafe uint SysStringByteLen(ushort* p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public extern static unsafe ushort* SysAllocStringByteLen(sbyte* p0, uint p1);

    /// <summary>
    /// VariantCopy clears whatever the destination held before copying, which is why
    /// CComVariant_CopyConstruct marks the destination as empty first.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public extern static unsafe int VariantCopy(tagVARIANT* p0, tagVARIANT* p1);

    /// <summary>
    /// Atomic counters; CStringData_AddRef uses the increment on the reference count at byte 12 of
    /// a string header.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public extern static unsafe int InterlockedIncrement(int* p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public extern static unsafe int InterlockedDecrement(int* p0);

    /// <summary>
    /// GetVersion sets its top bit on the Windows 9x family, which InitPlatformThunk tests as bit
    /// 31.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public extern static uint GetVersion();

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public extern static unsafe int lstrcmpiA(sbyte* p0, sbyte* p1);

    /// <summary>
    /// lstrlenW counts UTF-16 units up to but not including the terminator; CW2A_Init adds one so
    /// the terminator is converted too.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public extern static unsafe int lstrlenW(ushort* p0);

    /// <summary>
    /// wcscpy copies up to and including the terminator with no bound, so the destination must be
    /// sized from lstrlenW plus one.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public extern static unsafe ushort* wcscpy(ushort* p0, ushort* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public extern static unsafe int lstrlenA(sbyte* p0);

    /// <summary>
    /// CharLowerA and CharUpperA convert a string in place and return the same pointer they were
    /// given.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public extern static unsafe sbyte* CharLowerA(sbyte* p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public extern static unsafe sbyte* CharUpperA(sbyte* p0);

    /// <summary>
    /// _localtime64 converts a 64-bit time into a tm held in C runtime storage, or returns null
    /// when the value can't be represented; each CTime getter checks for null before reading a
    /// field.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public extern static unsafe tm* _localtime64(long* p0);

    /// <summary>
    /// Declarations carrying DllImport resolve their entry point in the TPIClient library by member
    /// name; the others are marked only as unmanaged native methods. PreserveSig makes every status
    /// come back as a plain return value rather than an exception, so callers must test the results
    /// themselves.
    /// </summary>
    [DllImport("TPIClient")]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public extern static unsafe int TPI_GetColDataLenByFieldName(void* p0, STRU_RECORDSET* p1, sbyte* p2);

    [DllImport("TPIClient")]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public extern static unsafe int TPI_GetColDataLen(void* p0, STRU_RECORDSET* p1, int p2);

    [DllImport("TPIClient")]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public extern static unsafe int TPI_IsValidCon(void* p0);

    [DllImport("TPIClient")]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public extern static unsafe int TPI_GetTableCount(void* p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public extern static unsafe int TPI_GetTableNameBySn(void* p0, int p1, sbyte* p2);

    [DllImport("TPIClient")]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public extern static unsafe int TPI_RefreshTable(void* p0);

    [DllImport("TPIClient")]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public extern static unsafe int TPI_GetViewCount(void* p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public extern static unsafe int TPI_GetViewNameBySn(void* p0, int p1, sbyte* p2);

    /// <summary>
    /// TPI_CloseRecordSet takes the same STRU_RECORDSET pointer type that TPI_OpenRecordSet and the
    /// similarity searcher calls return.
    /// </summary>
    [DllImport("TPIClient")]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public extern static unsafe int TPI_CloseRecordSet(STRU_RECORDSET* p0);

    [DllImport("TPIClient")]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public extern static unsafe int TPI_GetRecordSetCount(STRU_RECORDSET* p0);

    /// <summary>
    /// The navigation and position queries return a one-byte native bool, so MarshalAs U1 is
    /// needed; without it the result would be marshaled as a four-byte Win32 BOOL.
    /// </summary>
    [DllImport("TPIClient")]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.U1)]
    public extern static unsafe bool TPI_MoveFirst(STRU_RECORDSET* p0);

    [DllImport("TPIClient")]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.U1)]
    public extern static unsafe bool TPI_MoveNext(STRU_RECORDSET* p0);

    [DllImport("TPIClient")]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.U1)]
    public extern static unsafe bool TPI_MovePrev(STRU_RECORDSET* p0);

    [DllImport("TPIClient")]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.U1)]
    public extern static unsafe bool TPI_MoveLast(STRU_RECORDSET* p0);

    [DllImport("TPIClient")]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.U1)]
    public extern static unsafe bool TPI_Move(STRU_RECORDSET* p0, int p1);

    [DllImport("TPIClient")]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.U1)]
    public extern static unsafe bool TPI_IsEOF(STRU_RECORDSET* p0);

    [DllImport("TPIClient")]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.U1)]
    public extern static unsafe bool TPI_IsBOF(STRU_RECORDSET* p0);

    /// <summary>
    /// These record set edits take only the record set pointer and report through their int return
    /// value.
    /// </summary>
    [DllImport("TPIClient")]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public extern static unsafe int TPI_Delete(STRU_RECORDSET* p0);

    [DllImport("TPIClient")]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public extern static unsafe int TPI_AddNew(STRU_RECORDSET* p0);

    [DllImport("TPIClient")]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public extern static unsafe int TPI_Edit(STRU_RECORDSET* p0);

    [DllImport("TPIClient")]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public extern static unsafe int TPI_Update(STRU_RECORDSET* p0);

    [DllImport("TPIClient")]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public extern static unsafe int TPI_CancelUpdate(STRU_RECORDSET* p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public extern static unsafe int TPI_GetRecordTableName(STRU_RECORDSET* p0, sbyte* p1);

    [DllImport("TPIClient")]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public extern static unsafe int TPI_GetFieldCount(STRU_RECORDSET* p0);

    [DllImport("TPIClient")]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public extern static unsafe int TPI_GetFieldName(STRU_RECORDSET* p0, int p1, sbyte* p2);

    /// <summary>
    /// TPI_GetFieldType writes a raw type code through its int pointer; ToFieldDataType converts
    /// int codes from 0 to 16 into TPI.FieldDataType.
    /// </summary>
    [DllImport("TPIClient")]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public extern static unsafe int TPI_GetFieldType(STRU_RECORDSET* p0, int p1, int* p2);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public extern static unsafe int TPI_GetTableSize(STRU_RECORDSET* p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public extern static unsafe int TPI_GetTablePath(STRU_RECORDSET* p0, sbyte* p1);

    [DllImport("TPIClient")]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public extern static unsafe int TPI_LockQuery(void* p0, STRU_RECORDSET* p1, int p2);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public extern static unsafe int TPI_GetServerPath(void* p0, sbyte* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public extern static unsafe int TPI_GetServerDiskInfo(void* p0, TPI_DISKINFO* p1, int* p2);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public extern static unsafe void mz(void* p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public extern static unsafe int TPI_TM_GetDomainNameList(void* p0, sbyte* p1, int* p2, int p3);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public extern static unsafe void* na(uint p0);

    [DllImport("TPIClient")]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public extern static unsafe int TPI_TM_CloseDomain(void* p0, int p1);

    [DllImport("TPIClient")]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public extern static unsafe int TPI_TM_SimSearcher_Begin(void* p0, int p1);

    /// <summary>
    /// A bool parameter without MarshalAs uses the default P/Invoke marshaling for bool, which is a
    /// four-byte Win32 BOOL.
    /// </summary>
    [DllImport("TPIClient")]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public extern static unsafe int TPI_TM_TextClassifierLearner_Init(void* p0, int p1, int p2, bool p3);

    [DllImport("TPIClient")]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public extern static unsafe int TPI_TM_TextClassifierLearner_ShutDown(void* p0, int p1);

    [DllImport("TPIClient")]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public extern static unsafe int TPI_TM_TextClassifierLearner_AddStructralSample_Begin(void* p0, int p1);

    [DllImport("TPIClient")]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public extern static unsafe int TPI_TM_TextClassifier_Init(void* p0, int p1, int p2, int p3);

    [DllImport("TPIClient")]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public extern static unsafe int TPI_TM_TextClassifier_ShutDown(void* p0, int p1, int p2);

    [DllImport("TPIClient")]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public extern static unsafe int TPI_TM_TextClassifier_AddStructralSample_Begin(void* p0, int p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public extern static unsafe int TPI_TM_TextClassifier_AddStructralSample_End(void* p0, int p1, sbyte* p2, int* p3, bool* p4, int p5, bool p6);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public extern static unsafe int TPI_TM_GetCurClassifiedText_VSMModel(void* p0, int p1, sbyte* p2, int* p3);

    [DllImport("TPIClient")]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public extern static unsafe int TPI_TM_VSMModelGenerator_Init(void* p0, int p1);

    [DllImport("TPIClient")]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public extern static unsafe int TPI_TM_VSMModelGenerator_ShutDown(void* p0, int p1);

    [DllImport("TPIClient")]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public extern static unsafe int TPI_TM_VSMModelGenerator_AddStructralSample_Begin(void* p0, int p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public extern static unsafe int TPI_TM_VSMModelGenerator_AddStructralSample_End(void* p0, int p1, sbyte* p2, int* p3, int p4, int p5, bool p6);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public extern static unsafe int TPI_TM_VSMModelGenerator_AddStructralSample_EndEx(void* p0, int p1, sbyte* p2, int* p3, int p4, int p5, bool p6);

    [DllImport("TPIClient")]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public extern static unsafe int TPI_TM_KeyWordExtrator_Init(void* p0, int p1);

    [DllImport("TPIClient")]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public extern static unsafe int TPI_TM_KeyWordExtrator_ShutDown(void* p0, int p1);

    [DllImport("TPIClient")]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public extern static unsafe int TPI_TM_KeyWordExtrator_AddStructralSample_Begin(void* p0, int p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public extern static unsafe int TPI_TM_KeyWordExtrator_AddStructralSample_End(void* p0, int p1, sbyte* p2, int* p3, int p4, bool p5);

    [DllImport("TPIClient")]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public extern static unsafe int TPI_GetRecordRelevant(void* p0, STRU_RECORDSET* p1);

    [DllImport("TPIClient")]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public extern static unsafe int TPI_GetQuerySQL(void* p0, STRU_RECORDSET* p1, sbyte* p2, int* p3);

    [DllImport("TPIClient")]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public extern static unsafe int TPI_IsEndPage(STRU_RECORDSET* p0);

    [DllImport("TPIClient")]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public extern static unsafe int TPI_RefreshVQDataSet(STRU_RECORDSET* p0);

    [DllImport("TPIClient")]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public extern static unsafe int TPI_GetVQRecordCount(STRU_RECORDSET* p0);

    [DllImport("TPIClient")]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public extern static unsafe int TPI_GetVQMaxRecordCount(STRU_RECORDSET* p0);

    [DllImport("TPIClient")]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public extern static unsafe int TPI_USP_GetTableCount(void* p0, int p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public extern static unsafe int TPI_USP_GetTableName(void* p0, int p1, int p2, sbyte* p3, int* p4);

    [DllImport("TPIClient")]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public extern static unsafe int TPI_ValidateQuery(STRU_RECORDSET* p0);

    [DllImport("TPIClient")]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public extern static unsafe int TPI_SetRecordCount(STRU_RECORDSET* p0, int p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public extern static unsafe void TPI_GetErrorMsg(int p0, sbyte* p1, int p2);

    /// <summary>
    /// memmove copies correctly even when the source and destination overlap, which
    /// CSimpleStringT_CopyCharsOverlapped depends on.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public extern static unsafe void* memmove(void* p0, void* p1, uint p2);

    /// <summary>
    /// strlen counts the bytes before the terminator and must not be given null; each string
    /// wrapper below that calls it checks for null first and uses length 0 instead.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public extern static unsafe uint strlen(sbyte* p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public extern static unsafe int UnregisterClassA(sbyte* p0, HINSTANCE__* p1);

    /// <summary>
    /// Called with a null argument, _time64 only returns the current time as seconds since the
    /// epoch, which CTime_GetCurrentTime stores.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public extern static unsafe long _time64(long* p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public extern static unsafe int TPI_CloseCon(void* p0);

    [DllImport("TPIClient")]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public extern static unsafe int TPI_GetFieldValue(STRU_RECORDSET* p0, int p1, sbyte* p2, int p3);

    /// <summary>
    /// CompareStringA returns 1, 2 or 3 for less than, equal or greater than, and 0 on failure.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public extern static unsafe int CompareStringA(uint p0, uint p1, sbyte* p2, int p3, sbyte* p4, int p5);

    /// <summary>
    /// GetEnvironmentVariableA returns the number of characters copied, the required size including
    /// the terminator when the buffer is too small, and 0 when the variable doesn't exist.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public extern static unsafe uint GetEnvironmentVariableA(sbyte* p0, sbyte* p1, uint p2);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public extern static unsafe int GetStringTypeExA(uint p0, uint p1, sbyte* p2, int p3, ushort* p4);

    /// <summary>
    /// strncpy adds no terminator when the source fills the count, while strncat always writes one
    /// after at most count characters, so the destinations need different sizing.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public extern static unsafe sbyte* strncpy(sbyte* p0, sbyte* p1, uint p2);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public extern static unsafe sbyte* strncat(sbyte* p0, sbyte* p1, uint p2);

    /// <summary>
    /// TPI_OpenCon receives TPI_LOGIN_PARA by value, writes through its int pointer and returns an
    /// untyped pointer.
    /// </summary>
    [DllImport("TPIClient")]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public extern static unsafe void* TPI_OpenCon(sbyte* p0, int p1, TPI_LOGIN_PARA p2, int* p3);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public extern static unsafe int TPI_CreateTable(void* p0, STRU_TABLE_INFO* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public extern static unsafe int TPI_CreateTable2(void* p0, STRU_TABLE_INFO* p1, sbyte* p2);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public extern static unsafe int TPI_DeleteTable(void* p0, sbyte* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public extern static unsafe int TPI_RenameTable(void* p0, sbyte* p1, sbyte* p2, sbyte* p3);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public extern static unsafe int TPI_TableNameExists(void* p0, sbyte* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public extern static unsafe int TPI_CloseTable(void* p0, sbyte* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public extern static unsafe int TPI_OpenTable(void* p0, sbyte* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public extern static unsafe int TPI_AppentStart(void* p0, sbyte* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public extern static unsafe int TPI_AppentTable(void* p0, TPI_ADD_RECORD* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public extern static unsafe int TPI_AppentEnd(void* p0, sbyte* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public extern static unsafe int TPI_ViewNameExists(void* p0, sbyte* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public extern static unsafe int TPI_CreateView(void* p0, sbyte* p1, sbyte* p2, bool p3);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public extern static unsafe int TPI_DeleteView(void* p0, sbyte* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public extern static unsafe int TPI_GetViewIndex(void* p0, sbyte* p1);

    /// <summary>
    /// TPI_OpenRecordSet returns a STRU_RECORDSET pointer and also writes through its int pointer.
    /// </summary>
    [DllImport("TPIClient")]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public extern static unsafe STRU_RECORDSET* TPI_OpenRecordSet(void* p0, sbyte* p1, int* p2);

    [DllImport("TPIClient")]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public extern static unsafe int TPI_SetHitWordMarkFlag(STRU_RECORDSET* p0, sbyte* p1, sbyte* p2);

    [DllImport("TPIClient")]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public extern static unsafe int TPI_SetFieldValue(STRU_RECORDSET* p0, int p1, sbyte* p2, int p3);

    [DllImport("TPIClient")]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public extern static unsafe int TPI_SetFieldValueByName(STRU_RECORDSET* p0, sbyte* p1, sbyte* p2, int p3);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public extern static unsafe int TPI_ExecSQL(void* p0, sbyte* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public extern static unsafe STRU_TABLE_INFO* TPI_GetTableInfoFromCache(void* p0, sbyte* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public extern static unsafe int TPI_PackTable(void* p0, sbyte* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public extern static unsafe int TPI_ImportTable(void* p0, sbyte* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public extern static unsafe int TPI_ClearTableByName(void* p0, sbyte* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public extern static unsafe int TPI_ReadFile(void* p0, sbyte* p1, sbyte* p2);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public extern static unsafe int TPI_WriteFile(void* p0, sbyte* p1, sbyte* p2);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public extern static unsafe void TPI_WriteLog(sbyte* p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public extern static unsafe int TPI_GetServerDirCount(void* p0, sbyte* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public extern static unsafe int TPI_MakeDir(void* p0, sbyte* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public extern static unsafe int TPI_RemoveDir(void* p0, sbyte* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public extern static unsafe int TPI_USPSetReplaceUrl(void* p0, sbyte* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public extern static unsafe int TPI_USPUrlGetContent(void* p0, sbyte* p1, sbyte* p2, int p3, int p4, int* p5, int p6, sbyte* p7, int* p8);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public extern static unsafe int TPI_TM_CreateDomainByTable(void* p0, sbyte* p1, sbyte* p2, sbyte* p3, sbyte* p4, sbyte* p5);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public extern static unsafe int TPI_TM_OpenDomain(void* p0, sbyte* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public extern static unsafe int TPI_TM_SimIndex(void* p0, sbyte* p1, sbyte* p2, sbyte* p3, int p4);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public extern static unsafe int TPI_TM_SimSearch_AddTxt(void* p0, int p1, sbyte* p2, int p3);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public extern static unsafe STRU_RECORDSET* TPI_TM_SimSearcher_End(void* p0, int p1, sbyte* p2, int* p3, int p4);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public extern static unsafe STRU_RECORDSET* TPI_TM_SimSearcher(void* p0, int p1, sbyte* p2, sbyte* p3, int* p4, int p5);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public extern static unsafe int TPI_TM_TextClassifierLearner_ByTable(void* p0, int p1, sbyte* p2, sbyte* p3, sbyte* p4, int p5, bool p6);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public extern static unsafe int TPI_TM_TextClassifierLearner_AddUnStructralSample(void* p0, int p1, sbyte* p2, sbyte* p3);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public extern static unsafe int TPI_TM_TextClassifierLearner_AddStructralSample_Do(void* p0, int p1, sbyte* p2, int p3);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public extern static unsafe int TPI_TM_TextClassifierLearner_AddStructralSample_End(void* p0, int p1, sbyte* p2);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public extern static unsafe int TPI_TM_TextClassifier_AddUnStructralSample(void* p0, int p1, sbyte* p2, int* p3, sbyte* p4, int p5, bool* p6, bool p7);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public extern static unsafe int TPI_TM_TextClassifier_AddStructralSample_Do(void* p0, int p1, sbyte* p2, int p3);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public extern static unsafe int TPI_TM_VSMModelGenerator_AddUnStructralSample(void* p0, int p1, sbyte* p2, int* p3, sbyte* p4, int p5, int p6, bool p7);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public extern static unsafe int TPI_TM_VSMModelGenerator_AddUnStructralSampleEx(void* p0, int p1, sbyte* p2, int* p3, sbyte* p4, int p5, int p6, bool p7);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public extern static unsafe int TPI_TM_VSMModelGenerator_AddStructralSample_Do(void* p0, int p1, sbyte* p2, int p3);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public extern static unsafe int TPI_TM_KeyWordExtrator_AddUnStructralSample(void* p0, int p1, sbyte* p2, int* p3, sbyte* p4, int p5, bool p6);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public extern static unsafe int TPI_TM_KeyWordExtrator_AddStructralSample_Do(void* p0, int p1, sbyte* p2, int p3);

    /// <summary>
    /// TPI_GetRelevantWords returns a one-byte bool, hence MarshalAs U1 on its return value.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.U1)]
    public extern static unsafe bool TPI_GetRelevantWords(void* p0, sbyte* p1, sbyte* p2, int p3, int p4, int p5, int p6, sbyte* p7);

    [DllImport("TPIClient")]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public extern static unsafe int TPI_SetCacheFields(STRU_RECORDSET* p0, sbyte* p1);

    [DllImport("TPIClient")]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public extern static unsafe int TPI_GetVQRecordCountByName(STRU_RECORDSET* p0, sbyte* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public extern static unsafe int TPI_NormalizeInput(sbyte* p0, sbyte* p1, sbyte* p2, int p3);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public extern static unsafe int TPI_USP_Connect(void* p0, sbyte* p1, uint p2, sbyte* p3, sbyte* p4);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public extern static unsafe int TPI_USP_IsTableExist(void* p0, int p1, sbyte* p2);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public extern static unsafe int TPI_GetTableType(void* p0, int p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public extern static unsafe int TPI_GetTableHandle2(void* p0, sbyte* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public extern static unsafe int TPI_GetTableHostIP(void* p0, int p1, sbyte* p2, int* p3);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public extern static unsafe TPI_EVENT* TPI_AppentRecText(void* p0, sbyte* p1, sbyte* p2);

    /// <summary>
    /// The @ prefix lets the C# keyword new be used as the member name.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public extern static unsafe void* @new(uint p0);

    [DllImport("TPIClient")]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public extern static unsafe int TPI_GetFieldValueByName(STRU_RECORDSET* p0, sbyte* p1, sbyte* p2, int p3);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public extern static unsafe int TPI_PredictRelevantConcept(void* p0, sbyte* p1, int p2, sbyte* p3, int* p4, bool p5, sbyte* p6, int p7);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public extern static unsafe int TPI_USP_ConTable(void* p0, sbyte* p1, sbyte* p2, sbyte* p3, ushort p4, sbyte* p5, sbyte* p6, sbyte* p7);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public extern static unsafe int TPI_FileExists(void* p0, sbyte* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public extern static void nb();

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public extern static unsafe int nc(void* p0, uint p1, void* p2);

    /// <summary>
    /// Swaps a pointer atomically by treating the slot as an int and the new pointer as its 32-bit
    /// value, then returns the previous contents as a pointer. If *pp held 0x1000 and pNew is
    /// 0x2000, the slot becomes 0x2000 and 0x1000 is returned.
    /// </summary>
    public static unsafe void* InterlockedExchangePointer(void** pp, void* pNew)
    {
        return (void*)Module.InterlockedExchange((int*)pp, (int)pNew);
    }

    /// <summary>
    /// Thin wrapper over malloc; a null return is passed straight to the caller and nothing is
    /// thrown.
    /// </summary>
    public static unsafe void* CCRTAllocator_Allocate(uint nBytes)
    {
        return Module.malloc(nBytes);
    }

    /// <summary>
    /// Releases a block from CCRTAllocator_Allocate; free accepts null and then does nothing.
    /// </summary>
    public static unsafe void CCRTAllocator_Free(void* p)
    {
        Module.free(p);
    }

    /// <summary>
    /// Returns 3, the Windows code-page constant that tells conversion APIs to use the current
    /// thread's ANSI code page instead of a fixed one, so callers can pass it directly as a code
    /// page argument.
    /// </summary>
    public static unsafe uint AtlGetConversionACP()
    {
        return 3u;
    }

    /// <summary>
    /// Raises a structured exception with the given code and flags and no extra arguments; flags of
    /// 1 make it non-continuable.
    /// </summary>
    public static unsafe void AtlRaiseException(uint dwExceptionCode, uint dwExceptionFlags)
    {
        Module.RaiseException(dwExceptionCode, dwExceptionFlags, 0u, null);
    }

    /// <summary>
    /// Initializes an exception object in place by writing the HRESULT into its first four bytes,
    /// and returns the same pointer so the call can be chained like a constructor.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe ATL.CAtlException* CAtlException_Construct(ATL.CAtlException* h, int hr)
    {
        *(int*)h = hr;
        return h;
    }

    /// <summary>
    /// Turns the thread's last Win32 error into an HRESULT and passes it to AtlThrow.
    /// </summary>
    public static unsafe void AtlThrowLastWin32()
    {
        uint error = Module.GetLastError();
        uint hr;
        // A value that is zero or has its top bit set already reads as an HRESULT, so it is passed
        // through unchanged.
        if ((int)error <= 0)
        {
            hr = error;
        }
        else
        {
            // Otherwise applies the HRESULT_FROM_WIN32 mapping: keep the low 16 bits and OR in
            // failure severity and the Win32 facility (0x80070000). Error 5 becomes 0x80070005,
            // and error 0x12345 keeps only 0x2345 and becomes 0x80072345.
            hr = ((error & 65535u) | 2147942400u);
        }
        // AtlThrow takes the signed form; an error value of 0 arrives there as 0.
        Module.AtlThrow((int)hr);
    }

    /// <summary>
    /// Initializes the critical section that starts at h and reports the outcome as an HRESULT, 0
    /// on success.
    /// </summary>
    public static unsafe int CComCriticalSection_Init(ATL.CComCriticalSection* h)
    {
        int result = 0;
        // InitializeCriticalSection can fail by raising a structured exception instead of
        // returning an error, so the call is wrapped to catch it.
        try
        {
            Module.InitializeCriticalSection((_RTL_CRITICAL_SECTION*)h);
        }
        catch
        {
            // A low-memory exception (0xC0000017, STATUS_NO_MEMORY) becomes E_OUTOFMEMORY
            // (0x8007000E); any other exception becomes E_FAIL (0x80004005).
            result = Marshal.GetExceptionCode() == -1073741801 ? -2147024882 : -2147467259;
        }
        return result;
    }

    /// <summary>
    /// Deletes the critical section at h and reports S_OK; it must only run once, on a section that
    /// CComCriticalSection_Init set up.
    /// </summary>
    public static unsafe int CComCriticalSection_Term(ATL.CComCriticalSection* h)
    {
        Module.DeleteCriticalSection((_RTL_CRITICAL_SECTION*)h);
        return 0;
    }

    /// <summary>
    /// Reads the module instance handle stored as a 4-byte value at byte 4 of the module object and
    /// returns it as an HINSTANCE__ pointer.
    /// </summary>
    public static unsafe HINSTANCE__* CAtlBaseModule_GetModuleInstance(ATL.CAtlBaseModule* h)
    {
        return (HINSTANCE__*)(*(int*)((byte*)h + 4));
    }

    /// <summary>
    /// Copy-constructs a BSTR wrapper: the BSTR at src is duplicated byte for byte into new storage
    /// owned by h, so the two wrappers never share one string.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe ATL.CComBSTR* CComBSTR_CopyConstruct(ATL.CComBSTR* h, ATL.CComBSTR* src)
    {
        uint source = (uint)(*(int*)src);
        ushort* copy = null;
        // A null source stays null in the copy and is not an error.
        if (source != 0)
        {
            // The byte length is used rather than a character count, so odd-length BSTRs and
            // embedded nulls are copied exactly.
            copy = Module.SysAllocStringByteLen((sbyte*)source, Module.SysStringByteLen((ushort*)source));
        }
        *(int*)h = (int)copy;
        // The result is stored before this check, so on an allocation failure h holds null rather
        // than uninitialized bytes when E_OUTOFMEMORY is thrown. A null source with a null copy is
        // the normal case and does not throw.
        if (source != 0 && copy == null)
        {
            Module.AtlThrow(-2147024882);
        }
        return h;
    }

    /// <summary>
    /// Returns a fresh duplicate of the BSTR held by h, or null when h holds none; the caller owns
    /// the result and releases it with SysFreeString. Nothing is thrown here, so a null return for
    /// a non-null source means the allocation failed.
    /// </summary>
    public static unsafe ushort* CComBSTR_Copy(ATL.CComBSTR* h)
    {
        uint bstr = (uint)(*(int*)h);
        if (bstr == 0)
        {
            return null;
        }
        return Module.SysAllocStringByteLen((sbyte*)(*(int*)h), Module.SysStringByteLen((ushort*)(*(int*)h)));
    }

    /// <summary>
    /// True only when the wrapper holds no BSTR at all; an allocated empty string counts as not
    /// null.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.U1)]
    public static unsafe bool CComBSTR_IsNull(ATL.CComBSTR* h)
    {
        return *(int*)h == 0;
    }

    /// <summary>
    /// Copy-constructs a variant at h from varSrc. The type tag at offset 0 is set to VT_EMPTY (0)
    /// first, because VariantCopy clears the destination before copying and would otherwise act on
    /// uninitialized memory.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe ATL.CComVariant* CComVariant_CopyConstruct(ATL.CComVariant* h, ATL.CComVariant* varSrc)
    {
        *(short*)h = 0;
        int hr = Module.VariantCopy((tagVARIANT*)h, (tagVARIANT*)varSrc);
        // On failure the variant becomes VT_ERROR (10) with the failing HRESULT in the value area
        // at byte 8. The object is left valid either way, the error can be read from it, and
        // nothing is thrown.
        if (hr < 0)
        {
            *(short*)h = 10;
            *(int*)((byte*)h + 8) = hr;
        }
        return h;
    }

    /// <summary>
    /// Replaces the contents of h with a copy of pSrc and returns VariantCopy's HRESULT unchanged.
    /// h must already hold a valid variant because its old contents are cleared first.
    /// </summary>
    public static unsafe int CComVariant_Copy(ATL.CComVariant* h, tagVARIANT* pSrc)
    {
        return Module.VariantCopy((tagVARIANT*)h, pSrc);
    }

    /// <summary>
    /// Works like CComVariant_Copy, but turns a failure into a VT_ERROR variant carrying the
    /// HRESULT instead of returning it; h must already be a valid variant.
    /// </summary>
    public static unsafe void CComVariant_InternalCopy(ATL.CComVariant* h, tagVARIANT* pSrc)
    {
        int hr = Module.VariantCopy((tagVARIANT*)h, pSrc);
        if (hr < 0)
        {
            *(short*)h = 10;
            *(int*)((byte*)h + 8) = hr;
        }
    }

    /// <summary>
    /// Moves a handle from the source h into the new object p and zeroes h, so only p will close
    /// it. p is zeroed first so it holds a defined value during the move. A source holding 0x40
    /// leaves p at 0x40 and h at 0.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe ATL.CHandle* CHandle_CopyConstruct(ATL.CHandle* p, ATL.CHandle* h)
    {
        *(int*)p = 0;
        void* handle = (void*)(*(int*)h);
        *(int*)h = 0;
        *(int*)p = (int)handle;
        return p;
    }

    /// <summary>
    /// Stores h in the wrapper, which then owns it; whatever handle was held before is overwritten
    /// without being released.
    /// </summary>
    public static unsafe void CHandle_Attach(ATL.CHandle* p, void* h)
    {
        *(int*)p = (int)h;
    }

    /// <summary>
    /// Gives up ownership: returns the stored handle and zeroes the field so the wrapper will no
    /// longer close it.
    /// </summary>
    public static unsafe void* CHandle_Detach(ATL.CHandle* h)
    {
        void* handle = (void*)(*(int*)h);
        *(int*)h = 0;
        return handle;
    }

    /// <summary>
    /// Empties the class-atom array embedded at byte 32 of the window module. The element buffer is
    /// freed and the data pointer, count (byte 4) and capacity (byte 8) are zeroed; only the
    /// array's storage is released here.
    /// </summary>
    public static unsafe void AtlWinModuleRemoveClassAtoms(ATL._ATL_WIN_MODULE70* h)
    {
        ATL.CSimpleArray* atoms = (ATL.CSimpleArray*)((byte*)h + 32);
        uint data = (uint)(*(int*)atoms);
        // A null buffer skips free but the counts are still reset, so a second call finds null and
        // only writes zeros again.
        if (data != 0)
        {
            Module.free((void*)data);
            *(int*)atoms = 0;
        }
        *(int*)((byte*)atoms + 4) = 0;
        *(int*)((byte*)atoms + 8) = 0;
    }

    /// <summary>
    /// Same move as CHandle_CopyConstruct for a registry key: key gives up its HKEY and h takes it,
    /// leaving one owner.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe ATL.CRegKey* CRegKey_CopyConstruct(ATL.CRegKey* h, ATL.CRegKey* key)
    {
        *(int*)h = 0;
        HKEY__* hKey = (HKEY__*)(*(int*)key);
        *(int*)key = 0;
        *(int*)h = (int)hKey;
        return h;
    }

    /// <summary>
    /// Returns the HKEY and clears the field, so the wrapper will no longer close it.
    /// </summary>
    public static unsafe HKEY__* CRegKey_Detach(ATL.CRegKey* h)
    {
        HKEY__* hKey = (HKEY__*)(*(int*)h);
        *(int*)h = 0;
        return hKey;
    }

    /// <summary>
    /// Overwrites the stored HKEY; a key held before is not closed by this call.
    /// </summary>
    public static unsafe void CRegKey_Attach(ATL.CRegKey* h, HKEY__* hKey)
    {
        *(int*)h = (int)hKey;
    }

    /// <summary>
    /// Checks and initializes a window-module structure, returning an HRESULT.
    /// </summary>
    public static unsafe int AtlWinModuleInit(ATL._ATL_WIN_MODULE70* pWinModule)
    {
        // A null pointer gives E_INVALIDARG (0x80070057) without touching any memory.
        if (pWinModule == null)
        {
            return -2147024809;
        }
        // The first int must equal 44, the structure size these offsets assume; any other value
        // also gives E_INVALIDARG.
        if (*(int*)pWinModule != 44)
        {
            return -2147024809;
        }
        *(int*)((byte*)pWinModule + 28) = 0;
        // The int at byte 28 is zeroed before the critical section at byte 4 is set up. The result
        // of that setup (S_OK, E_OUTOFMEMORY or E_FAIL) becomes the return value.
        return Module.CComCriticalSection_Init((ATL.CComCriticalSection*)((byte*)pWinModule + 4));
    }

    /// <summary>
    /// String headers are 16 bytes long and the characters follow immediately, so the data pointer
    /// is the header address plus 16; CSimpleStringT_GetData reverses this by subtracting 16.
    /// </summary>
    public static unsafe void* CStringData_Data(ATL.CStringData* h)
    {
        return (byte*)h + 16;
    }

    /// <summary>
    /// Atomically increments the reference count at byte 12, so copies made on several threads at
    /// once keep the count exact.
    /// </summary>
    public static unsafe void CStringData_AddRef(ATL.CStringData* h)
    {
        Module.InterlockedIncrement((int*)((byte*)h + 12));
    }

    /// <summary>
    /// A negative reference count marks a locked buffer: a count of -1 reads as locked, and a count
    /// of 1 as neither locked nor shared.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.U1)]
    public static unsafe bool CStringData_IsLocked(ATL.CStringData* h)
    {
        return *(int*)((byte*)h + 12) < 0;
    }

    /// <summary>
    /// Shared means more than one owner: a count of 2 is shared, 1 is exclusive, and a negative
    /// (locked) count is never shared.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.U1)]
    public static unsafe bool CStringData_IsShared(ATL.CStringData* h)
    {
        return *(int*)((byte*)h + 12) > 1;
    }

    /// <summary>
    /// Chooses between two implementations of a function for the running platform and publishes the
    /// choice in *ppThunk.
    /// </summary>
    public static unsafe void InitPlatformThunk(void** ppThunk, void* pfnWin9x, void* pfnNT)
    {
        // The platform test runs only on the first call. Bit 0 of IsWin9xGuard records that
        // IsWin9x has been computed, and later calls reuse the cached flag.
        if ((Module.IsWin9xGuard & 1u) == 0u)
        {
            Module.IsWin9xGuard |= 1u;
            // Bit 31 of GetVersion's result is set on the Windows 9x family, so any result of
            // 0x80000000 or above selects pfnWin9x.
            Module.IsWin9x = (Module.GetVersion() >> 31 & 1u) != 0u;
        }
        void* pfn;
        if (Module.IsWin9x)
        {
            pfn = pfnWin9x;
        }
        else
        {
            pfn = pfnNT;
        }
        // The atomic exchange means a thread reading the thunk sees either the old pointer or the
        // new one, never a partly written value.
        Module.InterlockedExchange((int*)ppThunk, (int)pfn);
    }

    /// <summary>
    /// Stores the current time, as 64-bit seconds, into the CTime and returns it for chaining.
    /// </summary>
    public static unsafe ATL.CTime* CTime_GetCurrentTime(ATL.CTime* h)
    {
        *(long*)h = Module._time64(null);
        return h;
    }

    /// <summary>
    /// Wraps a raw 64-bit time value without checking it.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe ATL.CTime* CTime_Construct(ATL.CTime* h, long time)
    {
        *(long*)h = time;
        return h;
    }

    /// <summary>
    /// Each CTime getter converts the stored time to local calendar fields with _localtime64 and
    /// reads one int from the tm at its standard offset: seconds 0, minutes 4, day of month 12,
    /// month 16, year 20.
    /// </summary>
    public static unsafe int CTime_GetYear(ATL.CTime* h)
    {
        tm* localTime = Module._localtime64((long*)h);
        // When the time can't be converted, the year, month and day getters return 0 while the
        // minute and second getters return -1, so callers must test for the right sentinel.
        if (localTime != null)
        {
            // tm counts years from 1900, so 1900 is added to get the calendar year.
            return *(int*)((byte*)localTime + 20) + 1900;
        }
        return 0;
    }

    /// <summary>
    /// Returns the month from 1 to 12, or 0 when the time can't be converted.
    /// </summary>
    public static unsafe int CTime_GetMonth(ATL.CTime* h)
    {
        tm* localTime = Module._localtime64((long*)h);
        if (localTime != null)
        {
            // tm_mon is 0 for January, so adding 1 gives the range 1 to 12.
            return *(int*)((byte*)localTime + 16) + 1;
        }
        return 0;
    }

    /// <summary>
    /// Returns the day of the month, or 0 when the time can't be converted.
    /// </summary>
    public static unsafe int CTime_GetDay(ATL.CTime* h)
    {
        tm* localTime = Module._localtime64((long*)h);
        if (localTime != null)
        {
            // tm_mday is already 1-based, so it needs no adjustment.
            return *(int*)((byte*)localTime + 12);
        }
        return 0;
    }

    /// <summary>
    /// Returns the minute from 0 to 59, or -1 when the time can't be converted.
    /// </summary>
    public static unsafe int CTime_GetMinute(ATL.CTime* h)
    {
        tm* localTime = Module._localtime64((long*)h);
        if (localTime != null)
        {
            return *(int*)((byte*)localTime + 4);
        }
        // -1 is used on failure because 0 is a valid minute.
        return -1;
    }

    /// <summary>
    /// Returns the second, or -1 when the time can't be converted.
    /// </summary>
    public static unsafe int CTime_GetSecond(ATL.CTime* h)
    {
        tm* localTime = Module._localtime64((long*)h);
        if (localTime != null)
        {
            return *(int*)localTime;
        }
        // -1 is used on failure because 0 is a valid second.
        return -1;
    }

    /// <summary>
    /// Copies the 64-bit span value from span into h.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe ATL.CFileTimeSpan* CFileTimeSpan_CopyConstruct(ATL.CFileTimeSpan* h, ATL.CFileTimeSpan* span)
    {
        *(long*)h = *(long*)span;
        return h;
    }

    /// <summary>
    /// Maps a native field type code onto TPI.FieldDataType by value, in the order tested below: 0
    /// is FIELD_CHAR, 1 FIELD_VCHAR, and so on up to 16, FIELD_MTEXTCHAR. For example 8 gives
    /// FIELD_TEXT, while 17 or -1 gives FIELD_UNKNOWN.
    /// </summary>
    public static TPI.FieldDataType ToFieldDataType(int nFieldDataType)
    {
        if (nFieldDataType == 0)
        {
            return TPI.FieldDataType.FIELD_CHAR;
        }
        if (nFieldDataType == 1)
        {
            return TPI.FieldDataType.FIELD_VCHAR;
        }
        if (nFieldDataType == 2)
        {
            return TPI.FieldDataType.FIELD_MVCHAR;
        }
        if (nFieldDataType == 3)
        {
            return TPI.FieldDataType.FIELD_INTEGER;
        }
        if (nFieldDataType == 4)
        {
            return TPI.FieldDataType.FIELD_DATE;
        }
        if (nFieldDataType == 5)
        {
            return TPI.FieldDataType.FIELD_TIME;
        }
        if (nFieldDataType == 6)
        {
            return TPI.FieldDataType.FIELD_NUM;
        }
        if (nFieldDataType == 7)
        {
            return TPI.FieldDataType.FIELD_STRING;
        }
        if (nFieldDataType == 8)
        {
            return TPI.FieldDataType.FIELD_TEXT;
        }
        if (nFieldDataType == 9)
        {
            return TPI.FieldDataType.FIELD_SOB;
        }
        if (nFieldDataType == 10)
        {
            return TPI.FieldDataType.FIELD_LOB;
        }
        if (nFieldDataType == 11)
        {
            return TPI.FieldDataType.FIELD_AUTO;
        }
        if (nFieldDataType == 12)
        {
            return TPI.FieldDataType.FIELD_STRCHAR;
        }
        if (nFieldDataType == 13)
        {
            return TPI.FieldDataType.FIELD_TEXTCHAR;
        }
        if (nFieldDataType == 14)
        {
            return TPI.FieldDataType.FIELD_LTEXT;
        }
        if (nFieldDataType == 15)
        {
            return TPI.FieldDataType.FIELD_MTEXT;
        }
        if (nFieldDataType == 16)
        {
            return TPI.FieldDataType.FIELD_MTEXTCHAR;
        }
        // Codes outside 0 to 16 end up here instead of throwing, so a code this mapping doesn't
        // know is reported as FIELD_UNKNOWN.
        return TPI.FieldDataType.FIELD_UNKNOWN;
    }

    /// <summary>
    /// Converts a managed index type into its native code: INDEX_NON is 0, INDEX_UNIQ 1 and
    /// INDEX_NORMAL 2.
    /// </summary>
    public static int ToNativeIndexType(TPI.IndexType indexType)
    {
        switch (indexType)
        {
        case TPI.IndexType.INDEX_NON:
            return 0;
        case TPI.IndexType.INDEX_UNIQ:
            return 1;
        }
        if (indexType == TPI.IndexType.INDEX_NORMAL)
        {
            return 2;
        }
        // Any other enum value maps to 0, the same code as INDEX_NON.
        return 0;
    }

    /// <summary>
    /// Looks up a column's data length by field name. The record set holds at byte 16 a pointer
    /// that the native call needs as its first argument, so callers only supply the record set.
    /// </summary>
    public static unsafe int GetColDataLenByFieldName(STRU_RECORDSET* hSet, sbyte* pFieldName)
    {
        return Module.TPI_GetColDataLenByFieldName((void*)(*(int*)((byte*)hSet + 16)), hSet, pFieldName);
    }

    /// <summary>
    /// Index-based form of GetColDataLenByFieldName, taking the same pointer from byte 16 of the
    /// record set.
    /// </summary>
    public static unsafe int GetColDataLen(STRU_RECORDSET* hSet, int index)
    {
        return Module.TPI_GetColDataLen((void*)(*(int*)((byte*)hSet + 16)), hSet, index);
    }

    /// <summary>
    /// Starts with an empty allocation list; the head pointer at offset 0 stays null until the
    /// first CAtlSafeAllocBufferManager_Allocate.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe ATL._ATL_SAFE_ALLOCA_IMPL.CAtlSafeAllocBufferManager* CAtlSafeAllocBufferManager_Construct(ATL._ATL_SAFE_ALLOCA_IMPL.CAtlSafeAllocBufferManager* h)
    {
        *(int*)h = 0;
        return h;
    }

    /// <summary>
    /// Allocates nRequestedSize bytes behind an 8-byte node header and pushes the node onto the
    /// front of the manager's singly linked list, so the newest allocation becomes the head.
    /// </summary>
    public static unsafe void* CAtlSafeAllocBufferManager_Allocate(ATL._ATL_SAFE_ALLOCA_IMPL.CAtlSafeAllocBufferManager* h, uint nRequestedSize)
    {
        ATL._ATL_SAFE_ALLOCA_IMPL.CAtlSafeAllocBufferManager.CAtlSafeAllocBufferNode* node = (ATL._ATL_SAFE_ALLOCA_IMPL.CAtlSafeAllocBufferManager.CAtlSafeAllocBufferNode*)Module.malloc(nRequestedSize + 8u);
        // On allocation failure null is returned and the list is left unchanged; nothing is
        // thrown.
        if (node == null)
        {
            return null;
        }
        *(int*)node = *(int*)h;
        *(int*)h = (int)node;
        // The caller gets the address just past the header, matching
        // CAtlSafeAllocBufferNode_GetData; a node at 0x1000 yields 0x1008.
        return (byte*)node + 8;
    }

    /// <summary>
    /// A new temp buffer has a null data pointer; its inline storage begins at byte 4.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe ATL.CTempBuffer* CTempBuffer_Construct(ATL.CTempBuffer* h)
    {
        *(int*)h = 0;
        return h;
    }

    /// <summary>
    /// Frees the buffer only when the pointer is somewhere other than the inline storage at byte 4,
    /// that is, when CTempBuffer_AllocateHeap supplied it.
    /// </summary>
    public static unsafe void CTempBuffer_Destruct(ATL.CTempBuffer* h)
    {
        if (*(int*)h != (int)((byte*)h + 4))
        {
            Module.CTempBuffer_FreeHeap(h);
        }
    }

    /// <summary>
    /// Returns the current buffer: the inline area, a heap block, or null before any allocation.
    /// </summary>
    public static unsafe sbyte* CTempBuffer_GetBuffer(ATL.CTempBuffer* h)
    {
        return (sbyte*)(*(int*)h);
    }

    /// <summary>
    /// Requests over 128 bytes go to the heap, where a failed allocation goes to AtlThrow with
    /// E_OUTOFMEMORY; smaller ones use the inline area at byte 4. A request of 128 stays inline and
    /// 129 is allocated with malloc.
    /// </summary>
    public static unsafe sbyte* CTempBuffer_Allocate(ATL.CTempBuffer* h, uint nElements)
    {
        if (nElements > 128u)
        {
            Module.CTempBuffer_AllocateHeap(h, nElements);
        }
        else
        {
            *(int*)h = (int)((byte*)h + 4);
        }
        return (sbyte*)(*(int*)h);
    }

    /// <summary>
    /// Creates an empty array: data pointer, count (byte 4) and capacity (byte 8) are all zero.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe ATL.CSimpleArray* CSimpleArray_Construct(ATL.CSimpleArray* h)
    {
        *(int*)h = 0;
        *(int*)((byte*)h + 4) = 0;
        *(int*)((byte*)h + 8) = 0;
        return h;
    }

    /// <summary>
    /// Frees the element storage when there is any and zeroes the data pointer, count and capacity.
    /// </summary>
    public static unsafe void CSimpleArray_Destruct(ATL.CSimpleArray* h)
    {
        uint data = (uint)(*(int*)h);
        if (data != 0)
        {
            Module.free((void*)data);
            *(int*)h = 0;
        }
        *(int*)((byte*)h + 4) = 0;
        *(int*)((byte*)h + 8) = 0;
    }

    /// <summary>
    /// Returns the element count stored at byte 4.
    /// </summary>
    public static unsafe int CSimpleArray_GetSize(ATL.CSimpleArray* h)
    {
        return *(int*)((byte*)h + 4);
    }

    /// <summary>
    /// Performs the same reset as CSimpleArray_Destruct, leaving the object usable as an empty
    /// array.
    /// </summary>
    public static unsafe void CSimpleArray_RemoveAll(ATL.CSimpleArray* h)
    {
        uint data = (uint)(*(int*)h);
        if (data != 0)
        {
            Module.free((void*)data);
            *(int*)h = 0;
        }
        *(int*)((byte*)h + 4) = 0;
        *(int*)((byte*)h + 8) = 0;
    }

    /// <summary>
    /// Returns a pointer to element nIndex, computed as the data pointer plus nIndex * 2 because
    /// elements are 2 bytes wide; index 3 with data at 0x2000 yields 0x2006.
    /// </summary>
    public static unsafe ushort* CSimpleArray_GetAt(ATL.CSimpleArray* h, int nIndex)
    {
        if (nIndex >= 0 && nIndex < *(int*)((byte*)h + 4))
        {
            return (ushort*)(nIndex * 2 + *(int*)h);
        }
        // An index that is negative or not below the count raises EXCEPTION_ARRAY_BOUNDS_EXCEEDED
        // (0xC000008C) as a non-continuable exception (flags 1).
        Module.RaiseException(3221225612u, 1u, 0u, null);
        return null;
    }

    /// <summary>
    /// Frees the converted string unless it lives in the inline area at byte 4.
    /// </summary>
    public static unsafe void CW2A_Destruct(ATL.CW2A* h)
    {
        uint buffer = (uint)(*(int*)h);
        if ((int)buffer != (int)((byte*)h + 4))
        {
            Module.free((void*)buffer);
        }
    }

    /// <summary>
    /// Returns the converted ANSI string, or null when the source string was null.
    /// </summary>
    public static unsafe sbyte* CW2A_GetString(ATL.CW2A* h)
    {
        return (sbyte*)(*(int*)h);
    }

    /// <summary>
    /// Copy-constructs a string from the header 16 bytes before strSrc's character pointer. The
    /// header returned by CSimpleStringT_CloneData, advanced by 16, becomes the new character
    /// pointer.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe ATL.CStringT* CStringT_CopyConstruct(ATL.CStringT* h, ATL.CStringT* strSrc)
    {
        ATL.CStringData* data = Module.CSimpleStringT_CloneData((ATL.CStringData*)(*(int*)strSrc - 16));
        *(int*)h = (int)((byte*)data + 16);
        return h;
    }

    /// <summary>
    /// Hands the copy to CSimpleStringT_Assign and returns h for chaining.
    /// </summary>
    public static unsafe ATL.CStringT* CStringT_Assign(ATL.CStringT* h, ATL.CStringT* strSrc)
    {
        Module.CSimpleStringT_Assign((ATL.CSimpleStringT*)h, (ATL.CSimpleStringT*)strSrc);
        return h;
    }

    /// <summary>
    /// Assigns a C string; null is treated as an empty string of length 0, so strlen is never
    /// called on null.
    /// </summary>
    public static unsafe ATL.CStringT* CStringT_Assign(ATL.CStringT* h, sbyte* pszSrc)
    {
        int nLength;
        if (pszSrc == null)
        {
            nLength = 0;
        }
        else
        {
            nLength = (int)Module.strlen(pszSrc);
        }
        Module.CSimpleStringT_SetString((ATL.CSimpleStringT*)h, pszSrc, nLength);
        return h;
    }

    /// <summary>
    /// Appends a C string; null appends nothing.
    /// </summary>
    public static unsafe ATL.CStringT* CStringT_AddAssign(ATL.CStringT* h, sbyte* pszSrc)
    {
        int nLength;
        if (pszSrc == null)
        {
            nLength = 0;
        }
        else
        {
            nLength = (int)Module.strlen(pszSrc);
        }
        Module.CSimpleStringT_Append((ATL.CSimpleStringT*)h, pszSrc, nLength);
        return h;
    }

    /// <summary>
    /// The object's only field is the character pointer, so it is returned directly as the string.
    /// </summary>
    public static unsafe sbyte* CSimpleStringT_GetString(ATL.CSimpleStringT* h)
    {
        return (sbyte*)(*(int*)h);
    }

    /// <summary>
    /// Returns a writable pointer to the characters.
    /// </summary>
    public static unsafe sbyte* CSimpleStringT_GetBuffer(ATL.CSimpleStringT* h)
    {
        ATL.CStringData* data = (ATL.CStringData*)(*(int*)h - 16);
        // A reference count above 1 means other strings share this data, so CSimpleStringT_Fork is
        // called first with the current length from byte 4. The pointer is then read again from h
        // because that call can replace it.
        if (*(int*)((byte*)data + 12) > 1)
        {
            Module.CSimpleStringT_Fork(h, *(int*)((byte*)data + 4));
        }
        return (sbyte*)(*(int*)h);
    }

    /// <summary>
    /// Returns a writable buffer with room for at least nMinBufferLength characters.
    /// </summary>
    public static unsafe sbyte* CSimpleStringT_GetBuffer(ATL.CSimpleStringT* h, int nMinBufferLength)
    {
        ATL.CStringData* data = (ATL.CStringData*)(*(int*)h - 16);
        // One test covers both reasons to reallocate: 1 - refs is negative when the data is
        // shared, alloc - min is negative when it is too small, and the OR of two ints is negative
        // if either is. Refs 1, alloc 100, min 10 gives 0 | 90 = 90, so no action; refs 1, alloc
        // 50, min 60 gives a negative result; refs 2 gives -1, also negative. A locked count of -1
        // gives 2, so locking alone does not trigger it.
        if ((1 - *(int*)((byte*)data + 12) | *(int*)((byte*)data + 8) - nMinBufferLength) < 0)
        {
            Module.CSimpleStringT_PrepareWrite2(h, nMinBufferLength);
        }
        return (sbyte*)(*(int*)h);
    }

    /// <summary>
    /// Byte-count twin of CTempBuffer_Allocate with the same 128-byte inline threshold.
    /// </summary>
    public static unsafe sbyte* CTempBuffer_AllocateBytes(ATL.CTempBuffer* h, uint nBytes)
    {
        if (nBytes > 128u)
        {
            Module.CTempBuffer_AllocateHeap(h, nBytes);
        }
        else
        {
            *(int*)h = (int)((byte*)h + 4);
        }
        return (sbyte*)(*(int*)h);
    }

    /// <summary>
    /// Frees the heap buffer but leaves the pointer unchanged; it must only be called when the
    /// pointer isn't the inline area, which CTempBuffer_Destruct checks.
    /// </summary>
    public static unsafe void CTempBuffer_FreeHeap(ATL.CTempBuffer* h)
    {
        Module.free((void*)(*(int*)h));
    }

    /// <summary>
    /// Converts a null-terminated UTF-16 string to the multibyte code page nCodePage and stores a
    /// pointer to the result in h.
    /// </summary>
    public static unsafe void CW2A_Init(ATL.CW2A* h, ushort* psz, uint nCodePage)
    {
        // A null source leaves a null result and nothing is converted.
        if (psz == null)
        {
            *(int*)h = 0;
            return;
        }
        // length includes the terminator so the output is terminated too, and size allows two
        // output bytes per input character, enough for double-byte code pages. A 3-character
        // string gives length 4 and size 8.
        int length = Module.lstrlenW(psz) + 1;
        int size = length << 1;
        // Output that may exceed 128 bytes gets a heap block, and a failed allocation goes to
        // AtlThrow with E_OUTOFMEMORY.
        if (size > 128)
        {
            int buffer = (int)Module.malloc((uint)size);
            *(int*)h = buffer;
            if (buffer == 0)
            {
                Module.AtlThrow(-2147024882);
            }
        }
        // WideCharToMultiByte returns 0 on failure and leaves the reason in the last error, which
        // AtlThrowLastWin32 turns into an HRESULT; no call runs between the two that could
        // overwrite it.
        if (Module.WideCharToMultiByte(nCodePage, 0u, psz, length, (sbyte*)(*(int*)h), size, null, null) == 0)
        {
            Module.AtlThrowLastWin32();
        }
    }

    /// <summary>
    /// Same as CStringT_CopyConstruct for the base type: the new object points at the data that
    /// CSimpleStringT_CloneData returns for the source header.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe ATL.CSimpleStringT* CSimpleStringT_CopyConstruct(ATL.CSimpleStringT* h, ATL.CSimpleStringT* strSrc)
    {
        ATL.CStringData* data = (ATL.CStringData*)(*(int*)strSrc - 16);
        *(int*)h = (int)((byte*)Module.CSimpleStringT_CloneData(data) + 16);
        return h;
    }

    /// <summary>
    /// Assignment that accepts null, which becomes length 0.
    /// </summary>
    public static unsafe ATL.CSimpleStringT* CSimpleStringT_Assign(ATL.CSimpleStringT* h, sbyte* pszSrc)
    {
        int nLength;
        if (pszSrc == null)
        {
            nLength = 0;
        }
        else
        {
            nLength = (int)Module.strlen(pszSrc);
        }
        Module.CSimpleStringT_SetString(h, pszSrc, nLength);
        return h;
    }

    /// <summary>
    /// Append that accepts null, which appends nothing.
    /// </summary>
    public static unsafe ATL.CSimpleStringT* CSimpleStringT_AddAssign(ATL.CSimpleStringT* h, sbyte* pszSrc)
    {
        int nLength;
        if (pszSrc == null)
        {
            nLength = 0;
        }
        else
        {
            nLength = (int)Module.strlen(pszSrc);
        }
        Module.CSimpleStringT_Append(h, pszSrc, nLength);
        return h;
    }

    /// <summary>
    /// Recovers the 16-byte header from the character pointer; this is the inverse of
    /// CStringData_Data.
    /// </summary>
    public static unsafe ATL.CStringData* CSimpleStringT_GetData(ATL.CSimpleStringT* h)
    {
        return (ATL.CStringData*)(*(int*)h - 16);
    }

    /// <summary>
    /// Uses the same reallocation test as the sized CSimpleStringT_GetBuffer and returns the
    /// character pointer, read again after any reallocation.
    /// </summary>
    public static unsafe sbyte* CSimpleStringT_PrepareWrite(ATL.CSimpleStringT* h, int nLength)
    {
        ATL.CStringData* data = (ATL.CStringData*)(*(int*)h - 16);
        if ((1 - *(int*)((byte*)data + 12) | *(int*)((byte*)data + 8) - nLength) < 0)
        {
            Module.CSimpleStringT_PrepareWrite2(h, nLength);
        }
        return (sbyte*)(*(int*)h);
    }

    /// <summary>
    /// Skips the 8-byte node header written by CAtlSafeAllocBufferManager_Allocate.
    /// </summary>
    public static unsafe void* CAtlSafeAllocBufferNode_GetData(ATL._ATL_SAFE_ALLOCA_IMPL.CAtlSafeAllocBufferManager.CAtlSafeAllocBufferNode* h)
    {
        return (byte*)h + 8;
    }

    /// <summary>
    /// Stores a fresh heap block as the buffer pointer; a null result from malloc goes to AtlThrow
    /// with E_OUTOFMEMORY before the store.
    /// </summary>
    public static unsafe void CTempBuffer_AllocateHeap(ATL.CTempBuffer* h, uint nBytes)
    {
        void* buffer = Module.malloc(nBytes);
        if (buffer == null)
        {
            Module.AtlThrow(-2147024882);
        }
        *(int*)h = (int)buffer;
    }

    /// <summary>
    /// Appends with null treated as empty, forwarding to the three-argument overload.
    /// </summary>
    public static unsafe void CSimpleStringT_Append(ATL.CSimpleStringT* h, sbyte* pszSrc)
    {
        int nLength;
        if (pszSrc == null)
        {
            nLength = 0;
        }
        else
        {
            nLength = (int)Module.strlen(pszSrc);
        }
        Module.CSimpleStringT_Append(h, pszSrc, nLength);
    }

    /// <summary>
    /// Conversion to a constant string pointer: returns the stored character pointer.
    /// </summary>
    public static unsafe sbyte* CSimpleStringT_ToPCXSTR(ATL.CSimpleStringT* h)
    {
        return (sbyte*)(*(int*)h);
    }

    /// <summary>
    /// Sets the contents, with null treated as an empty string.
    /// </summary>
    public static unsafe void CSimpleStringT_SetString(ATL.CSimpleStringT* h, sbyte* pszSrc)
    {
        int nLength;
        if (pszSrc == null)
        {
            nLength = 0;
        }
        else
        {
            nLength = (int)Module.strlen(pszSrc);
        }
        Module.CSimpleStringT_SetString(h, pszSrc, nLength);
    }

    /// <summary>
    /// Shared out-of-memory path for the string code: passes E_OUTOFMEMORY (0x8007000E) to
    /// AtlThrow.
    /// </summary>
    public static unsafe void CSimpleStringT_ThrowMemoryException()
    {
        Module.AtlThrow(-2147024882);
    }

    /// <summary>
    /// Points h at the characters of pData, which start 16 bytes past the header; reference counts
    /// are not changed here.
    /// </summary>
    public static unsafe void CSimpleStringT_Attach(ATL.CSimpleStringT* h, ATL.CStringData* pData)
    {
        *(int*)h = (int)((byte*)pData + 16);
    }

    /// <summary>
    /// Makes the string able to hold nLength characters without being shared, growing capacity in
    /// steps so repeated appends don't reallocate every time.
    /// </summary>
    public static unsafe void CSimpleStringT_PrepareWrite2(ATL.CSimpleStringT* h, int nLength)
    {
        ATL.CStringData* data = (ATL.CStringData*)(*(int*)h - 16);
        int length = *(int*)((byte*)data + 4);
        // The target never drops below the current length at byte 4, so existing characters are
        // kept.
        if (length > nLength)
        {
            nLength = length;
        }
        // Shared data goes to CSimpleStringT_Fork with the needed size and the method returns;
        // only data with a single owner is reallocated.
        if (*(int*)((byte*)data + 12) > 1)
        {
            Module.CSimpleStringT_Fork(h, nLength);
            return;
        }
        int allocLength = *(int*)((byte*)data + 8);
        // If the capacity at byte 8 already covers the request, nothing changes.
        if (allocLength >= nLength)
        {
            return;
        }
        // Capacity doubles up to 1024 and grows by 1024 beyond that, then the request is used if
        // it is still larger. Capacity 100 with request 150 gives 200; capacity 2000 with request
        // 2500 gives 3024; capacity 100 with request 500 gives 500.
        int newLength = allocLength;
        if (newLength > 1024)
        {
            newLength += 1024;
        }
        else
        {
            newLength <<= 1;
        }
        if (newLength < nLength)
        {
            newLength = nLength;
        }
        Module.CSimpleStringT_Reallocate(h, newLength);
    }

    /// <summary>
    /// Copies nChars bytes with memmove, so the source and destination may overlap, as when
    /// characters shift within one string.
    /// </summary>
    public static unsafe void CSimpleStringT_CopyCharsOverlapped(sbyte* pchDest, sbyte* pchSrc, int nChars)
    {
        Module.memmove(pchDest, pchSrc, (uint)nChars);
    }

    /// <summary>
    /// Returns the length of a C string, with null counted as 0.
    /// </summary>
    public static unsafe int CSimpleStringT_StringLength(sbyte* psz)
    {
        if (psz == null)
        {
            return 0;
        }
        return (int)Module.strlen(psz);
    }
}

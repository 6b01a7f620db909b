// The native types that Module.cs and Client name. Most are opaque: the wrapper only passes pointers to them.
using System.Runtime.InteropServices;

/// <summary>
/// These empty structs only give native types a name; their managed size says nothing of the native
/// one, so they work only behind pointers.
/// </summary>
internal struct STRU_RECORDSET { }
internal struct STRU_TABLE_INFO { }
internal struct TPI_ADD_RECORD { }
internal struct TPI_EVENT { }
internal struct TPI_DISKINFO { }
internal struct tagVARIANT { }
internal struct tm { }
internal struct _RTL_CRITICAL_SECTION { }
internal struct _OSVERSIONINFOA { }
internal struct _s__ThrowInfo { }
internal struct HINSTANCE__ { }
internal struct HKEY__ { }
public struct _tag_USP_FIELDINFO_RET { }

/// <summary>
/// 登录参数，按值传给 TPI_OpenCon
/// </summary>
[StructLayout(LayoutKind.Sequential)]
internal unsafe struct TPI_LOGIN_PARA
{
    /// <summary>
    /// new zero-fills both 64-byte fields, and Connect copies at most 63 bytes into each, so the
    /// last byte stays 0 and a longer name is cut to 63 bytes that still end in a terminator.
    /// </summary>
    public fixed byte UserName[64];
    public fixed byte PassWord[64];
}

/// <summary>
/// Client 打开的记录集句柄，共 MaxRecordSetNumber 个
/// </summary>
internal unsafe struct RecordSetHandles
{
    /// <summary>
    /// Holds 512 native handles stored as long, with 0 meaning a free slot. A RecordSet's Handler
    /// is an index into this array, so every loop and range check on MaxRecordSetNumber must agree
    /// with this 512.
    /// </summary>
    public fixed long RecordSets[512];
}

namespace ATL
{
    /// <summary>
    /// Opaque ATL types, named the same way as the structs above.
    /// </summary>
    internal struct CAtlException { }
    internal struct CComCriticalSection { }
    internal struct CAtlBaseModule { }
    internal struct CComBSTR { }
    internal struct CComVariant { }
    internal struct CHandle { }
    internal struct _ATL_WIN_MODULE70 { }
    internal struct CRegKey { }
    internal struct CStringData { }
    internal struct CTime { }
    internal struct CFileTimeSpan { }
    internal struct CTempBuffer { }
    internal struct CSimpleArray { }
    internal struct CW2A { }
    internal struct CStringT { }
    internal struct CSimpleStringT { }
}

namespace ATL._ATL_SAFE_ALLOCA_IMPL
{
    internal struct CAtlSafeAllocBufferManager
    {
        internal struct CAtlSafeAllocBufferNode { }
    }
}

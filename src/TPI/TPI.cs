/*
 * Describes database tables, fields and disks through enums and plain data classes, and wraps a
 * native database connection. RecordSet holds an integer handle plus a Client and forwards nearly
 * every cursor, edit and query call to that Client, passing itself so the Client can read the
 * handle. When no Client is attached, those calls return a fixed fallback value instead. Client
 * methods first check the native connection pointer with IsConnected and then call Module
 * functions. Some of them store a failing native code in m_nLastErrorCode, which LastErrorCode
 * exposes.
 */
using System;
using System.Collections;

namespace TPI
{
    /// <summary>
    /// 表压缩方式
    /// </summary>
    public enum CompressStyle
    {
        /// <summary>
        /// Only the first member has an explicit value (0), so the light and high styles take the
        /// implicit values 1 and 2.
        /// </summary>
        TABLE_COMPRESS_NORMAL = 0,
        TABLE_COMPRESS_LIGHT,
        TABLE_COMPRESS_HIGH
    }

    /// <summary>
    /// 字段类型
    /// </summary>
    public enum FieldDataType
    {
        /// <summary>
        /// 字符
        /// </summary>
        FIELD_CHAR = 0,
        /// <summary>
        /// 变长字符
        /// </summary>
        FIELD_VCHAR,
        /// <summary>
        /// 二进制数据
        /// </summary>
        FIELD_MVCHAR,
        /// <summary>
        /// 整数
        /// </summary>
        FIELD_INTEGER,
        /// <summary>
        /// 日期
        /// </summary>
        FIELD_DATE,
        /// <summary>
        /// 时间
        /// </summary>
        FIELD_TIME,
        /// <summary>
        /// 32位浮点
        /// </summary>
        FIELD_NUM,
        /// <summary>
        /// 字符串
        /// </summary>
        FIELD_STRING,
        /// <summary>
        /// Text
        /// </summary>
        FIELD_TEXT,
        /// <summary>
        /// SOB大对象，大数据对象
        /// </summary>
        FIELD_SOB,
        /// <summary>
        /// SOB大对象，大数据对象
        /// </summary>
        FIELD_LOB,
        /// <summary>
        /// 自动字段
        /// </summary>
        FIELD_AUTO,
        /// <summary>
        /// 定长的字符串字段（以'\0'结束）
        /// </summary>
        FIELD_STRCHAR,
        /// <summary>
        /// 定长的text大小的文本字段
        /// </summary>
        FIELD_TEXTCHAR,
        /// <summary>
        /// 文本LText类型；
        /// </summary>
        FIELD_LTEXT,
        /// <summary>
        /// 文本类型
        /// </summary>
        FIELD_MTEXT,
        /// <summary>
        /// 定长的文本字段
        /// </summary>
        FIELD_MTEXTCHAR,
        /// <summary>
        /// 未知类型，与FIELD_STRING类型长度做区别
        /// </summary>
        FIELD_UNKNOWN
    }

    /// <summary>
    /// 字段索引类型
    /// </summary>
    public enum IndexType
    {
        /// <summary>
        /// 非索引字段
        /// </summary>
        INDEX_NON = 0, 
        /// <summary>
        /// 唯一
        /// </summary>
        INDEX_UNIQ = 1, 
        /// <summary>
        /// 普通索引
        /// </summary>
        INDEX_NORMAL = 2
    }

    /// <summary>
    /// 字段信息结构，创建表时使用
    /// </summary>
    
    public class FieldInfo
    {
        /// <summary>
        /// A new field defaults to INDEX_NORMAL rather than INDEX_NON, so a caller wanting a
        /// non-indexed field must set IndexType explicitly. The type defaults to FIELD_CHAR, the
        /// lengths and offsets to 0, and the string members stay null.
        /// </summary>
        public FieldInfo()
        {
            IndexType = IndexType.INDEX_NORMAL;
            DataType = FieldDataType.FIELD_CHAR;
            IndexRootBlkNo = 0;
            MaxIndexkeyLen = 0;
            Offset = 0;
            MaxLen = 0;
        }

        /// <summary>
        /// 字段名
        /// </summary>
        public string Name;
        /// <summary>
        /// 字段别名
        /// </summary>
        public string AliasName;
        public string DispName;
        /// <summary>
        /// 字段类型
        /// </summary>
        public FieldDataType DataType;
        /// <summary>
        /// 最大长度
        /// </summary>
        public int MaxLen;
        /// <summary>
        /// 字段偏移位置
        /// </summary>
        public int Offset;
        /// <summary>
        /// 最大索引key长度
        /// </summary>
        public int MaxIndexkeyLen;
        /// <summary>
        /// 索引类型
        /// </summary>
        public IndexType IndexType;
        /// <summary>
        /// 索引树根节点的块位置
        /// </summary>
        public int IndexRootBlkNo;
    }
    /// <summary>
    /// 表信息结构，创建表时使用
    /// </summary>
    
    public class TableInfo
    {
        /// <summary>
        /// Backing list for Fields. Null means no field list was ever set, which the getter reports
        /// as null rather than as an empty array.
        /// </summary>
        private ArrayList m_fields;

        public FieldInfo[] Fields
        {
            get
            {
                if (m_fields == null)
                {
                    return null;
                }
                // Each get builds a fresh FieldInfo array from the list, so replacing slots in the
                // returned array does not change the table. The FieldInfo objects themselves are
                // shared, so editing their members does. The element type is resolved from the
                // "TPI.FieldInfo" name string, so renaming the class or namespace would break this
                // lookup.
                return m_fields.ToArray(Type.GetType("TPI.FieldInfo")) as FieldInfo[];
            }
            set
            {
                if (value == null)
                {
                    m_fields = null;
                }
                else
                {
                    // Copies the incoming array into a new list, so later changes to the caller's
                    // array slots are not seen here. An empty array gives an empty, non-null list.
                    m_fields = new ArrayList(value as ICollection);
                }
            }
        }
        public int Version;
        public int SubVersion;
        public int LanguadCode;
        public string Name;
        public string AliasName;
        public string Owner;
        public string Password;
        public CompressStyle CompressedStyle;
    }

    /// <summary>
    /// 磁盘信息，与系统相关，内存按字节计算
    /// </summary>
    
    public class DiskInfo
    {
        /// <summary>
        /// Name is a single signed byte, not a string, so it can hold at most one 8-bit character
        /// code.
        /// </summary>
        public sbyte Name; //磁盘名
        public float TotalSize; //磁盘总大小或数据库总大小
        public float FreeSize;//磁盘空闲空间或数据库空闲空间 
    }

    /// <summary>
    /// Stores only a handle and a Client; the Client does the actual work for each operation. A
    /// method that needs the Client returns false, -1, null, 0, true or another fixed value when
    /// Connection is null.
    /// </summary>
    public class RecordSet
    {
	    /// <summary>
	    /// Integer handle that the Client uses to identify this record set. IsClosed treats the
	    /// value -1 as closed.
	    /// </summary>
	    private int handler;
	    private Client connection;

	    /// <summary>
	    /// Leaves the connection null, so every forwarding method returns its no-connection value
	    /// until Connection is set or Open(sql, connection) is called.
	    /// </summary>
	    public RecordSet(int handler)
	    {
		    this.handler = handler;
	    }
        public Client Connection
        {
            get { return connection; }
            set { connection = value; }
        }
        public int Handler
        {
            get { return handler; }
            set { handler = value; }
        }
        /// <summary>
        /// A null connection is rejected without replacing the current one. Otherwise the
        /// connection is stored before opening, so it stays attached even if the open then fails.
        /// </summary>
        public bool Open(string sql,Client connection)
	    {
		    if(connection==null)
			    return false;
		    this.connection=connection;
		    return this.Open(sql);
	    }
        public bool Open(string sql)
        {
            if (connection == null)
                return false;
            // The Client returns a separate RecordSet for the query. Only its handle is copied
            // here and that object is dropped, so callers keep using this instance.
            RecordSet tmpRecordSet=connection.OpenRecordSet(sql);
            if(tmpRecordSet==null)
                return false;
            // The previous handle is overwritten without calling Close. Callers reusing an open
            // RecordSet should close it first if the old handle must be released.
            this.handler = tmpRecordSet.Handler;
            return true;
        }
        public bool Close()
        {
            if (connection == null)
                return false;
            // Close does not set handler to -1 itself, so IsClosed reflects a close only if the
            // Client changes the handle.
            return connection.CloseRecordSet(this);
        }
        public int GetCount()
        {
            if (connection == null)
                return -1;
            // -1 signals that no connection is attached, which a real count of 0 or more cannot be
            // confused with.
            return connection.GetCount(this);
        }
        public bool IsClosed()
        {
            // Only the handle is checked, not the connection. A RecordSet built with handle 0 and
            // no connection reports itself as not closed.
            return handler==-1;
        }
        public bool MoveFirst()
        {
            if (connection == null)
                return false;
            return connection.MoveFirst(this);
        }
        public bool MoveNext()
        {
            if (connection == null)
                return false;
            return connection.MoveNext(this);
        }
        public bool MovePrev()
        {
            if (connection == null)
                return false;
            return connection.MovePrev(this);
        }
        public bool MoveLast()
        {
            if (connection == null)
                return false;
            return connection.MoveLast(this);
        }
        public bool Move(int lRec)
        {
            if (connection == null)
                return false;
            return connection.Move(this, lRec);
        }
        public bool IsEOF()
        {
            // Returning true with no connection makes a loop such as while (!IsEOF()) MoveNext()
            // end at once instead of spinning on failed moves.
            if (connection == null)
                return true;
            return connection.IsEOF(this);
        }

        public bool IsBOF()
        {
            // Same fallback as IsEOF, so backward loops also stop when no connection is attached.
            if (connection == null)
                return true;
            return connection.IsBOF(this);
        }
        public bool AddNew()
        {
            if (connection == null)
                return false;
            return connection.AddNew(this);
        }
        public bool Edit()
        {
            if (connection == null)
                return false;
            return connection.Edit(this);
        }

        public bool Update()
        {
            if (connection == null)
                return false;
            return connection.Update(this);
        }
        public bool CancelUpdate()
        {
            if (connection == null)
                return false;
            return connection.CancelUpdate(this);
        }
        public bool Delete()
        {
            if (connection == null)
                return false;
            // Forwards to the Client's DeleteCurrentRecord, so it removes the record at the
            // current cursor position rather than the whole set.
            return connection.DeleteCurrentRecord(this);
        }
        public bool SetValue(string fieldName, string value)
        {
            if (connection == null)
                return false;
            // The field is chosen by name here; the overload below chooses it by position. Both
            // return false when no connection is attached.
            return connection.SetFieldValue(this, fieldName, value);
        }
        public bool SetValue(int index, string value)
        {
            if (connection == null)
                return false;
            return connection.SetFieldValue(this, index, value);
        }
        public string GetValue(string fieldName)
        {
            if (connection == null)
                return null;
            // Null means no connection, which callers can tell apart from an empty field value.
            return connection.GetFieldValue(this, fieldName);
        }
        public string GetValue(int index)
        {
            if (connection == null)
                return null;
            return connection.GetFieldValue(this, index);
        }
        public int GetValueLen(string fieldName)
        {
            // With no connection the result is 0, the same as a field with an empty value, so
            // callers must check Connection to tell the two apart.
            if (connection == null)
                return 0;
            return connection.GetFieldValueLen(this, fieldName);
        }
        public int GetValueLen(int index)
        {
            if (connection == null)
                return 0;
            return connection.GetFieldValueLen(this, index);
        }
        public int GetFieldCount()
        {
            if (connection == null)
                return -1;
            return connection.GetFieldCount(this);
        }
        public string GetFieldName(int index)
        {
            if (connection == null)
                return null;
            return connection.GetFieldName(this, index);
        }

        public FieldDataType GetFieldDataType(int index)
        {
            // FIELD_UNKNOWN is used as the no-connection result, so it cannot be told apart from a
            // field whose type really is unknown.
            if (connection == null)
                return FieldDataType.FIELD_UNKNOWN;
            return connection.GetFieldDataType(this, index);
        }
        public bool SetHitWordMarkFlag(string prefix, string endfix)
        {
            if (connection == null)
                return false;
            return connection.SetHitWordMarkFlag(this, prefix, endfix);
        }
        public bool Lock(bool isLock)
        {
            if (connection == null)
                return false;
            return connection.Lock(this, isLock);
        }
        public bool SetCacheFields(string fieldBuf)
        {
            if (connection == null)
                return false;
            return connection.SetCacheFields(this, fieldBuf);
        }
        public int GetRecordRelevant()
        {
            if(connection==null)
        	    return -1;
	        // -1 is returned when no connection is attached; otherwise the Client's value is
	        // passed through unchanged.
	        return connection.GetRecordRelevant(this);
            
        }
        public string GetQuerySql()
        {
            if (connection == null)
                return null;
            return connection.GetQuerySQL(this);
        }
        public int IsEndPage()
        {
            if (connection == null)
                return -1;
            return connection.IsEndPage(this);
        }
        public int RefreshVQDataSet()
        {
            if (connection == null)
                return -1;
            return connection.RefreshVQDataSet(this);
        }
        /// <summary>
        /// 获取打开的记录集的记录数 
        /// </summary>
        /// <returns>>=0查询数目 <0 出错</returns>
        public int GetVQRecordCount()
        {
            if (connection == null)
                return -1;
            return connection.GetVQRecordCount(this);
        }
        public int GetVQRecordCountByName(string pDBName)
        {
            if (connection == null)
                return -1;
            return connection.GetVQRecordCountByName(this, pDBName);
        }
        public int GetVQMaxRecordCount()
        {
            if (connection == null)
                return -1;
            return connection.GetVQMaxRecordCount(this);
        }
        public int ValidateQuery()
        {
            // Uses -1111 instead of -1 as its no-connection result, so callers cannot compare
            // these two methods against the same sentinel as the other counters.
            if (connection == null)
                return -1111;
            return connection.ValidateQuery(this);
        }
        public int SetRecordCount(int nCount)
        {
            // Same -1111 no-connection result as ValidateQuery.
            if (connection == null)
                return -1111;
            return connection.SetRecordCount(this, nCount);
        }
    }

    public partial class Client
    {
        /// <summary>
        /// Native connection handle. Null means no connection has been made, and IsConnected checks
        /// that before asking the native layer.
        /// </summary>
        private unsafe void* m_hConn;
        /// <summary>
        /// Raw pointer to a native record-set structure kept alongside the connection handle. It is
        /// not used by any method in this part of Client.
        /// </summary>
        private unsafe STRU_RECORDSET* m_hSet;
        private const int MaxRecordSetNumber = 512;
        private RecordSetHandles m_RecordSetsBuffer;
        private int m_PosOfRecordBuffer;
	    /// <summary>
	    /// Holds the last failing native code recorded by some methods. It is never cleared on
	    /// success, so it can be stale, and a -1 returned because the client is disconnected is
	    /// never recorded here.
	    /// </summary>
	    int m_nLastErrorCode;
	    string m_tableNameToBeAppend;

        public int LastErrorCode
        {
            get { return m_nLastErrorCode; }
        }

        public bool Connect()
        {
            return Connect("127.0.0.1", 4567, "DBOWN", "");
        }
        public bool Connect(string userName, string passWord)
        {
            return Connect("127.0.0.1", 4567, userName, passWord);
        }
        public bool Connect(string serverIP, string userName, string passWord)
        {
            return Connect(serverIP, 4567, userName, passWord);
        }
        public unsafe bool IsConnected()
        {
            if (m_hConn == null)
            {
                return false;
            }
            // The native check reports a valid connection as 0; any other value counts as
            // disconnected.
            return Module.TPI_IsValidCon(m_hConn) == 0;
        }


        /// <summary>
        /// 取得数据库中的数据表个数
        /// </summary>
        /// <returns>数据库中的数据表个数</returns>
        public unsafe int GetTableCount()
        {
            // Any negative native result is turned into -1 and is not stored in m_nLastErrorCode,
            // unlike RefreshTable. A native -7, for example, reaches the caller as -1 and the code
            // is lost.
            if (!IsConnected())
            {
                return -1;
            }
            int value = Module.TPI_GetTableCount(m_hConn);
            if (value < 0)
            {
                return -1;
            }
            return value;
        }

        /// <summary>
        /// 刷新当前数据表
        /// </summary>
        /// <returns>false:连接过程中出错or未连接 true:已连接并刷新成功</returns>
        public unsafe bool RefreshTable()
        {
            if (!IsConnected())
            {
                return false;
            }
            int value = Module.TPI_RefreshTable(m_hConn);
            if (value < 0)
            {
                // A negative code is kept for LastErrorCode and the caller only gets false.
                // Non-negative results all count as success.
                m_nLastErrorCode = value;
                return false;
            }
            return true;
        }
        public unsafe int GetViewCount()
        {
            if (!IsConnected())
            {
                return -1;
            }
            // The native result is passed through unchanged, and negative values are not recorded
            // as errors.
            return Module.TPI_GetViewCount(m_hConn);
        }

        public unsafe int USP_GetTableCount(int hConUsp)
        {
            if (!IsConnected())
            {
                return -1;
            }
            // A negative hConUsp is rejected before the native call and is not recorded. A
            // negative native result is both recorded and returned, so -1 does not tell the two
            // cases apart.
            if (hConUsp < 0)
            {
                return -1;
            }
            int value = Module.TPI_USP_GetTableCount(m_hConn, hConUsp);
            if (value < 0)
            {
                m_nLastErrorCode = value;
            }
            return value;
        }
        public unsafe int USP_GetFieldInfo(int hConUsp, String pTableName, _tag_USP_FIELDINFO_RET* pFieldInfo, int* Len)
        {
            return -1;
        }
        public unsafe int TM_CloseDomain(int hDomain)
        {
            if (!IsConnected())
            {
                return -1;
            }
            // The TM methods share one pattern: -1 when disconnected; otherwise any non-zero
            // native code is recorded and returned, and 0 means success.
            int value = Module.TPI_TM_CloseDomain(m_hConn, hDomain);
            if (value != 0)
            {
                m_nLastErrorCode = value;
                return value;
            }
            return 0;
        }
        public unsafe int TM_SimSearcher_Begin(int hDomain)
        {
            if (!IsConnected())
            {
                return -1;
            }
            // Unlike the other TM calls, only negative results count as errors here. A
            // non-negative native value such as 5 is returned to the caller as is and leaves
            // LastErrorCode unchanged.
            int value = Module.TPI_TM_SimSearcher_Begin(m_hConn, hDomain);
            if (value < 0)
            {
                m_nLastErrorCode = value;
                return value;
            }
            return value;
        }
        public unsafe int TM_TextClassifierLearner_Init(int hDomain, int nCType)
        {
            if (!IsConnected())
            {
                return -1;
            }
            // The fourth native argument is always false here; callers cannot choose it.
            int value = Module.TPI_TM_TextClassifierLearner_Init(m_hConn, hDomain, nCType, false);
            if (value != 0)
            {
                m_nLastErrorCode = value;
                return value;
            }
            return 0;
        }
        public unsafe int TM_TextClassifierLearner_ShutDown(int hDomain)
        {
            if (!IsConnected())
            {
                return -1;
            }
            int value = Module.TPI_TM_TextClassifierLearner_ShutDown(m_hConn, hDomain);
            if (value != 0)
            {
                m_nLastErrorCode = value;
                return value;
            }
            return 0;
        }

        public unsafe int TM_TextClassifierLearner_AddStructralSample_Begin(int hDomain)
        {
            if (!IsConnected())
            {
                return -1;
            }
            int value = Module.TPI_TM_TextClassifierLearner_AddStructralSample_Begin(m_hConn, hDomain);
            if (value != 0)
            {
                m_nLastErrorCode = value;
                return value;
            }
            return 0;
        }
        public unsafe int TM_TextClassifier_Init(int hDomain, int nCType, int nRefuseRecognizeThreshold)
        {
            if (!IsConnected())
            {
                return -1;
            }
            // nRefuseRecognizeThreshold is passed to the native call unchecked, so any range rules
            // are enforced only there.
            int value = Module.TPI_TM_TextClassifier_Init(m_hConn, hDomain, nCType, nRefuseRecognizeThreshold);
            if (value != 0)
            {
                m_nLastErrorCode = value;
                return value;
            }
            return 0;
        }
        public unsafe int TM_TextClassifier_ShutDown(int hDomain, int nTCType)
        {
            if (!IsConnected())
            {
                return -1;
            }
            // Shutdown takes its own type argument, nTCType, rather than reusing the nCType given
            // to TM_TextClassifier_Init. Callers must pass a matching value themselves.
            int value = Module.TPI_TM_TextClassifier_ShutDown(m_hConn, hDomain, nTCType);
            if (value != 0)
            {
                m_nLastErrorCode = value;
                return value;
            }
            return 0;
        }
        public unsafe int TM_TextClassifier_AddStructralSample_Begin(int hDomain)
        {
            if (!IsConnected())
            {
                return -1;
            }
            int value = Module.TPI_TM_TextClassifier_AddStructralSample_Begin(m_hConn, hDomain);
            if (value != 0)
            {
                m_nLastErrorCode = value;
                return value;
            }
            return 0;
        }
        public unsafe int TM_VSMModelGenerator_Init(int hDomain)
        {
            if (!IsConnected())
            {
                return -1;
            }
            int value = Module.TPI_TM_VSMModelGenerator_Init(m_hConn, hDomain);
            if (value != 0)
            {
                m_nLastErrorCode = value;
                return value;
            }
            return 0;
        }
        public unsafe int TM_VSMModelGenerator_ShutDown(int hDomain)
        {
            if (!IsConnected())
            {
                return -1;
            }
            int value = Module.TPI_TM_VSMModelGenerator_ShutDown(m_hConn, hDomain);
            if (value != 0)
            {
                m_nLastErrorCode = value;
                return value;
            }
            return 0;
        }
        public unsafe int TM_VSMModelGenerator_AddStructralSample_Begin(int hDomain)
        {
            if (!IsConnected())
            {
                return -1;
            }
            int value = Module.TPI_TM_VSMModelGenerator_AddStructralSample_Begin(m_hConn, hDomain);
            if (value != 0)
            {
                m_nLastErrorCode = value;
                return value;
            }
            return 0;
        }
        public unsafe int TM_KeyWordExtrator_Init(int hDomain)
        {
            if (!IsConnected())
            {
                return -1;
            }
            // Follows the same pattern: a non-zero native result is stored and returned, and 0
            // means the extractor was set up for hDomain.
            int value = Module.TPI_TM_KeyWordExtrator_Init(m_hConn, hDomain);
            if (value != 0)
            {
                m_nLastErrorCode = value;
                return value;
            }
            return 0;
        }
        public unsafe int TM_KeyWordExtrator_ShutDown(int hDomain)
        {
            if (!IsConnected())
            {
                return -1;
            }
            int value = Module.TPI_TM_KeyWordExtrator_ShutDown(m_hConn, hDomain);
            if (value != 0)
            {
                m_nLastErrorCode = value;
                return value;
            }
            return 0;
        }
        public unsafe int TM_KeyWordExtrator_AddStructralSample_Begin(int hDomain)
        {
            if (!IsConnected())
            {
                return -1;
            }
            int value = Module.TPI_TM_KeyWordExtrator_AddStructralSample_Begin(m_hConn, hDomain);
            if (value != 0)
            {
                m_nLastErrorCode = value;
                return value;
            }
            return 0;
        }

        private void ShowErrorMsg(int nErrorCode)
        {
            
        }
    }
}

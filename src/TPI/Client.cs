/*
 * Connect opens a native connection handle into m_hConn. OpenRecordSet searches a fixed table of
 * 512 native record-set handles for a free slot, starting just past the last slot filled, and
 * returns a RecordSet that holds only that slot index. Each per-set method first calls
 * SelectRecordSet, which looks the index up and puts the native pointer into the shared field
 * m_hSet, then passes m_hSet to the native call; calls on one Client must therefore not overlap.
 * Negative native results are kept as the last error through CheckValue and returned unchanged,
 * and strings cross as NUL-terminated bytes from Encoding.Default.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace TPI
{
    public partial class Client
    {
        public unsafe bool Connect(string serverIP, int port, string userName, string passWord)
        {
            TPI_LOGIN_PARA loginPara = new TPI_LOGIN_PARA();
            byte[] user = GetAnsiBytes(userName);
            byte[] password = GetAnsiBytes(passWord);
            // Copying at most 63 bytes keeps the 64th byte of each zeroed field as the terminator.
            // A 70-byte name arrives as its first 63 bytes, while "abcd" arrives as 5 bytes with
            // its NUL included.
            Marshal.Copy(user, 0, (IntPtr)loginPara.UserName, Math.Min(user.Length, 63));
            Marshal.Copy(password, 0, (IntPtr)loginPara.PassWord, Math.Min(password.Length, 63));
            int value = 0;
            fixed (byte* pServerIP = GetAnsiBytes(serverIP))
            {
                m_hConn = Module.TPI_OpenCon((sbyte*)pServerIP, port, loginPara, &value);
            }
            // On failure the native call has written its code into value, and m_hConn stays null.
            if (m_hConn == null)
            {
                m_nLastErrorCode = value;
                return false;
            }
            return true;
        }

        /// <summary>
        /// 打开记录集，句柄存入 m_RecordSetsBuffer 的空位
        /// </summary>
        /// <returns>null:未连接、出错或记录集已满</returns>
        public unsafe RecordSet OpenRecordSet(string sql)
        {
            if (!IsConnected())
            {
                return null;
            }
            // Scans in a circle from m_PosOfRecordBuffer for the first slot holding 0. With the
            // position at 510 and slots 510 and 511 taken, it checks 510, 511, then wraps to 0.
            // The slot < 0 test in the loop condition stops the scan at the first free slot.
            int slot = -1;
            for (int i = 0; i < MaxRecordSetNumber && slot < 0; i++)
            {
                int pos = (m_PosOfRecordBuffer + i) % MaxRecordSetNumber;
                if (m_RecordSetsBuffer.RecordSets[pos] == 0)
                {
                    slot = pos;
                }
            }
            // When every slot is taken, the last error becomes -1 and the server is not contacted.
            if (slot < 0)
            {
                m_nLastErrorCode = -1;
                return null;
            }
            int value = 0;
            fixed (byte* pSql = GetAnsiBytes(sql))
            {
                // The new handle overwrites m_hSet, the handle selected by the previous call.
                m_hSet = Module.TPI_OpenRecordSet(m_hConn, (sbyte*)pSql, &value);
            }
            if (m_hSet == null)
            {
                m_nLastErrorCode = value;
                return null;
            }
            // The slot is taken only once the server has returned a handle, so a failed open
            // leaves both the table and the scan position as they were.
            m_RecordSetsBuffer.RecordSets[slot] = (long)m_hSet;
            m_PosOfRecordBuffer = (slot + 1) % MaxRecordSetNumber;
            // The RecordSet holds the slot index, never the pointer, so a closed slot is detected
            // by SelectRecordSet.
            RecordSet recordSet = new RecordSet(slot);
            recordSet.Connection = this;
            return recordSet;
        }

        public unsafe bool CloseRecordSet(RecordSet recordSet)
        {
            if (!SelectRecordSet(recordSet))
            {
                return false;
            }
            // The slot is cleared and Handler set to -1 whatever the native close returns. Even a
            // failed close therefore frees the slot, and a second close on the same RecordSet
            // returns false.
            int value = Module.TPI_CloseRecordSet(m_hSet);
            m_RecordSetsBuffer.RecordSets[recordSet.Handler] = 0;
            recordSet.Handler = -1;
            if (value < 0)
            {
                m_nLastErrorCode = value;
                return false;
            }
            return true;
        }

        public unsafe int GetCount(RecordSet recordSet)
        {
            if (!SelectRecordSet(recordSet))
            {
                return -1;
            }
            return CheckValue(Module.TPI_GetRecordSetCount(m_hSet));
        }

        /// <summary>
        /// The bool results of the native move calls do not pass through CheckValue, so a failed
        /// move leaves LastErrorCode as it was.
        /// </summary>
        public unsafe bool MoveFirst(RecordSet recordSet)
        {
            return SelectRecordSet(recordSet) && Module.TPI_MoveFirst(m_hSet);
        }

        public unsafe bool MoveNext(RecordSet recordSet)
        {
            return SelectRecordSet(recordSet) && Module.TPI_MoveNext(m_hSet);
        }

        public unsafe bool MovePrev(RecordSet recordSet)
        {
            return SelectRecordSet(recordSet) && Module.TPI_MovePrev(m_hSet);
        }

        public unsafe bool MoveLast(RecordSet recordSet)
        {
            return SelectRecordSet(recordSet) && Module.TPI_MoveLast(m_hSet);
        }

        public unsafe bool Move(RecordSet recordSet, int lRec)
        {
            return SelectRecordSet(recordSet) && Module.TPI_Move(m_hSet, lRec);
        }

        /// <summary>
        /// IsEOF and IsBOF report true when the set cannot be selected, the reverse of the other
        /// calls, so a loop that runs while !IsEOF() ends on a closed set.
        /// </summary>
        public unsafe bool IsEOF(RecordSet recordSet)
        {
            return !SelectRecordSet(recordSet) || Module.TPI_IsEOF(m_hSet);
        }

        public unsafe bool IsBOF(RecordSet recordSet)
        {
            return !SelectRecordSet(recordSet) || Module.TPI_IsBOF(m_hSet);
        }

        /// <summary>
        /// Int status calls succeed at zero or above, and any negative result is also stored by
        /// CheckValue.
        /// </summary>
        public unsafe bool AddNew(RecordSet recordSet)
        {
            return SelectRecordSet(recordSet) && CheckValue(Module.TPI_AddNew(m_hSet)) >= 0;
        }

        public unsafe bool Edit(RecordSet recordSet)
        {
            return SelectRecordSet(recordSet) && CheckValue(Module.TPI_Edit(m_hSet)) >= 0;
        }

        public unsafe bool Update(RecordSet recordSet)
        {
            return SelectRecordSet(recordSet) && CheckValue(Module.TPI_Update(m_hSet)) >= 0;
        }

        public unsafe bool CancelUpdate(RecordSet recordSet)
        {
            return SelectRecordSet(recordSet) && CheckValue(Module.TPI_CancelUpdate(m_hSet)) >= 0;
        }

        public unsafe bool DeleteCurrentRecord(RecordSet recordSet)
        {
            return SelectRecordSet(recordSet) && CheckValue(Module.TPI_Delete(m_hSet)) >= 0;
        }

        public unsafe bool Lock(RecordSet recordSet, bool isLock)
        {
            // Lock also needs the connection handle, and the flag goes over as 1 or 0.
            return SelectRecordSet(recordSet) && CheckValue(Module.TPI_LockQuery(m_hConn, m_hSet, isLock ? 1 : 0)) >= 0;
        }

        public unsafe bool SetFieldValue(RecordSet recordSet, string fieldName, string value)
        {
            if (!SelectRecordSet(recordSet))
            {
                return false;
            }
            // The buffer ends in the NUL from GetAnsiBytes, so Length - 1 is the value's byte
            // count without it: "abc" gives 4 bytes and a length of 3.
            byte[] buffer = GetAnsiBytes(value);
            fixed (byte* pFieldName = GetAnsiBytes(fieldName), pValue = buffer)
            {
                return CheckValue(Module.TPI_SetFieldValueByName(m_hSet, (sbyte*)pFieldName, (sbyte*)pValue, buffer.Length - 1)) >= 0;
            }
        }

        public unsafe bool SetFieldValue(RecordSet recordSet, int index, string value)
        {
            if (!SelectRecordSet(recordSet))
            {
                return false;
            }
            byte[] buffer = GetAnsiBytes(value);
            fixed (byte* pValue = buffer)
            {
                return CheckValue(Module.TPI_SetFieldValue(m_hSet, index, (sbyte*)pValue, buffer.Length - 1)) >= 0;
            }
        }

        public unsafe string GetFieldValue(RecordSet recordSet, string fieldName)
        {
            if (!SelectRecordSet(recordSet))
            {
                return null;
            }
            fixed (byte* pFieldName = GetAnsiBytes(fieldName))
            {
                // Reads the byte length first and allocates one byte more for the terminator; a
                // length of 4 gives a 5-byte buffer passed with size 5. A negative length returns
                // null before the value is read.
                int len = CheckValue(Module.GetColDataLenByFieldName(m_hSet, (sbyte*)pFieldName));
                if (len < 0)
                {
                    return null;
                }
                // A new array is zero-filled, so the text ends in a NUL even if the native call
                // writes fewer bytes than the buffer holds.
                fixed (byte* pValue = new byte[len + 1])
                {
                    if (CheckValue(Module.TPI_GetFieldValueByName(m_hSet, (sbyte*)pFieldName, (sbyte*)pValue, len + 1)) < 0)
                    {
                        return null;
                    }
                    // PtrToStringAnsi stops at the first zero byte.
                    return Marshal.PtrToStringAnsi((IntPtr)pValue);
                }
            }
        }

        public unsafe string GetFieldValue(RecordSet recordSet, int index)
        {
            if (!SelectRecordSet(recordSet))
            {
                return null;
            }
            int len = CheckValue(Module.GetColDataLen(m_hSet, index));
            if (len < 0)
            {
                return null;
            }
            fixed (byte* pValue = new byte[len + 1])
            {
                if (CheckValue(Module.TPI_GetFieldValue(m_hSet, index, (sbyte*)pValue, len + 1)) < 0)
                {
                    return null;
                }
                return Marshal.PtrToStringAnsi((IntPtr)pValue);
            }
        }

        /// <summary>
        /// Returns 0 rather than -1 for a set that cannot be selected, so a 0 cannot tell an empty
        /// value from a closed set.
        /// </summary>
        public unsafe int GetFieldValueLen(RecordSet recordSet, string fieldName)
        {
            if (!SelectRecordSet(recordSet))
            {
                return 0;
            }
            fixed (byte* pFieldName = GetAnsiBytes(fieldName))
            {
                return CheckValue(Module.GetColDataLenByFieldName(m_hSet, (sbyte*)pFieldName));
            }
        }

        public unsafe int GetFieldValueLen(RecordSet recordSet, int index)
        {
            if (!SelectRecordSet(recordSet))
            {
                return 0;
            }
            return CheckValue(Module.GetColDataLen(m_hSet, index));
        }

        public unsafe int GetFieldCount(RecordSet recordSet)
        {
            if (!SelectRecordSet(recordSet))
            {
                return -1;
            }
            return CheckValue(Module.TPI_GetFieldCount(m_hSet));
        }

        public unsafe string GetFieldName(RecordSet recordSet, int index)
        {
            if (!SelectRecordSet(recordSet))
            {
                return null;
            }
            // Allocates 256 bytes on the stack. The native call is given no size, so it relies on
            // a field name and its terminator fitting in them.
            sbyte* pFieldName = stackalloc sbyte[256];
            if (CheckValue(Module.TPI_GetFieldName(m_hSet, index, pFieldName)) < 0)
            {
                return null;
            }
            return Marshal.PtrToStringAnsi((IntPtr)pFieldName);
        }

        /// <summary>
        /// A set that cannot be selected and a failed native call both give FIELD_UNKNOWN.
        /// </summary>
        public unsafe FieldDataType GetFieldDataType(RecordSet recordSet, int index)
        {
            int nFieldDataType = 0;
            if (!SelectRecordSet(recordSet) || CheckValue(Module.TPI_GetFieldType(m_hSet, index, &nFieldDataType)) < 0)
            {
                return FieldDataType.FIELD_UNKNOWN;
            }
            return Module.ToFieldDataType(nFieldDataType);
        }

        public unsafe bool SetHitWordMarkFlag(RecordSet recordSet, string prefix, string endfix)
        {
            if (!SelectRecordSet(recordSet))
            {
                return false;
            }
            fixed (byte* pPrefix = GetAnsiBytes(prefix), pEndfix = GetAnsiBytes(endfix))
            {
                return CheckValue(Module.TPI_SetHitWordMarkFlag(m_hSet, (sbyte*)pPrefix, (sbyte*)pEndfix)) >= 0;
            }
        }

        public unsafe bool SetCacheFields(RecordSet recordSet, string fieldBuf)
        {
            if (!SelectRecordSet(recordSet))
            {
                return false;
            }
            fixed (byte* pFieldBuf = GetAnsiBytes(fieldBuf))
            {
                return CheckValue(Module.TPI_SetCacheFields(m_hSet, (sbyte*)pFieldBuf)) >= 0;
            }
        }

        public unsafe int GetRecordRelevant(RecordSet recordSet)
        {
            if (!SelectRecordSet(recordSet))
            {
                return -1;
            }
            return CheckValue(Module.TPI_GetRecordRelevant(m_hConn, m_hSet));
        }

        public unsafe string GetQuerySQL(RecordSet recordSet)
        {
            if (!SelectRecordSet(recordSet))
            {
                return null;
            }
            // The first call passes a null buffer and receives the SQL length in len. The second
            // passes a buffer of len + 1 bytes with len reset to that size, for example 18 then 19
            // for "SELECT * FROM book".
            int len = 0;
            if (CheckValue(Module.TPI_GetQuerySQL(m_hConn, m_hSet, null, &len)) < 0)
            {
                return null;
            }
            byte[] buffer = new byte[len + 1];
            len = buffer.Length;
            fixed (byte* pSql = buffer)
            {
                if (CheckValue(Module.TPI_GetQuerySQL(m_hConn, m_hSet, (sbyte*)pSql, &len)) < 0)
                {
                    return null;
                }
                return Marshal.PtrToStringAnsi((IntPtr)pSql);
            }
        }

        public unsafe int IsEndPage(RecordSet recordSet)
        {
            if (!SelectRecordSet(recordSet))
            {
                return -1;
            }
            return CheckValue(Module.TPI_IsEndPage(m_hSet));
        }

        public unsafe int RefreshVQDataSet(RecordSet recordSet)
        {
            if (!SelectRecordSet(recordSet))
            {
                return -1;
            }
            return CheckValue(Module.TPI_RefreshVQDataSet(m_hSet));
        }

        public unsafe int GetVQRecordCount(RecordSet recordSet)
        {
            if (!SelectRecordSet(recordSet))
            {
                return -1;
            }
            return CheckValue(Module.TPI_GetVQRecordCount(m_hSet));
        }

        public unsafe int GetVQRecordCountByName(RecordSet recordSet, string pDBName)
        {
            if (!SelectRecordSet(recordSet))
            {
                return -1;
            }
            fixed (byte* pName = GetAnsiBytes(pDBName))
            {
                return CheckValue(Module.TPI_GetVQRecordCountByName(m_hSet, (sbyte*)pName));
            }
        }

        public unsafe int GetVQMaxRecordCount(RecordSet recordSet)
        {
            if (!SelectRecordSet(recordSet))
            {
                return -1;
            }
            return CheckValue(Module.TPI_GetVQMaxRecordCount(m_hSet));
        }

        /// <summary>
        /// Returns -1111 for a set that could not be selected. That value does not go through
        /// CheckValue, so LastErrorCode is left untouched.
        /// </summary>
        public unsafe int ValidateQuery(RecordSet recordSet)
        {
            if (!SelectRecordSet(recordSet))
            {
                return -1111;
            }
            return CheckValue(Module.TPI_ValidateQuery(m_hSet));
        }

        public unsafe int SetRecordCount(RecordSet recordSet, int nCount)
        {
            if (!SelectRecordSet(recordSet))
            {
                return -1111;
            }
            return CheckValue(Module.TPI_SetRecordCount(m_hSet, nCount));
        }

        /// <summary>
        /// 取出记录集的句柄到 m_hSet
        /// </summary>
        /// <returns>false:未连接，或记录集已关闭</returns>
        private unsafe bool SelectRecordSet(RecordSet recordSet)
        {
            if (!IsConnected() || recordSet == null)
            {
                return false;
            }
            // Handler is range-checked before use because indexing a fixed buffer has no bounds
            // check. A freed slot holds 0, so it yields a null m_hSet and false.
            if (recordSet.Handler < 0 || recordSet.Handler >= MaxRecordSetNumber)
            {
                return false;
            }
            m_hSet = (STRU_RECORDSET*)m_RecordSetsBuffer.RecordSets[recordSet.Handler];
            return m_hSet != null;
        }

        /// <summary>
        /// Values pass through unchanged and only negatives are kept, so a later success leaves an
        /// older error in LastErrorCode.
        /// </summary>
        private int CheckValue(int value)
        {
            if (value < 0)
            {
                m_nLastErrorCode = value;
            }
            return value;
        }

        /// <summary>
        /// null becomes an empty string, so the array always holds at least the appended NUL, and
        /// callers that send a length subtract that one byte. Encoding.Default follows the
        /// runtime's default rather than a fixed code page.
        /// </summary>
        private static byte[] GetAnsiBytes(string text)
        {
            return Encoding.Default.GetBytes((text ?? "") + "\0");
        }
    }
}

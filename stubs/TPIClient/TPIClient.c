/*
 * libTPIClient.so: a stand-in for the TPI full-text database server and its native
 * client library (TPIClient.dll), so that the TPI wrapper can run without them.
 * It is not TPI: it serves one SQLite file, named by the environment variable
 * TPI_DATABASE (default tpi.db in the working directory), for 127.0.0.1 and
 * localhost on any port, and holds only the TPI_* functions that the wrapper calls.
 * Record sets keep the rows that SQLite gives for their SQL.
 */
#include <sqlite3.h>
#include <ctype.h>
#include <stdbool.h>
#include <stddef.h>
#include <stdint.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

enum
{
    ERR_NO_SERVER = -1,
    ERR_LOGIN = -2,
    ERR_CONNECTION = -3,
    ERR_SQL = -4,
    ERR_FIELD = -5,
    ERR_NO_RECORD = -6,
    ERR_LOCKED = -7,
    ERR_READ_ONLY = -8,
    ERR_NOT_EDITING = -9,
    ERR_DOMAIN = -10,
    ERR_ENGINE_ON = -11,
    ERR_ENGINE_OFF = -12
};

enum
{
    EDIT_NONE,
    EDIT_ADD,
    EDIT_CHANGE
};

typedef struct
{
    char UserName[64];
    char PassWord[64];
} TPI_LOGIN_PARA;

#define MAX_CONNECTIONS 64

/* A text-mining domain's engines */
enum
{
    CLASSIFIER_LEARNER,
    CLASSIFIER,
    VSM_MODEL_GENERATOR,
    KEYWORD_EXTRACTOR,
    ENGINE_COUNT
};

typedef struct Domain
{
    int handle;
    bool on[ENGINE_COUNT];
    struct Domain *next;
} Domain;

typedef struct
{
    sqlite3 *db;
    Domain *domains;
    int searchers;
} Connection;

/* Slot 0 stays unused: a connection handle is its slot number. */
static Connection connections[MAX_CONNECTIONS];

typedef struct
{
    sqlite3_int64 rowid;
    char **values; /* NULL for an SQL NULL */
    int *lens;
} Row;

typedef struct
{
    char *sql;
    char *table; /* the one table that every field comes from, or NULL */
    int con;     /* at byte offset 16: Module.GetColDataLenByFieldName and Module.GetColDataLen read it back */
    int fieldCount;
    char **names;
    char **columns; /* each field's column in the table */
    int *types;
    Row *rows;
    int count; /* rows in the set */
    int cur;   /* -1 before the first, count past the last */
    int total; /* records in the whole result */
    int limit; /* the most records the set keeps, 0 for all */
    bool editable; /* a SELECT over one table, whose rows carry their rowid */
    bool locked;
    int editing;
    Row pending; /* the new or changed record, with the rowid it changes; a NULL value is a field not set */
    char **words; /* the search words: the quoted literals of the WHERE clause */
    int wordCount;
    char *prefix; /* hit-word marks */
    char *endfix;
    char *marked; /* the last value given with its marks */
} STRU_RECORDSET;

_Static_assert(offsetof(STRU_RECORDSET, con) == 16, "Module.GetColDataLen reads the connection at offset 16");

static Connection *connection(void *h)
{
    intptr_t slot = (intptr_t)h;
    if (slot <= 0 || slot >= MAX_CONNECTIONS || connections[slot].db == NULL)
    {
        return NULL;
    }
    return &connections[slot];
}

void *TPI_OpenCon(const char *ip, int port, TPI_LOGIN_PARA login, int *err)
{
    (void)port;
    const char *path = getenv("TPI_DATABASE");
    int slot = 1;
    *err = 0;
    if (ip == NULL || (strcmp(ip, "127.0.0.1") != 0 && strcasecmp(ip, "localhost") != 0))
    {
        *err = ERR_NO_SERVER;
        return NULL;
    }
    if (login.UserName[0] == '\0')
    {
        *err = ERR_LOGIN;
        return NULL;
    }
    while (slot < MAX_CONNECTIONS && connections[slot].db != NULL)
    {
        slot++;
    }
    if (slot == MAX_CONNECTIONS)
    {
        *err = ERR_CONNECTION;
        return NULL;
    }
    if (sqlite3_open(path != NULL && *path != '\0' ? path : "tpi.db", &connections[slot].db) != SQLITE_OK)
    {
        sqlite3_close(connections[slot].db);
        connections[slot].db = NULL;
        *err = ERR_NO_SERVER;
        return NULL;
    }
    return (void *)(intptr_t)slot;
}

int TPI_IsValidCon(void *h)
{
    return connection(h) != NULL ? 0 : ERR_CONNECTION;
}

static int count_schema(void *h, const char *type)
{
    Connection *c = connection(h);
    sqlite3_stmt *stmt;
    int n = ERR_SQL;
    if (c == NULL)
    {
        return ERR_CONNECTION;
    }
    if (sqlite3_prepare_v2(c->db, "SELECT count(*) FROM sqlite_master WHERE type = ? AND name NOT LIKE 'sqlite\\_%' ESCAPE '\\'", -1, &stmt, NULL) == SQLITE_OK)
    {
        sqlite3_bind_text(stmt, 1, type, -1, SQLITE_STATIC);
        if (sqlite3_step(stmt) == SQLITE_ROW)
        {
            n = sqlite3_column_int(stmt, 0);
        }
    }
    sqlite3_finalize(stmt);
    return n;
}

int TPI_GetTableCount(void *h)
{
    return count_schema(h, "table");
}

int TPI_GetViewCount(void *h)
{
    return count_schema(h, "view");
}

int TPI_RefreshTable(void *h)
{
    return TPI_IsValidCon(h);
}

/* A USP link leads back to the same file. */
int TPI_USP_GetTableCount(void *h, int hUsp)
{
    return hUsp < 0 ? ERR_CONNECTION : TPI_GetTableCount(h);
}

static int field_type(const char *declared)
{
    static const struct { const char *name; int code; } codes[] = {
        { "CHAR", 0 }, { "VARCHAR", 1 }, { "INT", 3 }, { "INTEGER", 3 }, { "DATE", 4 }, { "TIME", 5 },
        { "REAL", 6 }, { "FLOAT", 6 }, { "NUM", 6 }, { "TEXT", 8 }, { "BLOB", 9 } };
    size_t len = declared != NULL ? strcspn(declared, "( ") : 0;
    for (size_t i = 0; i < sizeof codes / sizeof codes[0]; i++)
    {
        if (strlen(codes[i].name) == len && strncasecmp(declared, codes[i].name, len) == 0)
        {
            return codes[i].code;
        }
    }
    return 7;
}

static char *copy_bytes(const void *bytes, int len)
{
    char *copy = malloc((size_t)len + 1);
    memcpy(copy, bytes, (size_t)len);
    copy[len] = '\0';
    return copy;
}

static void free_row(Row *row, int fieldCount)
{
    for (int i = 0; row->values != NULL && i < fieldCount; i++)
    {
        free(row->values[i]);
    }
    free(row->values);
    free(row->lens);
    memset(row, 0, sizeof *row);
}

static void free_rows(STRU_RECORDSET *rs)
{
    for (int r = 0; r < rs->count; r++)
    {
        free_row(&rs->rows[r], rs->fieldCount);
    }
    free(rs->rows);
    rs->rows = NULL;
    rs->count = 0;
}

static void describe(STRU_RECORDSET *rs, sqlite3_stmt *stmt)
{
    rs->fieldCount = sqlite3_column_count(stmt);
    rs->names = calloc((size_t)rs->fieldCount + 1, sizeof(char *));
    rs->columns = calloc((size_t)rs->fieldCount + 1, sizeof(char *));
    rs->types = calloc((size_t)rs->fieldCount + 1, sizeof(int));
    for (int i = 0; i < rs->fieldCount; i++)
    {
        const char *table = sqlite3_column_table_name(stmt, i);
        rs->names[i] = strdup(sqlite3_column_name(stmt, i));
        rs->columns[i] = table != NULL ? strdup(sqlite3_column_origin_name(stmt, i)) : NULL;
        rs->types[i] = field_type(sqlite3_column_decltype(stmt, i));
        if (i == 0 && table != NULL)
        {
            rs->table = strdup(table);
        }
        else if (rs->table != NULL && (table == NULL || strcmp(table, rs->table) != 0))
        {
            free(rs->table);
            rs->table = NULL;
        }
    }
}

/* Prepares the set's SQL; a SELECT over one table gets the rowid as an extra first column. */
static sqlite3_stmt *prepare(STRU_RECORDSET *rs)
{
    sqlite3 *db = connections[rs->con].db;
    const char *sql = rs->sql + strspn(rs->sql, " \t\r\n");
    sqlite3_stmt *stmt, *withRowid;
    rs->editable = false;
    if (sqlite3_prepare_v2(db, sql, -1, &stmt, NULL) != SQLITE_OK || stmt == NULL)
    {
        sqlite3_finalize(stmt);
        return NULL;
    }
    if (rs->names == NULL)
    {
        describe(rs, stmt);
    }
    if (rs->table != NULL && strncasecmp(sql, "SELECT", 6) == 0 && isspace((unsigned char)sql[6]))
    {
        char *text = sqlite3_mprintf("SELECT \"%w\".rowid, %s", rs->table, sql + 7);
        if (sqlite3_prepare_v2(db, text, -1, &withRowid, NULL) == SQLITE_OK)
        {
            sqlite3_finalize(stmt);
            stmt = withRowid;
            rs->editable = true;
        }
        sqlite3_free(text);
    }
    return stmt;
}

/* Fills a row from the statement's current result, whose fields start at column first. */
static void fill_row(Row *row, sqlite3_stmt *stmt, int first, int fieldCount)
{
    row->rowid = first > 0 ? sqlite3_column_int64(stmt, 0) : 0;
    row->values = calloc((size_t)fieldCount + 1, sizeof(char *));
    row->lens = calloc((size_t)fieldCount + 1, sizeof(int));
    for (int i = 0; i < fieldCount; i++)
    {
        if (sqlite3_column_type(stmt, first + i) != SQLITE_NULL)
        {
            const void *bytes = sqlite3_column_blob(stmt, first + i);
            row->lens[i] = sqlite3_column_bytes(stmt, first + i);
            row->values[i] = copy_bytes(bytes, row->lens[i]);
        }
    }
}

static Row *append_row(STRU_RECORDSET *rs)
{
    rs->rows = realloc(rs->rows, ((size_t)rs->count + 1) * sizeof(Row));
    memset(&rs->rows[rs->count], 0, sizeof(Row));
    return &rs->rows[rs->count++];
}

/* Runs the set's SQL and keeps the rows it gives; the current record is the first. */
static int load(STRU_RECORDSET *rs)
{
    sqlite3_stmt *stmt = prepare(rs);
    int step;
    if (stmt == NULL)
    {
        return ERR_SQL;
    }
    free_rows(rs);
    rs->total = 0;
    while ((step = sqlite3_step(stmt)) == SQLITE_ROW)
    {
        if (rs->limit <= 0 || rs->count < rs->limit)
        {
            fill_row(append_row(rs), stmt, rs->editable ? 1 : 0, rs->fieldCount);
        }
        rs->total++;
    }
    sqlite3_finalize(stmt);
    rs->cur = 0;
    return step == SQLITE_DONE ? rs->count : ERR_SQL;
}

int TPI_CloseRecordSet(STRU_RECORDSET *rs)
{
    free_rows(rs);
    free_row(&rs->pending, rs->fieldCount);
    for (int i = 0; i < rs->fieldCount; i++)
    {
        free(rs->names[i]);
        free(rs->columns[i]);
    }
    free(rs->names);
    free(rs->columns);
    for (int i = 0; i < rs->wordCount; i++)
    {
        free(rs->words[i]);
    }
    free(rs->words);
    free(rs->prefix);
    free(rs->endfix);
    sqlite3_free(rs->marked);
    free(rs->types);
    free(rs->table);
    free(rs->sql);
    free(rs);
    return 0;
}

/* A search word is a quoted literal after WHERE, with its % removed. */
static void find_search_words(STRU_RECORDSET *rs)
{
    const char *p = rs->sql;
    bool inWhere = false;
    while (*p != '\0')
    {
        if (*p == '\'')
        {
            char *word = malloc(strlen(p));
            int n = 0;
            for (p++; *p != '\0' && !(*p == '\'' && p[1] != '\''); p++)
            {
                p += *p == '\''; /* '' stands for one quote */
                if (*p != '%')
                {
                    word[n++] = *p;
                }
            }
            p += *p != '\0';
            word[n] = '\0';
            if (inWhere && n > 0)
            {
                rs->words = realloc(rs->words, ((size_t)rs->wordCount + 1) * sizeof(char *));
                rs->words[rs->wordCount++] = word;
            }
            else
            {
                free(word);
            }
        }
        else if (strncasecmp(p, "WHERE", 5) == 0 && (p == rs->sql || !isalnum((unsigned char)p[-1])) && !isalnum((unsigned char)p[5]))
        {
            inWhere = true;
            p += 5;
        }
        else
        {
            p++;
        }
    }
}

STRU_RECORDSET *TPI_OpenRecordSet(void *h, const char *sql, int *err)
{
    STRU_RECORDSET *rs;
    if (connection(h) == NULL)
    {
        *err = ERR_CONNECTION;
        return NULL;
    }
    rs = calloc(1, sizeof *rs);
    rs->sql = strdup(sql);
    rs->con = (int)(intptr_t)h;
    find_search_words(rs);
    *err = load(rs);
    if (*err < 0)
    {
        TPI_CloseRecordSet(rs);
        return NULL;
    }
    *err = 0;
    return rs;
}

int TPI_GetRecordSetCount(STRU_RECORDSET *rs)
{
    return rs->count;
}

bool TPI_Move(STRU_RECORDSET *rs, int n)
{
    if (n < 0 || n >= rs->count)
    {
        return false;
    }
    rs->cur = n;
    return true;
}

bool TPI_MoveFirst(STRU_RECORDSET *rs)
{
    return TPI_Move(rs, 0);
}

bool TPI_MoveLast(STRU_RECORDSET *rs)
{
    return TPI_Move(rs, rs->count - 1);
}

bool TPI_MoveNext(STRU_RECORDSET *rs)
{
    if (rs->cur < rs->count)
    {
        rs->cur++;
    }
    return rs->cur < rs->count;
}

bool TPI_MovePrev(STRU_RECORDSET *rs)
{
    if (rs->cur >= 0)
    {
        rs->cur--;
    }
    return rs->cur >= 0;
}

bool TPI_IsEOF(STRU_RECORDSET *rs)
{
    return rs->cur >= rs->count;
}

bool TPI_IsBOF(STRU_RECORDSET *rs)
{
    return rs->cur < 0;
}

int TPI_GetFieldCount(STRU_RECORDSET *rs)
{
    return rs->fieldCount;
}

int TPI_GetFieldName(STRU_RECORDSET *rs, int index, char *buf)
{
    if (index < 0 || index >= rs->fieldCount)
    {
        return ERR_FIELD;
    }
    strncpy(buf, rs->names[index], 255);
    buf[255] = '\0';
    return 0;
}

int TPI_GetFieldType(STRU_RECORDSET *rs, int index, int *type)
{
    if (index < 0 || index >= rs->fieldCount)
    {
        return ERR_FIELD;
    }
    *type = rs->types[index];
    return 0;
}

static int field_index(STRU_RECORDSET *rs, const char *name)
{
    for (int i = 0; i < rs->fieldCount; i++)
    {
        if (strcasecmp(rs->names[i], name) == 0)
        {
            return i;
        }
    }
    return ERR_FIELD;
}

/* Counts the search words in a value; with out, also writes the value with each one between the marks. */
static int scan_words(STRU_RECORDSET *rs, const char *value, int len, sqlite3_str *out)
{
    int hits = 0;
    for (int i = 0; i < len;)
    {
        int w = 0, n = 0;
        for (; w < rs->wordCount; w++)
        {
            n = (int)strlen(rs->words[w]);
            if (n <= len - i && strncasecmp(value + i, rs->words[w], (size_t)n) == 0)
            {
                break;
            }
        }
        if (w == rs->wordCount)
        {
            n = 1;
        }
        else
        {
            hits++;
        }
        if (out != NULL)
        {
            sqlite3_str_appendf(out, "%s%.*s%s", w < rs->wordCount ? rs->prefix : "", n, value + i, w < rs->wordCount ? rs->endfix : "");
        }
        i += n;
    }
    return hits;
}

/* The current record's value of a field, with its hit-word marks: its bytes and length, or a negative code. */
static int current_value(STRU_RECORDSET *rs, int index, const char **value)
{
    int len;
    if (index < 0 || index >= rs->fieldCount)
    {
        return ERR_FIELD;
    }
    if (rs->cur < 0 || rs->cur >= rs->count)
    {
        return ERR_NO_RECORD;
    }
    *value = rs->rows[rs->cur].values[index];
    len = rs->rows[rs->cur].lens[index];
    if (rs->prefix != NULL && *value != NULL)
    {
        sqlite3_str *out = sqlite3_str_new(NULL);
        scan_words(rs, *value, len, out);
        len = sqlite3_str_length(out);
        sqlite3_free(rs->marked);
        rs->marked = sqlite3_str_finish(out);
        *value = rs->marked;
    }
    return len;
}

int TPI_GetColDataLen(void *h, STRU_RECORDSET *rs, int index)
{
    const char *value;
    (void)h;
    return current_value(rs, index, &value);
}

int TPI_GetColDataLenByFieldName(void *h, STRU_RECORDSET *rs, const char *name)
{
    return TPI_GetColDataLen(h, rs, field_index(rs, name));
}

int TPI_GetFieldValue(STRU_RECORDSET *rs, int index, char *buf, int len)
{
    const char *value;
    int n = current_value(rs, index, &value);
    if (n < 0)
    {
        return n;
    }
    if (len <= 0)
    {
        return ERR_FIELD;
    }
    if (n > len - 1)
    {
        n = len - 1;
    }
    if (n > 0)
    {
        memcpy(buf, value, (size_t)n);
    }
    buf[n] = '\0';
    return n;
}

int TPI_GetFieldValueByName(STRU_RECORDSET *rs, const char *name, char *buf, int len)
{
    return TPI_GetFieldValue(rs, field_index(rs, name), buf, len);
}

/* *len holds the buffer's size going in, the SQL's byte length coming out. */
int TPI_GetQuerySQL(void *h, STRU_RECORDSET *rs, char *buf, int *len)
{
    int n = (int)strlen(rs->sql);
    (void)h;
    if (buf != NULL && *len > 0)
    {
        int copied = n < *len - 1 ? n : *len - 1;
        memcpy(buf, rs->sql, (size_t)copied);
        buf[copied] = '\0';
    }
    *len = n;
    return 0;
}

/* 0 when the set may write to its table, on its current record if needsRecord. */
static int check_writable(STRU_RECORDSET *rs, bool needsRecord)
{
    if (rs->locked)
    {
        return ERR_LOCKED;
    }
    if (!rs->editable)
    {
        return ERR_READ_ONLY;
    }
    if (needsRecord && (rs->cur < 0 || rs->cur >= rs->count))
    {
        return ERR_NO_RECORD;
    }
    return 0;
}

static int begin_edit(STRU_RECORDSET *rs, int mode)
{
    int result = check_writable(rs, mode == EDIT_CHANGE);
    if (result < 0)
    {
        return result;
    }
    free_row(&rs->pending, rs->fieldCount);
    rs->pending.values = calloc((size_t)rs->fieldCount + 1, sizeof(char *));
    rs->pending.lens = calloc((size_t)rs->fieldCount + 1, sizeof(int));
    rs->pending.rowid = mode == EDIT_CHANGE ? rs->rows[rs->cur].rowid : 0;
    rs->editing = mode;
    return 0;
}

int TPI_AddNew(STRU_RECORDSET *rs)
{
    return begin_edit(rs, EDIT_ADD);
}

int TPI_Edit(STRU_RECORDSET *rs)
{
    return begin_edit(rs, EDIT_CHANGE);
}

int TPI_CancelUpdate(STRU_RECORDSET *rs)
{
    free_row(&rs->pending, rs->fieldCount);
    rs->editing = EDIT_NONE;
    return 0;
}

int TPI_SetFieldValue(STRU_RECORDSET *rs, int index, const char *value, int len)
{
    if (rs->editing == EDIT_NONE)
    {
        return ERR_NOT_EDITING;
    }
    if (index < 0 || index >= rs->fieldCount)
    {
        return ERR_FIELD;
    }
    free(rs->pending.values[index]);
    rs->pending.values[index] = copy_bytes(value, len);
    rs->pending.lens[index] = len;
    return 0;
}

int TPI_SetFieldValueByName(STRU_RECORDSET *rs, const char *name, const char *value, int len)
{
    return TPI_SetFieldValue(rs, field_index(rs, name), value, len);
}

/* Reads the record with the given rowid back from the set's table. */
static int read_row(STRU_RECORDSET *rs, sqlite3_int64 rowid, Row *row)
{
    sqlite3_str *sql = sqlite3_str_new(NULL);
    sqlite3_stmt *stmt;
    int result = ERR_SQL;
    sqlite3_str_appendall(sql, "SELECT rowid");
    for (int i = 0; i < rs->fieldCount; i++)
    {
        sqlite3_str_appendf(sql, ", \"%w\"", rs->columns[i]);
    }
    sqlite3_str_appendf(sql, " FROM \"%w\" WHERE rowid = %lld", rs->table, rowid);
    char *text = sqlite3_str_finish(sql);
    if (sqlite3_prepare_v2(connections[rs->con].db, text, -1, &stmt, NULL) == SQLITE_OK && sqlite3_step(stmt) == SQLITE_ROW)
    {
        fill_row(row, stmt, 1, rs->fieldCount);
        result = 0;
    }
    sqlite3_finalize(stmt);
    sqlite3_free(text);
    return result;
}

/* Runs SQL on the set's table, with the fields set in the pending record bound in order; gives the rowid it wrote. */
static int write_pending(STRU_RECORDSET *rs, char *text, sqlite3_int64 *rowid)
{
    sqlite3_stmt *stmt;
    int result = ERR_SQL, n = 0;
    if (sqlite3_prepare_v2(connections[rs->con].db, text, -1, &stmt, NULL) == SQLITE_OK)
    {
        for (int i = 0; i < rs->fieldCount; i++)
        {
            if (rs->pending.values[i] != NULL)
            {
                sqlite3_bind_text(stmt, ++n, rs->pending.values[i], rs->pending.lens[i], SQLITE_TRANSIENT);
            }
        }
        int step = sqlite3_step(stmt);
        if (step == SQLITE_ROW)
        {
            *rowid = sqlite3_column_int64(stmt, 0);
        }
        result = step == SQLITE_ROW ? 0 : step == SQLITE_DONE ? ERR_NO_RECORD : ERR_SQL;
    }
    sqlite3_finalize(stmt);
    sqlite3_free(text);
    return result;
}

/* Writes the new or changed record to the table; the set shows it as the current record. */
int TPI_Update(STRU_RECORDSET *rs)
{
    sqlite3_str *columns, *values;
    sqlite3_int64 rowid;
    int result = rs->editing == EDIT_NONE ? ERR_NOT_EDITING : check_writable(rs, rs->editing == EDIT_CHANGE);
    if (result == 0 && rs->editing == EDIT_CHANGE && rs->rows[rs->cur].rowid != rs->pending.rowid)
    {
        result = ERR_NO_RECORD; /* the edit began on another record */
    }
    if (result < 0)
    {
        return result;
    }
    columns = sqlite3_str_new(NULL);
    values = sqlite3_str_new(NULL);
    for (int i = 0; i < rs->fieldCount; i++)
    {
        if (rs->pending.values[i] != NULL)
        {
            const char *comma = sqlite3_str_length(columns) > 0 ? ", " : "";
            sqlite3_str_appendf(columns, "%s\"%w\"", comma, rs->columns[i]);
            sqlite3_str_appendf(values, "%s?", comma);
        }
    }
    char *names = sqlite3_str_finish(columns), *marks = sqlite3_str_finish(values);
    if (rs->editing == EDIT_ADD)
    {
        result = write_pending(rs, names == NULL ? sqlite3_mprintf("INSERT INTO \"%w\" DEFAULT VALUES RETURNING rowid", rs->table)
                                                 : sqlite3_mprintf("INSERT INTO \"%w\" (%s) VALUES (%s) RETURNING rowid", rs->table, names, marks), &rowid);
    }
    else
    {
        rowid = rs->rows[rs->cur].rowid;
        result = names == NULL ? 0 : write_pending(rs, sqlite3_mprintf("UPDATE \"%w\" SET (%s) = (%s) WHERE rowid = %lld RETURNING rowid", rs->table, names, marks, rowid), &rowid);
    }
    sqlite3_free(names);
    sqlite3_free(marks);
    if (result < 0)
    {
        return result;
    }
    if (rs->editing == EDIT_ADD)
    {
        rs->cur = rs->count;
        append_row(rs);
        rs->total++;
    }
    else
    {
        free_row(&rs->rows[rs->cur], rs->fieldCount);
    }
    result = read_row(rs, rowid, &rs->rows[rs->cur]);
    TPI_CancelUpdate(rs);
    return result;
}

int TPI_Delete(STRU_RECORDSET *rs)
{
    char *text;
    int result = check_writable(rs, true);
    if (result < 0)
    {
        return result;
    }
    text = sqlite3_mprintf("DELETE FROM \"%w\" WHERE rowid = %lld", rs->table, rs->rows[rs->cur].rowid);
    result = sqlite3_exec(connections[rs->con].db, text, NULL, NULL, NULL) == SQLITE_OK ? 0 : ERR_SQL;
    sqlite3_free(text);
    if (result == 0)
    {
        free_row(&rs->rows[rs->cur], rs->fieldCount);
        memmove(&rs->rows[rs->cur], &rs->rows[rs->cur + 1], (size_t)(rs->count - rs->cur - 1) * sizeof(Row));
        rs->count--;
        rs->total--;
    }
    return result;
}

int TPI_LockQuery(void *h, STRU_RECORDSET *rs, int lock)
{
    (void)h;
    rs->locked = lock != 0;
    return 0;
}

int TPI_SetHitWordMarkFlag(STRU_RECORDSET *rs, const char *prefix, const char *endfix)
{
    free(rs->prefix);
    free(rs->endfix);
    rs->prefix = strdup(prefix);
    rs->endfix = strdup(endfix);
    return 0;
}

/* How often the search words occur in the current record. */
int TPI_GetRecordRelevant(void *h, STRU_RECORDSET *rs)
{
    int hits = 0;
    (void)h;
    if (rs->cur < 0 || rs->cur >= rs->count)
    {
        return ERR_NO_RECORD;
    }
    for (int i = 0; i < rs->fieldCount; i++)
    {
        hits += scan_words(rs, rs->rows[rs->cur].values[i], rs->rows[rs->cur].lens[i], NULL);
    }
    return hits;
}

/* 0 when each name of the comma-separated list is a field of the set. */
int TPI_SetCacheFields(STRU_RECORDSET *rs, const char *fields)
{
    char *list = strdup(fields), *rest = list, *name;
    int result = 0;
    while (result == 0 && (name = strsep(&rest, ",")) != NULL)
    {
        name += strspn(name, " ");
        name[strcspn(name, " ")] = '\0';
        result = field_index(rs, name) < 0 ? ERR_FIELD : 0;
    }
    free(list);
    return result;
}

/* The set keeps at most the first n records of its result (n <= 0: all); gives how many it keeps. */
int TPI_SetRecordCount(STRU_RECORDSET *rs, int n)
{
    rs->limit = n;
    return load(rs);
}

int TPI_IsEndPage(STRU_RECORDSET *rs)
{
    return rs->count == rs->total ? 1 : 0;
}

/* Runs the SQL again; gives the new count of the result. */
int TPI_RefreshVQDataSet(STRU_RECORDSET *rs)
{
    int result = load(rs);
    return result < 0 ? result : rs->total;
}

int TPI_GetVQRecordCount(STRU_RECORDSET *rs)
{
    return rs->total;
}

int TPI_GetVQMaxRecordCount(STRU_RECORDSET *rs)
{
    return rs->limit > 0 ? rs->limit : rs->total;
}

int TPI_GetVQRecordCountByName(STRU_RECORDSET *rs, const char *name)
{
    return rs->table != NULL && strcasecmp(rs->table, name) == 0 ? rs->total : 0;
}

/* 0 while the SQL still prepares against the file. */
int TPI_ValidateQuery(STRU_RECORDSET *rs)
{
    sqlite3_stmt *stmt;
    int result = sqlite3_prepare_v2(connections[rs->con].db, rs->sql, -1, &stmt, NULL) == SQLITE_OK ? 0 : ERR_SQL;
    sqlite3_finalize(stmt);
    return result;
}

/* Finds the connection's domain with the given handle, which any handle >= 0 names. */
static int find_domain(void *h, int hDomain, Domain **domain)
{
    Connection *c = connection(h);
    if (c == NULL)
    {
        return ERR_CONNECTION;
    }
    if (hDomain < 0)
    {
        return ERR_DOMAIN;
    }
    for (*domain = c->domains; *domain != NULL && (*domain)->handle != hDomain; *domain = (*domain)->next)
    {
    }
    if (*domain == NULL)
    {
        *domain = calloc(1, sizeof **domain);
        (*domain)->handle = hDomain;
        (*domain)->next = c->domains;
        c->domains = *domain;
    }
    return 0;
}

/* Checks that an engine of the domain is on (or off, with wasOn false), then turns it on or off. */
static int set_engine(void *h, int hDomain, int engine, bool wasOn, bool on)
{
    Domain *domain;
    int result = find_domain(h, hDomain, &domain);
    if (result < 0)
    {
        return result;
    }
    if (domain->on[engine] != wasOn)
    {
        return wasOn ? ERR_ENGINE_OFF : ERR_ENGINE_ON;
    }
    domain->on[engine] = on;
    return 0;
}

int TPI_TM_CloseDomain(void *h, int hDomain)
{
    Domain *domain;
    int result = find_domain(h, hDomain, &domain);
    if (result == 0)
    {
        memset(domain->on, 0, sizeof domain->on);
    }
    return result;
}

int TPI_TM_SimSearcher_Begin(void *h, int hDomain)
{
    Domain *domain;
    int result = find_domain(h, hDomain, &domain);
    return result < 0 ? result : ++connection(h)->searchers;
}

int TPI_TM_TextClassifierLearner_Init(void *h, int hDomain, int cType, int flag)
{
    (void)cType;
    (void)flag;
    return set_engine(h, hDomain, CLASSIFIER_LEARNER, false, true);
}

int TPI_TM_TextClassifierLearner_ShutDown(void *h, int hDomain)
{
    return set_engine(h, hDomain, CLASSIFIER_LEARNER, true, false);
}

int TPI_TM_TextClassifierLearner_AddStructralSample_Begin(void *h, int hDomain)
{
    return set_engine(h, hDomain, CLASSIFIER_LEARNER, true, true);
}

int TPI_TM_TextClassifier_Init(void *h, int hDomain, int cType, int refuseRecognizeThreshold)
{
    (void)cType;
    (void)refuseRecognizeThreshold;
    return set_engine(h, hDomain, CLASSIFIER, false, true);
}

int TPI_TM_TextClassifier_ShutDown(void *h, int hDomain, int tcType)
{
    (void)tcType;
    return set_engine(h, hDomain, CLASSIFIER, true, false);
}

int TPI_TM_TextClassifier_AddStructralSample_Begin(void *h, int hDomain)
{
    return set_engine(h, hDomain, CLASSIFIER, true, true);
}

int TPI_TM_VSMModelGenerator_Init(void *h, int hDomain)
{
    return set_engine(h, hDomain, VSM_MODEL_GENERATOR, false, true);
}

int TPI_TM_VSMModelGenerator_ShutDown(void *h, int hDomain)
{
    return set_engine(h, hDomain, VSM_MODEL_GENERATOR, true, false);
}

int TPI_TM_VSMModelGenerator_AddStructralSample_Begin(void *h, int hDomain)
{
    return set_engine(h, hDomain, VSM_MODEL_GENERATOR, true, true);
}

int TPI_TM_KeyWordExtrator_Init(void *h, int hDomain)
{
    return set_engine(h, hDomain, KEYWORD_EXTRACTOR, false, true);
}

int TPI_TM_KeyWordExtrator_ShutDown(void *h, int hDomain)
{
    return set_engine(h, hDomain, KEYWORD_EXTRACTOR, true, false);
}

int TPI_TM_KeyWordExtrator_AddStructralSample_Begin(void *h, int hDomain)
{
    return set_engine(h, hDomain, KEYWORD_EXTRACTOR, true, true);
}

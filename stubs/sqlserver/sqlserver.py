#!/usr/bin/env python3
"""Stand-in for Microsoft SQL Server, for ObnoNor's tests and runs.

It speaks just enough TDS 7.x (as described in Microsoft's public MS-TDS specification) for
Mono's managed System.Data.SqlClient: PRELOGIN without encryption, LOGIN7 (any user and password
are accepted), SQL batches, RPC calls of sp_executesql, transaction manager requests and
attention. The SQL itself is executed by SQLite, in one database file; nothing is answered from
canned data. Only what the program's T-SQL needs and SQLite lacks is translated: getdate() is a
function of every connection, and '+' between strings becomes '||'.

    python3 sqlserver.py --db FILE [--port 1433] [--host 127.0.0.1] [--seed SQLFILE]
                         [--schema ../../src/IMEI.sql]

A database file without the tables is first given them by running the schema script.
Python 3 standard library only.
"""
import argparse
import datetime
import os
import re
import socketserver
import sqlite3
import struct

# Packet types (MS-TDS 2.2.3.1.1)
PKT_SQL_BATCH, PKT_RPC, PKT_REPLY, PKT_ATTENTION = 0x01, 0x03, 0x04, 0x06
PKT_TRANS_MGR, PKT_LOGIN7, PKT_PRELOGIN = 0x0E, 0x10, 0x12
# Tokens (MS-TDS 2.2.7)
TOK_COLMETADATA, TOK_ROW, TOK_ERROR, TOK_LOGINACK = 0x81, 0xD1, 0xAA, 0xAD
TOK_ENVCHANGE, TOK_RETURNSTATUS = 0xE3, 0x79
TOK_DONE, TOK_DONEPROC, TOK_DONEINPROC = 0xFD, 0xFE, 0xFF
DONE_FINAL, DONE_MORE, DONE_ERROR, DONE_COUNT, DONE_ATTN = 0x00, 0x01, 0x02, 0x10, 0x20
CMD_SELECT = 0xC1
# Data types (MS-TDS 2.2.5.4)
T_NULL, T_INT1, T_BIT, T_INT2, T_INT4, T_INT8 = 0x1F, 0x30, 0x32, 0x34, 0x38, 0x7F
T_FLT4, T_FLT8, T_DATETIME = 0x3B, 0x3E, 0x3D
T_INTN, T_BITN, T_FLTN, T_DATETIMN = 0x26, 0x68, 0x6D, 0x6F
T_BIGVARCHR, T_BIGCHAR, T_NVARCHAR, T_NCHAR = 0xA7, 0xAF, 0xE7, 0xEF
FIXED_SIZES = {T_NULL: 0, T_INT1: 1, T_BIT: 1, T_INT2: 2, T_INT4: 4, T_INT8: 8,
               T_FLT4: 4, T_FLT8: 8, T_DATETIME: 8}

# Latin1_General_CI_AS (LCID 0x0409, code page 1252), sent with every string column.
COLLATION = bytes([0x09, 0x04, 0xD0, 0x00, 0x34])
EPOCH = datetime.datetime(1900, 1, 1)
DATETIME_TEXT = re.compile(r"^\d{4}-\d\d-\d\d \d\d:\d\d:\d\d(\.\d{1,6})?$")
SP_EXECUTESQL = 10


def ucs2(text):
    return text.encode("utf-16-le")


def b_varchar(text):
    """A string with a one-byte length in characters."""
    data = ucs2(text)
    return bytes([len(data) // 2]) + data


def us_varchar(text):
    """A string with a two-byte length in characters."""
    data = ucs2(text)
    return struct.pack("<H", len(data) // 2) + data


class Reader:
    """Reads the little-endian fields of a request payload."""

    def __init__(self, data):
        self.data, self.pos = data, 0

    def take(self, n):
        chunk = self.data[self.pos:self.pos + n]
        if len(chunk) < n:
            raise ValueError("request ends early")
        self.pos += n
        return chunk

    def unpack(self, fmt):
        return struct.unpack("<" + fmt, self.take(struct.calcsize("<" + fmt)))[0]

    def done(self):
        return self.pos >= len(self.data)


# ----------------------------------------------------------------------------- SQL translation

TOKEN = re.compile(r"""
    (?P<str>[Nn]?'(?:[^']|'')*')
  | (?P<comment>--[^\n]*|/\*.*?\*/)
  | (?P<quoted>"(?:[^"]|"")*"|\[[^\]]*\])
  | (?P<word>[@A-Za-z_#][\w#$@]*(?:\.[A-Za-z_#][\w#$@]*)*)
  | (?P<space>\s+)
  | (?P<other>.)
""", re.S | re.X)


def split_and_translate(sql, params, text_columns):
    """Splits T-SQL into statements at ';' and rewrites '+' as '||' where an operand is a
    string: a string literal, a parameter bound to a string, or a column declared as text."""
    tokens = [[m.lastgroup, m.group()] for m in TOKEN.finditer(sql)]
    significant = [t for t in tokens if t[0] not in ("space", "comment")]

    def is_text(token):
        kind, text = token
        if kind == "str":
            return True
        if kind == "word" and text.startswith("@"):
            return isinstance(params.get(text[1:]), str)
        if kind == "quoted":
            text = text[1:-1]
        return kind in ("word", "quoted") and text.split(".")[-1].lower() in text_columns

    for i, token in enumerate(significant):
        if token == ["other", "+"] and 0 < i < len(significant) - 1:
            if is_text(significant[i - 1]) or is_text(significant[i + 1]):
                token[1] = "||"
    statements, current = [], []
    for token in tokens + [["other", ";"]]:
        if token == ["other", ";"]:
            if any(kind not in ("space", "comment") for kind, _ in current):
                statements.append("".join(text for _, text in current).strip())
            current = []
        else:
            current.append(token)
    return statements


def text_columns_of(conn):
    """Names of the columns declared with a character type, in any table."""
    names = set()
    tables = conn.execute("select name from sqlite_master where type = 'table'").fetchall()
    for (table,) in tables:
        for column in conn.execute('pragma table_info("%s")' % table.replace('"', '""')):
            if re.search(r"CHAR|TEXT|CLOB", column[2] or "", re.I):
                names.add(column[1].lower())
    return names


def getdate():
    return datetime.datetime.now().strftime("%Y-%m-%d %H:%M:%S.%f")[:23]


class Params(dict):
    """sp_executesql parameters; T-SQL names are case-insensitive."""

    def __missing__(self, key):
        for name, value in self.items():
            if name.lower() == key.lower():
                return value
        raise KeyError(key)

    def get(self, key, default=None):
        try:
            return self[key]
        except KeyError:
            return default


def open_database(path):
    conn = sqlite3.connect(path, timeout=10, isolation_level=None, check_same_thread=False)
    conn.create_function("getdate", 0, getdate)
    return conn


def run_script(conn, sql):
    """Runs a script of statements without parameters, such as a seed file. A statement that
    SQLite refuses is reported on one line and the following ones still run."""
    for statement in split_and_translate(sql, {}, text_columns_of(conn)):
        try:
            conn.execute(statement)
        except sqlite3.Error as e:
            print("seed: %s" % e, flush=True)


# ----------------------------------------------------------------------------- result encoding

def column_type(values):
    """Chooses one TDS type for a result column from its SQLite values. SQLite keeps datetime
    columns (and getdate()) as 'YYYY-MM-DD HH:MM:SS' text, so a column whose every value reads
    so goes as DATETIME; a column without values goes as NVARCHAR."""
    present = [v for v in values if v is not None]
    if present and all(isinstance(v, int) for v in present):
        return "int" if all(-2**31 <= v < 2**31 for v in present) else "bigint"
    if present and all(isinstance(v, (int, float)) for v in present):
        return "float"
    if present and all(isinstance(v, str) and DATETIME_TEXT.match(v) for v in present):
        return "datetime"
    if any(len(str(v)) > 4000 for v in present):
        return "nvarchar(max)"
    return "nvarchar"


def type_info(kind):
    return {
        "int": bytes([T_INTN, 4]), "bigint": bytes([T_INTN, 8]),
        "float": bytes([T_FLTN, 8]), "datetime": bytes([T_DATETIMN, 8]),
        "nvarchar": struct.pack("<BH", T_NVARCHAR, 8000) + COLLATION,
        "nvarchar(max)": struct.pack("<BH", T_NVARCHAR, 0xFFFF) + COLLATION,
    }[kind]


def plp(data):
    """A partially length-prefixed value: total length, one chunk, terminator."""
    if data is None:
        return b"\xff" * 8
    return struct.pack("<QI", len(data), len(data)) + data + struct.pack("<I", 0)


def encode_value(kind, value):
    if kind in ("int", "bigint", "float", "datetime") and value is None:
        return b"\x00"
    if kind == "int":
        return struct.pack("<Bi", 4, value)
    if kind == "bigint":
        return struct.pack("<Bq", 8, value)
    if kind == "float":
        return struct.pack("<Bd", 8, float(value))
    if kind == "datetime":
        moment = datetime.datetime.fromisoformat(value)
        midnight = moment.replace(hour=0, minute=0, second=0, microsecond=0)
        ticks = min(round((moment - midnight).total_seconds() * 300), 300 * 86400 - 1)
        return struct.pack("<BiI", 8, (midnight - EPOCH).days, ticks)
    data = None if value is None else ucs2(str(value))
    if kind == "nvarchar(max)":
        return plp(data)
    return b"\xff\xff" if data is None else struct.pack("<H", len(data)) + data


def result_set(names, rows):
    kinds = [column_type([row[i] for row in rows]) for i in range(len(names))]
    out = bytearray(struct.pack("<BH", TOK_COLMETADATA, len(names)))
    for name, kind in zip(names, kinds):
        # UserType 0, flags: nullable
        out += struct.pack("<IH", 0, 0x0001) + type_info(kind) + b_varchar(name)
    for row in rows:
        out.append(TOK_ROW)
        for kind, value in zip(kinds, row):
            out += encode_value(kind, value)
    return bytes(out)


def done(token, status, count=0, command=0):
    return struct.pack("<BHHQ", token, status, command, count)


def error(message, number=50000, state=1, severity=16):
    body = (struct.pack("<iBB", number, state, severity) + us_varchar(message)
            + b_varchar("sqlserver.py") + b_varchar("") + struct.pack("<i", 1))
    return struct.pack("<BH", TOK_ERROR, len(body)) + body


def envchange(kind, new, old):
    body = bytes([kind]) + new + old
    return struct.pack("<BH", TOK_ENVCHANGE, len(body)) + body


# ----------------------------------------------------------------------------- request decoding

def skip_all_headers(reader):
    """ALL_HEADERS: a total length that counts itself; the transaction descriptor is ignored."""
    total = reader.unpack("I")
    reader.take(total - 4)


def read_plp(reader):
    total = reader.unpack("Q")
    if total == 0xFFFFFFFFFFFFFFFF:
        return None
    data = bytearray()
    while True:
        size = reader.unpack("I")
        if size == 0:
            return bytes(data)
        data += reader.take(size)


def read_type_info(reader):
    kind = reader.unpack("B")
    if kind in FIXED_SIZES:
        return kind, None
    if kind in (T_INTN, T_BITN, T_FLTN, T_DATETIMN):
        return kind, reader.unpack("B")
    if kind in (T_BIGVARCHR, T_BIGCHAR, T_NVARCHAR, T_NCHAR):
        size = reader.unpack("H")
        reader.take(5)  # collation
        return kind, size
    raise ValueError("parameter type 0x%02X is not supported" % kind)


def decode_datetime(data):
    days, ticks = struct.unpack("<iI", data)
    moment = EPOCH + datetime.timedelta(days=days, milliseconds=round(ticks * 10 / 3))
    text = moment.strftime("%Y-%m-%d %H:%M:%S.%f")[:23]
    return text[:-4] if text.endswith(".000") else text


def read_value(reader, kind, size):
    """One parameter value, as the Python value SQLite binds."""
    if kind in FIXED_SIZES:
        length = FIXED_SIZES[kind]
    elif kind in (T_INTN, T_BITN, T_FLTN, T_DATETIMN):
        length = reader.unpack("B")
    elif size == 0xFFFF:
        data = read_plp(reader)
        return decode_bytes(kind, data)
    else:
        length = reader.unpack("H")
        length = None if length == 0xFFFF else length
    if length is None or (length == 0 and kind in (T_INTN, T_BITN, T_FLTN, T_DATETIMN, T_NULL)):
        return None
    data = reader.take(length)
    if kind in (T_INTN, T_INT1, T_BIT, T_INT2, T_INT4, T_INT8, T_BITN):
        return int.from_bytes(data, "little", signed=kind not in (T_INT1, T_BIT, T_BITN))
    if kind in (T_FLTN, T_FLT4, T_FLT8):
        return struct.unpack("<f" if length == 4 else "<d", data)[0]
    if kind in (T_DATETIMN, T_DATETIME) and length == 8:
        return decode_datetime(data)
    return decode_bytes(kind, data)


def decode_bytes(kind, data):
    if data is None:
        return data
    if kind in (T_NVARCHAR, T_NCHAR):
        return data.decode("utf-16-le")
    return data.decode("cp1252", errors="replace")


def read_rpc(payload):
    """An sp_executesql call: the statement text and its named parameters."""
    reader = Reader(payload)
    skip_all_headers(reader)
    name_length = reader.unpack("H")
    if name_length == 0xFFFF:
        proc = reader.unpack("H")
    else:
        proc = reader.take(name_length * 2).decode("utf-16-le")
    if proc != SP_EXECUTESQL and str(proc).lower() not in ("sp_executesql", "sys.sp_executesql"):
        raise ValueError("only sp_executesql can be called, not %s" % proc)
    reader.unpack("H")  # option flags
    values, named = [], Params()
    while not reader.done() and reader.data[reader.pos] not in (0x80, 0xFF):
        name = reader.take(reader.unpack("B") * 2).decode("utf-16-le")
        reader.unpack("B")  # status flags
        value = read_value(reader, *read_type_info(reader))
        if len(values) >= 2:  # after @stmt and @params come the statement's own parameters
            named[name.lstrip("@")] = value
        values.append(value)
    return (values[0] if values else ""), named


# ----------------------------------------------------------------------------- connection

class Session(socketserver.BaseRequestHandler):
    """One client connection, with its own SQLite connection."""

    def setup(self):
        self.packet_size = 4096
        self.transaction = 0
        self.db = open_database(self.server.db_path)

    def finish(self):
        self.db.close()

    def receive(self):
        """One whole message: its type, header status and payload, or None at end of stream."""
        payload, kind, first_status = bytearray(), None, 0
        while True:
            header = self.read_exact(8)
            if header is None:
                return None
            packet_type, status, length = struct.unpack(">BBH", header[:4])
            if kind is None:
                kind, first_status = packet_type, status
            payload += self.read_exact(length - 8) or b""
            if status & 0x01:
                return kind, first_status, bytes(payload)

    def read_exact(self, n):
        data = bytearray()
        while len(data) < n:
            chunk = self.request.recv(n - len(data))
            if not chunk:
                return None
            data += chunk
        return bytes(data)

    def send(self, payload, packet_type=PKT_REPLY):
        room = self.packet_size - 8
        chunks = [payload[i:i + room] for i in range(0, len(payload), room)] or [b""]
        for number, chunk in enumerate(chunks, 1):
            last = number == len(chunks)
            header = struct.pack(">BBHHBB", packet_type, 1 if last else 0, len(chunk) + 8, 0, number % 256, 0)
            self.request.sendall(header + chunk)

    def handle(self):
        handlers = {PKT_PRELOGIN: self.prelogin, PKT_LOGIN7: self.login, PKT_SQL_BATCH: self.batch,
                    PKT_RPC: self.rpc, PKT_TRANS_MGR: self.transaction_request,
                    PKT_ATTENTION: lambda payload: done(TOK_DONE, DONE_ATTN)}
        while True:
            message = self.receive()
            if message is None:
                return
            kind, status, payload = message
            if status & 0x08 and self.db.in_transaction:  # RESETCONNECTION: a pooled connection reused
                self.db.execute("rollback")
            try:
                if kind not in handlers:
                    raise ValueError("packet type 0x%02X is not supported" % kind)
                reply = handlers[kind](payload)
            except Exception as e:
                reply = error(str(e)) + done(TOK_DONE, DONE_ERROR)
            self.send(reply)

    def prelogin(self, payload):
        options = [(0x00, bytes([15, 0, 0x07, 0xD0, 0, 0])),  # VERSION 15.0.2000
                   (0x01, b"\x02"),                          # ENCRYPTION: ENCRYPT_NOT_SUP
                   (0x02, b"\x00"),                          # INSTOPT: instance matches
                   (0x03, b""),                              # THREADID
                   (0x04, b"\x00")]                          # MARS off
        offset, head, data = len(options) * 5 + 1, bytearray(), bytearray()
        for token, value in options:
            head += struct.pack(">BHH", token, offset + len(data), len(value))
            data += value
        return bytes(head) + b"\xff" + bytes(data)

    def login(self, payload):
        tds_version, packet_size = struct.unpack("<II", payload[4:12])
        db_offset, db_length = struct.unpack("<HH", payload[68:72])
        database = payload[db_offset:db_offset + db_length * 2].decode("utf-16-le") or "IMEI"
        old_size = self.packet_size
        self.packet_size = min(max(packet_size, 512), 32767)
        ack = (bytes([1]) + struct.pack(">I", tds_version) + b_varchar("Microsoft SQL Server")
               + bytes([15, 0, 0x07, 0xD0]))
        return (envchange(1, b_varchar(database), b_varchar("master"))
                + envchange(7, bytes([len(COLLATION)]) + COLLATION, b"\x00")
                + envchange(2, b_varchar("us_english"), b_varchar(""))
                + struct.pack("<BH", TOK_LOGINACK, len(ack)) + ack
                + envchange(4, b_varchar(str(self.packet_size)), b_varchar(str(old_size)))
                + done(TOK_DONE, DONE_FINAL))

    def execute(self, sql, params, in_proc):
        """Runs the statements of one request; the response tokens without the final DONE."""
        out = bytearray()
        token = TOK_DONEINPROC if in_proc else TOK_DONE
        try:
            for statement in split_and_translate(sql, params, text_columns_of(self.db)):
                cursor = self.db.execute(statement, params)
                if cursor.description is None:
                    count = cursor.rowcount
                    out += done(token, DONE_MORE | (DONE_COUNT if count >= 0 else 0), max(count, 0))
                else:
                    rows = cursor.fetchall()
                    out += result_set([d[0] for d in cursor.description], rows)
                    out += done(token, DONE_MORE | DONE_COUNT, len(rows), CMD_SELECT)
            return out, True
        except Exception as e:  # sqlite3 errors, and values SQLite cannot bind
            return out + error(str(e)), False

    def batch(self, payload):
        reader = Reader(payload)
        skip_all_headers(reader)
        out, ok = self.execute(reader.take(len(payload) - reader.pos).decode("utf-16-le"), {}, False)
        return self.last_done(out, TOK_DONE, ok)

    def rpc(self, payload):
        try:
            sql, params = read_rpc(payload)
        except (ValueError, struct.error) as e:
            return error(str(e)) + done(TOK_DONEPROC, DONE_ERROR)
        out, ok = self.execute(sql or "", params, True)
        if ok:
            out += struct.pack("<Bi", TOK_RETURNSTATUS, 0)
        return self.last_done(out, TOK_DONEPROC, ok)

    @staticmethod
    def last_done(out, token, ok):
        """Ends a response: the last statement's DONE becomes final, or an error DONE follows."""
        if not ok:
            return bytes(out) + done(token, DONE_ERROR)
        if len(out) >= 13 and out[-13] == token:
            out[-12] &= ~DONE_MORE & 0xFF
            return bytes(out)
        return bytes(out) + done(token, DONE_FINAL)

    def transaction_request(self, payload):
        reader = Reader(payload)
        skip_all_headers(reader)
        request = reader.unpack("H")
        old = struct.pack("<BQ", 8, self.transaction)
        try:
            if request == 5:  # TM_BEGIN_XACT
                self.db.execute("begin immediate")
                self.transaction += 1
                change = envchange(8, struct.pack("<BQ", 8, self.transaction), b"\x00")
            elif request in (7, 8):  # TM_COMMIT_XACT, TM_ROLLBACK_XACT
                if self.db.in_transaction:
                    self.db.execute("commit" if request == 7 else "rollback")
                change = envchange(9 if request == 7 else 10, b"\x00", old)
            else:
                return error("transaction request %d is not supported" % request) + done(TOK_DONE, DONE_ERROR)
        except sqlite3.Error as e:
            return error(str(e)) + done(TOK_DONE, DONE_ERROR)
        return change + done(TOK_DONE, DONE_FINAL)


class Server(socketserver.ThreadingTCPServer):
    daemon_threads = True
    allow_reuse_address = True


def main():
    here = os.path.dirname(os.path.abspath(__file__))
    parser = argparse.ArgumentParser(description="SQL Server stand-in backed by SQLite")
    parser.add_argument("--db", required=True, help="SQLite database file")
    parser.add_argument("--host", default="127.0.0.1")
    parser.add_argument("--port", type=int, default=1433, help="0 picks a free port")
    parser.add_argument("--schema", default=os.path.join(here, "..", "..", "src", "IMEI.sql"))
    parser.add_argument("--seed", help="SQL file of rows to insert at start")
    args = parser.parse_args()

    conn = open_database(args.db)
    if not conn.execute("select 1 from sqlite_master where name = 'MO_STD'").fetchone():
        with open(args.schema, encoding="utf-8") as f:
            conn.executescript(f.read())
    if args.seed:
        with open(args.seed, encoding="utf-8") as f:
            run_script(conn, f.read())
    conn.close()

    server = Server((args.host, args.port), Session)
    server.db_path = args.db
    print("listening on %s:%d" % server.server_address[:2], flush=True)
    try:
        server.serve_forever()
    except KeyboardInterrupt:
        pass


if __name__ == "__main__":
    main()

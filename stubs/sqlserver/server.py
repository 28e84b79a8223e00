#!/usr/bin/env python3
"""SQL Server stand-in for GarteDor: a stub, not SQL Server.

Speaks enough TDS 7.4 for Mono's System.Data.SqlClient (PRELOGIN without
encryption, LOGIN7, RPC calls of stored procedures, SQL batches) and keeps the
data in SQLite. It loads the project's T-SQL schema file: when the data file is
new, its tables and seed data go in; each CREATE PROCEDURE is kept, and a call
runs that procedure's own body, statement by statement, with the call's
parameters. Result sets go back typed: uniqueidentifier, nvarchar, int, bit,
datetime and decimal, taken from the columns' declared types.

    python3 server.py --port 14330 --db site.db --schema GarteDor.sql
"""
import argparse
import datetime
import decimal
import os
import re
import socketserver
import sqlite3
import struct
import threading
import uuid

EPOCH = datetime.datetime(1900, 1, 1)
COLLATION = bytes([0x09, 0x04, 0xD0, 0x00, 0x34])


def now():
    return datetime.datetime.now().isoformat(' ', 'milliseconds')


sqlite3.register_adapter(uuid.UUID, str)
sqlite3.register_adapter(decimal.Decimal, str)
sqlite3.register_adapter(datetime.datetime, lambda d: d.isoformat(' ', 'milliseconds'))
sqlite3.register_converter('UNIQUEIDENTIFIER', lambda b: uuid.UUID(b.decode()))
sqlite3.register_converter('DATETIME', lambda b: datetime.datetime.fromisoformat(b.decode()))
sqlite3.register_converter('DECIMAL', lambda b: decimal.Decimal(b.decode()))
sqlite3.register_converter('BIT', lambda b: int(b) != 0)
sqlite3.register_converter('INT', int)


def statements(sql):
    """The statements of a batch or body, split at semicolons outside quotes."""
    return [s.strip() for s in re.findall(r"(?:[^;']|'[^']*')+", sql) if s.strip()]


def translate(stmt):
    """The few T-SQL forms SQLite reads otherwise: NVARCHAR(MAX) and TOP (n)."""
    stmt = re.sub(r'\(\s*MAX\s*\)', '', stmt, flags=re.I)
    top = re.search(r'\bTOP\s*\(?\s*(@?\w+)\s*\)?', stmt, re.I)
    if top:
        stmt = stmt[:top.start()] + stmt[top.end():] + ' LIMIT ' + top.group(1)
    return stmt


class Database:
    def __init__(self, path, schema):
        fresh = not os.path.exists(path)
        self.db = sqlite3.connect(path, detect_types=sqlite3.PARSE_DECLTYPES,
                                  check_same_thread=False, isolation_level=None)
        self.db.create_function('NEWID', 0, lambda: str(uuid.uuid4()))
        self.db.create_function('GETDATE', 0, now)
        self.lock = threading.Lock()
        self.procedures = {}
        with open(schema, encoding='utf-8') as f:
            text = re.sub(r'^\s*--.*$', '', f.read(), flags=re.M)
        for batch in re.split(r'^\s*GO\s*$', text, flags=re.M | re.I):
            proc = re.match(r'\s*CREATE\s+PROC(?:EDURE)?\s+(?:dbo\.)?(\w+)(.*?)\bAS\s+BEGIN\b(.*)\bEND\s*$',
                            batch, re.S | re.I)
            if proc:
                params = re.findall(r'@(\w+)\s+(\w+)', proc.group(2))
                self.procedures[proc.group(1).lower()] = (params, proc.group(3))
            elif fresh and batch.strip():
                self.run(batch, {})

    def call(self, name, args):
        if name.lower() not in self.procedures:
            raise LookupError("Could not find stored procedure '%s'." % name)
        params, body = self.procedures[name.lower()]
        env = {}
        for param, kind in params:
            value = args.get(param.lower())
            if kind.upper() == 'UNIQUEIDENTIFIER' and value is not None:
                value = str(uuid.UUID(str(value)))
            env[param] = value
        return self.run(body, env)

    def run(self, sql, env):
        """Runs each statement; returns a (names, rows) per result set, a row count per other statement."""
        results = []
        with self.lock:
            for stmt in statements(sql):
                declare = re.match(r'DECLARE\s+@(\w+)\s+\w+(?:\s*\([^)]*\))?\s*(?:=\s*(.*))?$', stmt, re.S | re.I)
                if declare:
                    expr = declare.group(2)
                    env[declare.group(1)] = self.db.execute('SELECT ' + expr, env).fetchone()[0] if expr else None
                elif not re.match(r'SET\s+NOCOUNT\b', stmt, re.I):
                    cursor = self.db.execute(translate(stmt), env)
                    if cursor.description:
                        results.append(([d[0] for d in cursor.description], cursor.fetchall()))
                    else:
                        results.append(cursor.rowcount)
        return results


# ---- TDS encoding ---------------------------------------------------------

def b_varchar(s):
    return bytes([len(s)]) + s.encode('utf-16-le')


def us_varchar(s):
    return struct.pack('<H', len(s)) + s.encode('utf-16-le')


def done(token, status, command, count):
    return struct.pack('<BHHQ', token, status, command, count)


def envchange(kind, new, old):
    body = bytes([kind]) + new + old
    return b'\xe3' + struct.pack('<H', len(body)) + body


def prelogin():
    options = [(0, bytes([15, 0, 0x07, 0xD0, 0, 0])), (1, b'\x02'), (2, b'\x00'), (3, b''), (4, b'\x00')]
    head, body = b'', b''
    for token, value in options:
        head += struct.pack('>BHH', token, len(options) * 5 + 1 + len(body), len(value))
        body += value
    return head + b'\xff' + body


def login():
    ack = b'\x01' + bytes([0x74, 0, 0, 4]) + b_varchar('GarteDor stand-in') + bytes([15, 0, 0, 0])
    return (envchange(1, b_varchar('GarteDor'), b_varchar('master'))
            + envchange(7, bytes([len(COLLATION)]) + COLLATION, b'\x00')
            + envchange(4, b_varchar('4096'), b_varchar('4096'))
            + b'\xad' + struct.pack('<H', len(ack)) + ack
            + done(0xFD, 0, 0, 0))


def error(message):
    body = (struct.pack('<IBB', 50000, 1, 16) + us_varchar(message)
            + b_varchar('GarteDor') + b_varchar('') + struct.pack('<I', 1))
    return b'\xaa' + struct.pack('<H', len(body)) + body


def column_type(values):
    """The .NET-facing type of a column: the type of its first value, float as decimal, str when all NULL."""
    kind = next((type(v) for v in values if v is not None), str)
    return decimal.Decimal if kind is float else kind


def column_scale(values):
    exponents = [decimal.Decimal(str(v)).as_tuple().exponent for v in values if v is not None]
    return min(6, max([0] + [-e for e in exponents]))


def type_info(kind, scale):
    return {uuid.UUID: b'\x24\x10', int: b'\x26\x04', bool: b'\x68\x01', datetime.datetime: b'\x6f\x08',
            decimal.Decimal: bytes([0x6C, 17, 38, scale])}.get(kind, b'\xe7\xff\xff' + COLLATION)


def encode(kind, scale, value):
    if value is None:
        return b'\xff' * 8 if kind is str else b'\x00'
    if kind is uuid.UUID:
        return b'\x10' + value.bytes_le
    if kind is bool:
        return b'\x01' + bytes([value])
    if kind is int:
        return b'\x04' + struct.pack('<i', value)
    if kind is datetime.datetime:
        delta = value - EPOCH
        return b'\x08' + struct.pack('<iI', delta.days, round((delta.seconds + delta.microseconds / 1e6) * 300))
    if kind is decimal.Decimal:
        number = int(decimal.Decimal(str(value)).scaleb(scale).to_integral_value())
        return bytes([17, number >= 0]) + abs(number).to_bytes(16, 'little')
    data = str(value).encode('utf-16-le')
    return struct.pack('<Q', len(data)) + (struct.pack('<I', len(data)) + data if data else b'') + b'\x00' * 4


def result_set(names, rows):
    columns = [[row[i] for row in rows] for i in range(len(names))]
    kinds = [column_type(c) for c in columns]
    scales = [column_scale(c) if k is decimal.Decimal else 0 for c, k in zip(columns, kinds)]
    out = b'\x81' + struct.pack('<H', len(names))
    for name, kind, scale in zip(names, kinds, scales):
        out += struct.pack('<IH', 0, 1) + type_info(kind, scale) + b_varchar(name)
    for row in rows:
        out += b'\xd1' + b''.join(encode(k, s, v) for k, s, v in zip(kinds, scales, row))
    return out


def respond(work, inner, final):
    """Runs a call or batch and encodes its results, or its failure as an ERROR token."""
    try:
        results = work()
    except Exception as e:  # the client sees it as a SqlException
        return error(str(e)) + done(final, 0x02, 0, 0)
    out = b''
    for result in results:
        if isinstance(result, int):
            out += done(inner, 0x11, 0xC3, max(result, 0))
        else:
            out += result_set(*result) + done(inner, 0x11, 0xC1, len(result[1]))
    return out + done(final, 0, 0, 0)


# ---- TDS decoding ---------------------------------------------------------

def read_value(data, pos):
    """One RPC parameter value: (value, next position)."""
    kind = data[pos]
    pos += 1
    if kind in (0x24, 0x26, 0x68, 0x6D, 0x6F):
        size = data[pos + 1]
        raw = data[pos + 2:pos + 2 + size]
        pos += 2 + size
        if not size:
            return None, pos
        if kind == 0x24:
            return uuid.UUID(bytes_le=raw), pos
        if kind == 0x26:
            return int.from_bytes(raw, 'little', signed=True), pos
        if kind == 0x68:
            return raw != b'\x00', pos
        if kind == 0x6D:
            return struct.unpack('<d' if size == 8 else '<f', raw)[0], pos
        days, ticks = struct.unpack('<iI', raw)
        return EPOCH + datetime.timedelta(days=days, milliseconds=round(ticks * 10 / 3)), pos
    if kind in (0x6A, 0x6C):
        scale = data[pos + 2]
        size = data[pos + 3]
        raw = data[pos + 4:pos + 4 + size]
        pos += 4 + size
        if not size:
            return None, pos
        magnitude = int.from_bytes(raw[1:], 'little')
        return decimal.Decimal(magnitude if raw[0] else -magnitude).scaleb(-scale), pos
    if kind == 0xE7:
        max_length = struct.unpack_from('<H', data, pos)[0]
        pos += 7
        if max_length != 0xFFFF:
            size = struct.unpack_from('<H', data, pos)[0]
            if size == 0xFFFF:
                return None, pos + 2
            return data[pos + 2:pos + 2 + size].decode('utf-16-le'), pos + 2 + size
        if struct.unpack_from('<Q', data, pos)[0] == 0xFFFFFFFFFFFFFFFF:
            return None, pos + 8
        pos += 8
        text = b''
        while True:
            size = struct.unpack_from('<I', data, pos)[0]
            pos += 4
            if not size:
                return text.decode('utf-16-le'), pos
            text += data[pos:pos + size]
            pos += size
    raise ValueError('parameter type 0x%02X is not supported' % kind)


def read_rpc(data):
    """The procedure's name and its parameters by lower-case name without '@'."""
    pos = struct.unpack_from('<I', data)[0]
    length = struct.unpack_from('<H', data, pos)[0]
    name = data[pos + 2:pos + 2 + 2 * length].decode('utf-16-le')
    pos += 2 + 2 * length + 2
    args = {}
    while pos < len(data) and data[pos] not in (0x80, 0xFF):
        length = data[pos]
        param = data[pos + 1:pos + 1 + 2 * length].decode('utf-16-le')
        value, pos = read_value(data, pos + 1 + 2 * length + 1)
        args[param.lstrip('@').lower()] = value
    return name, args


class Connection(socketserver.BaseRequestHandler):
    def read(self, size):
        data = b''
        while len(data) < size:
            chunk = self.request.recv(size - len(data))
            if not chunk:
                raise EOFError
            data += chunk
        return data

    def receive(self):
        message = b''
        while True:
            kind, status, length = struct.unpack('>BBH4x', self.read(8))
            message += self.read(length - 8)
            if status & 0x01:
                return kind, message

    def send(self, data):
        step, number = 4088, 0
        for start in range(0, max(len(data), 1), step):
            part = data[start:start + step]
            number += 1
            last = start + step >= len(data)
            self.request.sendall(struct.pack('>BBHHBB', 4, 1 if last else 0, len(part) + 8, 0, number % 256, 0) + part)

    def handle(self):
        try:
            while True:
                kind, data = self.receive()
                if kind == 0x12:
                    self.send(prelogin())
                elif kind == 0x10:
                    self.send(login())
                elif kind == 0x03:
                    name, args = read_rpc(data)
                    self.send(respond(lambda: DATABASE.call(name, args), 0xFF, 0xFE))
                elif kind == 0x01:
                    text = data[struct.unpack_from('<I', data)[0]:].decode('utf-16-le')
                    self.send(respond(lambda: DATABASE.run(text, {}), 0xFD, 0xFD))
                else:
                    self.send(done(0xFD, 0x20 if kind == 0x06 else 0, 0, 0))
        except (EOFError, ConnectionError):
            pass


class Server(socketserver.ThreadingTCPServer):
    allow_reuse_address = True
    daemon_threads = True


if __name__ == '__main__':
    parser = argparse.ArgumentParser(description=__doc__.splitlines()[0])
    parser.add_argument('--host', default='127.0.0.1')
    parser.add_argument('--port', type=int, default=14330)
    parser.add_argument('--db', required=True, help='the SQLite data file; a new file gets the schema and seed')
    parser.add_argument('--schema', required=True, help='the T-SQL schema file')
    options = parser.parse_args()
    DATABASE = Database(options.db, options.schema)
    with Server((options.host, options.port), Connection) as server:
        print('SQL Server stand-in on %s:%d, data in %s' % (options.host, options.port, options.db), flush=True)
        server.serve_forever()

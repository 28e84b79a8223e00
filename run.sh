#!/usr/bin/env bash
# GarteDor: build, test and start the site.  Usage: bash run.sh build|test|start
set -euo pipefail
cd "$(dirname "$0")"

SCHEMA=004_GarteDorLayersCore/src/Dev/Layers/GarteDor.Layers.Core/Database/GarteDor.sql
DB_PORT=${DB_PORT:-14330}
PIDS=()

stop() {
    [ ${#PIDS[@]} -eq 0 ] || kill "${PIDS[@]}" 2>/dev/null || true
}
trap stop EXIT

build() {
    dotnet build GarteDor.slnx
}

# start_db FILE: the SQL Server stand-in (stubs/sqlserver) over the SQLite file FILE
start_db() {
    python3 stubs/sqlserver/server.py --port "$DB_PORT" --db "$1" --schema "$SCHEMA" &
    PIDS+=($!)
    wait_port "$DB_PORT"
}

wait_port() {
    for _ in $(seq 100); do
        (exec 3<>"/dev/tcp/127.0.0.1/$1") 2>/dev/null && return 0
        sleep 0.2
    done
    echo "nothing answers on port $1" >&2; return 1
}

case "${1:-}" in
    build) build ;;
    test)
        build
        data=$(mktemp -d)
        trap 'stop; rm -rf "$data"' EXIT
        start_db "$data/test.db"
        dotnet test GarteDor.slnx --no-build
        ;;
    *) echo "usage: bash run.sh build|test|start" >&2; exit 2 ;;
esac

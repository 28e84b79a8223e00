#!/usr/bin/env bash
# GarteDor: build, test and start the site.  Usage: bash run.sh build|test|start
#   build  builds the solution and copies jQuery into the site folder
#   test   builds, starts the site on a new database file and runs the tests
#   start  builds if needed and serves the site until Ctrl-C
set -euo pipefail
cd "$(dirname "$0")"

SITE=$PWD/src/Web
SCHEMA=src/GarteDor.Layers.Core/Database/GarteDor.sql
HTTP_PORT=${HTTP_PORT:-18080}
FASTCGI_PORT=${FASTCGI_PORT:-19000}
# the database stand-in listens where the site's ConnectionString setting points
DB_PORT=$(sed -n 's/.*key="ConnectionString".*Data Source=[^,]*,\([0-9]*\).*/\1/p' "$SITE/web.config")
PIDS=()
RUN=$(mktemp -d)

stop() {
    [ ${#PIDS[@]} -eq 0 ] || kill "${PIDS[@]}" 2>/dev/null || true
    wait 2>/dev/null || true
    rm -rf "$RUN"
}
trap stop EXIT
trap 'exit 130' INT TERM

build() {
    [ -f node_modules/jquery/dist/jquery.min.js ] || npm install --no-audit --no-fund
    mkdir -p "$SITE/Assets/js"
    cp node_modules/jquery/dist/jquery.min.js "$SITE/Assets/js/"
    dotnet build GarteDor.slnx
}

wait_port() {
    for _ in $(seq 300); do
        (exec 3<>"/dev/tcp/127.0.0.1/$1") 2>/dev/null && return 0
        sleep 0.2
    done
    echo "nothing answers on port $1" >&2
    return 1
}

# serve DATAFILE: the SQL Server stand-in (stubs/sqlserver) over DATAFILE,
# fastcgi-mono-server4 on the site folder and nginx in front of it
serve() {
    python3 stubs/sqlserver/server.py --port "$DB_PORT" --db "$1" --schema "$SCHEMA" &
    PIDS+=($!)
    fastcgi-mono-server4 /applications=/:"$SITE" /socket=tcp:127.0.0.1:"$FASTCGI_PORT" &
    PIDS+=($!)
    cat > "$RUN/nginx.conf" <<CONF
daemon off;
pid $RUN/nginx.pid;
events {}
http {
    access_log off;
    client_body_temp_path $RUN;
    fastcgi_temp_path $RUN;
    server {
        listen 127.0.0.1:$HTTP_PORT;
        root $SITE;
        location / {
            include /etc/nginx/fastcgi_params;
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
            fastcgi_param PATH_INFO "";
            fastcgi_pass 127.0.0.1:$FASTCGI_PORT;
        }
    }
}
CONF
    nginx -p "$RUN" -e stderr -c "$RUN/nginx.conf" &
    PIDS+=($!)
    wait_port "$DB_PORT" && wait_port "$FASTCGI_PORT" && wait_port "$HTTP_PORT"
}

case "${1:-}" in
    build) build ;;
    test)
        build
        serve "$RUN/test.db"
        SITE_URL="http://127.0.0.1:$HTTP_PORT" dotnet test GarteDor.slnx --no-build
        ;;
    start)
        [ -f "$SITE/bin/GarteDor.Frame.Modules.dll" ] && [ -f "$SITE/Assets/js/jquery.min.js" ] || build
        mkdir -p data
        serve data/gartedor.db
        echo "GarteDor is served at http://127.0.0.1:$HTTP_PORT/ (Ctrl-C stops it)"
        wait
        ;;
    *) echo "usage: bash run.sh build|test|start" >&2; exit 2 ;;
esac

#!/usr/bin/env bash
# bash run.sh start : installs what is missing, creates the database when absent, builds, and serves
#                     the site at http://127.0.0.1:8080/ in the foreground (Ctrl-C stops it).
# bash run.sh test  : the same on a new, empty database, then runs dotnet test on tests/ and stops
#                     everything it started.
# Run as root (apt-get, PostgreSQL).
set -euo pipefail
cd "$(dirname "$0")"
ROOT=$PWD
RUN=$ROOT/.run
SITE_PORT=8080
FCGI_PORT=9000
STUB_PORT=8090
export MONO_IOMAP=all
PIDS=()

install_missing() {
    local need=""
    command -v mono >/dev/null || need="$need mono-complete"
    command -v fastcgi-mono-server4 >/dev/null || need="$need mono-fastcgi-server4"
    command -v nginx >/dev/null || need="$need nginx-light"
    [ -d /usr/lib/postgresql/15 ] || need="$need postgresql"
    command -v curl >/dev/null || need="$need curl"
    if [ -n "$need" ]; then
        apt-get update -q
        DEBIAN_FRONTEND=noninteractive apt-get install -y -q $need
    fi
    (cd src && npm install --no-audit --no-fund --silent)
}

# $1 = fresh: drop the database first.
database() {
    pg_ctlcluster 15 main start 2>/dev/null || true
    local psql="runuser -u postgres -- psql -q -v ON_ERROR_STOP=1"
    if [ "${1:-}" = fresh ]; then
        $psql -c "DROP DATABASE IF EXISTS regsys"
    fi
    $psql -tAc "SELECT 1 FROM pg_roles WHERE rolname='regsys'" | grep -q 1 \
        || $psql -c "CREATE ROLE regsys LOGIN PASSWORD 'regsys'"
    if ! $psql -tAc "SELECT 1 FROM pg_database WHERE datname='regsys'" | grep -q 1; then
        $psql -c "CREATE DATABASE regsys OWNER regsys"
        PGPASSWORD=regsys psql -q -v ON_ERROR_STOP=1 -h 127.0.0.1 -U regsys -d regsys -f db/schema.sql
    fi
}

build() {
    dotnet build src/RegistrationSystem.csproj -nologo -v q
    dotnet build stubs/Gateway/Gateway.csproj -nologo -v q
}

serve() {
    mkdir -p "$RUN/tmp"
    cat > "$RUN/nginx.conf" <<CONF
daemon off;
pid $RUN/nginx.pid;
error_log $RUN/nginx-error.log;
events {}
http {
    access_log $RUN/nginx-access.log;
    client_body_temp_path $RUN/tmp/body;
    fastcgi_temp_path $RUN/tmp/fastcgi;
    proxy_temp_path $RUN/tmp/proxy;
    uwsgi_temp_path $RUN/tmp/uwsgi;
    scgi_temp_path $RUN/tmp/scgi;
    client_max_body_size 50m;
    server {
        listen 127.0.0.1:$SITE_PORT;
        root $ROOT/src;
        location / {
            fastcgi_pass 127.0.0.1:$FCGI_PORT;
            include /etc/nginx/fastcgi_params;
            fastcgi_param PATH_INFO "";
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
        }
    }
}
CONF
    mono stubs/Gateway/bin/Debug/net48/Gateway.exe $STUB_PORT "$RUN/sms.txt" src/Web.config > "$RUN/gateway.log" 2>&1 &
    PIDS+=($!)
    fastcgi-mono-server4 /applications=/:"$ROOT/src" /socket=tcp:127.0.0.1:$FCGI_PORT > "$RUN/fastcgi.log" 2>&1 &
    PIDS+=($!)
    nginx -c "$RUN/nginx.conf" &
    PIDS+=($!)
    for i in $(seq 1 120); do
        if curl -s -o /dev/null -w '%{http_code}' http://127.0.0.1:$SITE_PORT/Admin/Login.aspx | grep -q 200; then
            echo "site ready at http://127.0.0.1:$SITE_PORT/"
            return 0
        fi
        sleep 1
    done
    echo "site did not start; see $RUN/fastcgi.log" >&2
    return 1
}

stop() {
    for pid in "${PIDS[@]}"; do kill "$pid" 2>/dev/null || true; done
    wait 2>/dev/null || true
}

case "${1:-}" in
    start)
        install_missing; database; build
        trap stop EXIT
        serve
        wait
        ;;
    test)
        install_missing; database fresh; build
        rm -f "$RUN/sms.txt"
        trap stop EXIT
        serve
        dotnet test tests/RegistrationSystem.Tests/RegistrationSystem.Tests.csproj -nologo
        ;;
    *)
        echo "usage: bash run.sh start|test" >&2
        exit 2
        ;;
esac

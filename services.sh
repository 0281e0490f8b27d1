# Sourced by test.sh and start.sh: installs what is missing, builds, and starts on this machine a MariaDB
# of BusMap's own (datadir .run/db, socket only) loaded with src/data/BUS_demo.sql, and the SQL Server
# stand-in (stubs/SqlServer) on 127.0.0.1:1433. stop_services stops what start_services started.
ROOT=$(cd "$(dirname "${BASH_SOURCE[0]}")" && pwd)
RUN=$ROOT/.run

install_missing() {
    local missing=""
    for p in "$@"; do dpkg -s "$p" >/dev/null 2>&1 || missing="$missing $p"; done
    if [ -n "$missing" ]; then
        apt-get update -qq
        DEBIAN_FRONTEND=noninteractive apt-get install -y -qq $missing >/dev/null
    fi
}

wait_for() {
    for i in $(seq 1 60); do eval "$1" >/dev/null 2>&1 && return 0; sleep 0.5; done
    echo "timed out waiting for: $1" >&2; return 1
}

start_services() {
    dotnet build "$ROOT/BusMapProject.csproj" -nologo -v q
    dotnet build "$ROOT/stubs/SqlServer/SqlServer.csproj" -nologo -v q -o "$RUN/sqlserver"
    mkdir -p "$RUN"
    rm -rf "$RUN/db"
    mariadb-install-db --no-defaults --datadir="$RUN/db" --user=root >/dev/null
    mariadbd --no-defaults --datadir="$RUN/db" --socket="$RUN/mysql.sock" --skip-networking --user=root \
        --pid-file="$RUN/mariadb.pid" >"$RUN/mariadb.log" 2>&1 &
    wait_for "mariadb --no-defaults -S '$RUN/mysql.sock' -uroot -e 'SELECT 1'"
    mariadb --no-defaults -S "$RUN/mysql.sock" -uroot < "$ROOT/src/data/BUS_demo.sql"
    mariadb --no-defaults -S "$RUN/mysql.sock" -uroot -e "CREATE USER busmap@localhost IDENTIFIED BY 'busmap';
        GRANT ALL ON BUS_demo.* TO busmap@localhost;"
    BUSMAP_MARIADB="Server=$RUN/mysql.sock;Protocol=Unix;User ID=busmap;Password=busmap;Database=BUS_demo;TreatTinyAsBoolean=false" \
        dotnet "$RUN/sqlserver/SqlServer.dll" >"$RUN/sqlserver.log" 2>&1 &
    echo $! > "$RUN/sqlserver.pid"
    wait_for "bash -c 'echo > /dev/tcp/127.0.0.1/1433'"
}

stop_services() {
    [ -f "$RUN/sqlserver.pid" ] && kill "$(cat "$RUN/sqlserver.pid")" 2>/dev/null
    if [ -f "$RUN/mariadb.pid" ]; then
        local pid=$(cat "$RUN/mariadb.pid")
        kill "$pid" 2>/dev/null
        while kill -0 "$pid" 2>/dev/null; do sleep 0.2; done
    fi
    rm -f "$RUN/sqlserver.pid" "$RUN/mariadb.pid"
    return 0
}

#!/bin/bash
# BusMap's start command: installs what is missing, builds, starts MariaDB and the SQL Server stand-in
# (services.sh), then the site (src/) on fastcgi-mono-server4 behind nginx, all on 127.0.0.1.
# It runs in the foreground; Ctrl-C stops everything it started.
set -e
cd "$(dirname "$0")"
source ./services.sh
install_missing mono-complete mariadb-server mono-fastcgi-server4 nginx-light
trap 'kill $(jobs -p) 2>/dev/null; [ -f "$RUN/nginx.pid" ] && kill "$(cat "$RUN/nginx.pid")"; stop_services' EXIT
start_services
fastcgi-mono-server4 /applications=/:"$ROOT/src/" /socket=tcp:127.0.0.1:9000 >"$RUN/fastcgi.log" 2>&1 &
cat > "$RUN/nginx.conf" <<CONF
pid $RUN/nginx.pid;
error_log $RUN/nginx.log;
events {}
http {
    access_log off;
    server {
        listen 127.0.0.1:8080;
        root $ROOT/src;
        location / {
            include /etc/nginx/fastcgi_params;
            fastcgi_param PATH_INFO "";
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
            fastcgi_pass 127.0.0.1:9000;
        }
    }
}
CONF
nginx -c "$RUN/nginx.conf"
wait_for "bash -c 'echo > /dev/tcp/127.0.0.1/9000'"
echo "BusMap is running:"
echo "  admin: http://127.0.0.1:8080/DefaultA.aspx"
echo "  users: http://127.0.0.1:8080/Default.aspx"
wait

#!/usr/bin/env bash
# Builds the site and serves it through fastcgi-mono-server4 behind nginx, with the update
# service's stand-in (stubs/update) beside it; makes the database from App_Data/schema.sql when missing.
# Usage: ./start.sh [SITE_DIR] [PORT] [UPDATE_PORT]   (defaults: src 8080 8081; NOBUILD=1 skips the build)
set -eu
here=$(cd "$(dirname "$0")" && pwd)
site=$(cd "${1:-$here/src}" && pwd)
port=${2:-8080}
updport=${3:-8081}
run=${RUN_DIR:-/tmp/flashv1-$port}
[ -n "${NOBUILD:-}" ] || dotnet build "$here/src/FlashV1.csproj" -nologo -v q
[ -f "$site/App_Data/flash.mdb" ] || sqlite3 "$site/App_Data/flash.mdb" < "$site/App_Data/schema.sql"
mkdir -p "$run/logs"
export MONO_IOMAP=all
pids=()
trap 'kill "${pids[@]}" 2>/dev/null; nginx -p "$run" -c nginx.conf -s stop 2>/dev/null; wait' EXIT INT TERM
(cd "$site" && exec fastcgi-mono-server4 /applications=/:"$site" /socket=unix:"$run/site.sock" >"$run/logs/site.log" 2>&1) & pids+=($!)
(cd "$here/stubs/update" && exec fastcgi-mono-server4 /applications=/:"$here/stubs/update" /socket=unix:"$run/update.sock" >"$run/logs/update.log" 2>&1) & pids+=($!)
cat > "$run/nginx.conf" <<CONF
user root;
daemon off;
pid $run/nginx.pid;
error_log $run/logs/error.log;
events { worker_connections 256; }
http {
  include /etc/nginx/mime.types;
  access_log off;
  client_max_body_size 20m;
  client_body_temp_path $run/tmp;
  fastcgi_temp_path $run/tmp;
  proxy_temp_path $run/tmp;
  uwsgi_temp_path $run/tmp;
  scgi_temp_path $run/tmp;
  charset utf-8;
  server {
    listen 127.0.0.1:$port;
    root $site;
    location = / { rewrite ^ /Index.aspx last; }
    location ~* \.(html?|shtml|css|js|jpe?g|gif|png|txt)\$ { ssi on; }
    location / { include /etc/nginx/fastcgi_params; fastcgi_param PATH_INFO ""; fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name; fastcgi_pass unix:$run/site.sock; fastcgi_buffering off; }
  }
  server {
    listen 127.0.0.1:$updport;
    root $here/stubs/update;
    location / { include /etc/nginx/fastcgi_params; fastcgi_param PATH_INFO ""; fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name; fastcgi_pass unix:$run/update.sock; }
  }
}
CONF
mkdir -p "$run/tmp"
nginx -p "$run" -c nginx.conf & pids+=($!)
echo "serving $site on http://127.0.0.1:$port/"
wait

#!/usr/bin/env bash
# Starts the site at http://127.0.0.1:$PORT/wireless/: fastcgi-mono-server4 running the web root,
# nginx in front of it. Builds first when needed and makes the database when it is absent.
# Settings: PORT (8080), FASTCGI_PORT (9000), WEB_ROOT (src/), RUN_DIR (.run/, nginx's files).
# Ctrl-C or ending this script stops both servers.
set -euo pipefail
root=$(cd "$(dirname "$0")" && pwd)
web=$(cd "${WEB_ROOT:-$root/src}" && pwd)
run=${RUN_DIR:-$root/.run}
port=${PORT:-8080}
fastcgi=${FASTCGI_PORT:-9000}

dll=$root/src/bin/norvalor.dll
if [ ! -f "$dll" ] || [ -n "$(find "$root/src" "$root/stubs" -path '*/obj' -prune -o -name '*.cs*' -newer "$dll" -print | head -n 1)" ]; then
  dotnet build "$root/src/norvalor.csproj" -nologo -v quiet
fi

db=$web/App_Data/norvalor.db
if [ ! -f "$db" ]; then
  sqlite3 "$db" < "$web/App_Data/schema.sql"
  sqlite3 "$db" < "$root/stubs/sample.sql"
fi
mkdir -p "$web/App_Data/suspend" "$run"
sed -e "s|@RUN@|$run|g" -e "s|@PORT@|$port|g" -e "s|@FASTCGI_PORT@|$fastcgi|g" -e "s|@WEB_ROOT@|$web|g" \
  "$root/nginx.conf" > "$run/nginx.conf"

pids=()
stop() {
  trap - EXIT
  kill "${pids[@]}" 2>/dev/null || true
  wait || true
}
trap 'stop; exit 0' INT TERM
trap stop EXIT
(cd "$web" && exec fastcgi-mono-server4 /applications=/wireless:"$web" /socket=tcp:127.0.0.1:"$fastcgi") &
pids+=($!)
nginx -p "$run" -e "$run/error.log" -c "$run/nginx.conf" &
pids+=($!)
echo "http://127.0.0.1:$port/wireless/Login.aspx"
wait -n

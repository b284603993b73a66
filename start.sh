#!/usr/bin/env bash
# Serves the screen: PostgreSQL with the demo database ixlelin (made when missing), the build in
# src/bin/, mono-fastcgi-server4 and nginx on 127.0.0.1:8080. Ctrl-C stops both.
set -euo pipefail
cd "$(dirname "$0")"
stubs/db.sh ixlelin stubs/framework.sql db/schema.sql stubs/demo.sql
dotnet build src/UID08027A.csproj
fastcgi-mono-server4 /applications=/:"$PWD/src" /socket=tcp:127.0.0.1:9000 &
fastcgi=$!
nginx -p "$PWD" -c stubs/nginx.conf -e stderr &
web=$!
trap 'kill $fastcgi $web 2>/dev/null' EXIT
trap 'exit 0' INT TERM
echo "Open http://127.0.0.1:8080/UID08027A.aspx?ZZLiveBlock=DEMO (Ctrl-C stops)"
wait

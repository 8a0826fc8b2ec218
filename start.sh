#!/usr/bin/env bash
# Serves UID02603D on http://127.0.0.1:8080: PostgreSQL, fastcgi-mono-server4 on the site folder, nginx in front.
# ./start.sh stop stops the servers; run again, it starts them anew on a database made anew.
set -euo pipefail
cd "$(dirname "$0")"
pkill -f fastcgi-mono-server4 || true
[ -f site/nginx.pid ] && nginx -p "$PWD/" -c nginx.conf -s stop 2>/dev/null || true
[ "${1:-}" = stop ] && exit 0
. db/setup.sh mono-fastcgi-server4 nginx-light
dotnet build Ixlelin.csproj -o site/bin
cp web.config site/
nohup fastcgi-mono-server4 /applications=/:"$PWD/site" /socket=tcp:127.0.0.1:9000 > site/fastcgi.log 2>&1 &
nginx -p "$PWD/" -c nginx.conf
echo "Open http://127.0.0.1:8080/UID02603D.aspx?ZZLiveBlock=LB-ADMIN (LB-GUEST: the user without rights)"

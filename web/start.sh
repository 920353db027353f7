#!/usr/bin/env bash
# Serves SystemHealthWebService at http://127.0.0.1:8080/SystemHealthWebService.asmx until stopped:
# builds the assembly into web/bin, then runs fastcgi-mono-server4 on 127.0.0.1:9000 and nginx on
# 127.0.0.1:8080, and ends both when either ends or the script is stopped.
set -euo pipefail
web="$(cd "$(dirname "$0")" && pwd)"

dotnet build "$web/../src" -c Release -o "$web/bin"
mkdir -p "$web/.run"

fastcgi-mono-server4 /applications=/:"$web"/ /socket=tcp:127.0.0.1:9000 &
fastcgi_pid=$!
nginx -p "$web/" -c nginx.conf &
nginx_pid=$!

trap 'kill $fastcgi_pid $nginx_pid 2>/dev/null || true' EXIT
trap 'exit 0' INT TERM
echo "Serving http://127.0.0.1:8080/SystemHealthWebService.asmx (Ctrl+C stops)"
wait -n

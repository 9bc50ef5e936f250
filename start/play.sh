#!/usr/bin/env bash
# The start command: a local web server answers the network clock (any server with a Date header),
# then the game reads typed commands from standard input. See README.md.
set -eu
cd "$(dirname "$0")/.."
port=${HOSPITAL_TIME_PORT:-8765}
python3 -m http.server "$port" --bind 127.0.0.1 --directory start >/dev/null 2>&1 &
server=$!
trap 'kill $server 2>/dev/null' EXIT
sleep 0.5
dotnet build start/Start.csproj -nologo -v q >/dev/null
HOSPITAL_WEB_HOST=${HOSPITAL_WEB_HOST:-http://127.0.0.1:$port} dotnet start/bin/Debug/net10.0/Start.dll

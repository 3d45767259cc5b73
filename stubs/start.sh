#!/usr/bin/env bash
# Starts the program on this machine: the API server stand-in, then the host stand-in (the app on
# the stand-in phone) with SAGIS_URL pointing at the server. Stops the server when the host ends.
set -euo pipefail
cd "$(dirname "$0")/.."
dotnet build stubs/server -v q -nologo >&2
dotnet build stubs/host -v q -nologo >&2
url="${SAGIS_URL:-http://127.0.0.1:5080}"
dotnet stubs/server/bin/Debug/net10.0/evvovel.server.dll --urls "$url" >/dev/null &
server=$!
trap 'kill $server 2>/dev/null' EXIT
port="${url##*:}"
for _ in $(seq 100); do
  (exec 3<>"/dev/tcp/127.0.0.1/$port") 2>/dev/null && break
  sleep 0.1
done
SAGIS_URL="$url" dotnet stubs/host/bin/Debug/net10.0/evvovel.host.dll

#!/usr/bin/env bash
# Starts the SQL Server stand-in (127.0.0.1:${LANRERO_PORT:-14330}, database file ${LANRERO_DB:-$HOME/lanrero.db})
# and the program beside it, under Xvfb when there is no display. The program's standard input is the scanner.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build tests/LANRERO.Tests.csproj -nologo -v quiet > /dev/null
port=${LANRERO_PORT:-14330}
db=${LANRERO_DB:-$HOME/lanrero.db}
mono tests/bin/Debug/net48/SqlServer.exe "$port" "$db" > /dev/null &
server=$!
trap 'kill $server' EXIT
for i in $(seq 100); do (echo > "/dev/tcp/127.0.0.1/$port") 2>/dev/null && break; sleep 0.2; done
export MONO_IOMAP=all
if [ -n "${DISPLAY:-}" ]; then
    mono bin/Debug/net48/LANRERO.exe
else
    xvfb-run -a -s "-screen 0 480x400x24" mono bin/Debug/net48/LANRERO.exe
fi

#!/usr/bin/env bash
# Starts the time-server stand-in and the host program together; extra arguments go to the program
# (a scene name: Menu, the default, or Game). Typed commands are read from standard input.
cd "$(dirname "$0")/.."
export TIME_SERVER_PORT="${TIME_SERVER_PORT:-8089}"
export UNITY_WWW_BASE="${UNITY_WWW_BASE:-http://127.0.0.1:$TIME_SERVER_PORT/}"
export UNITY_PREFS_FILE="${UNITY_PREFS_FILE:-$PWD/PlayerPrefs.prefs}"
python3 stubs/TimeServer/time_server.py &
server=$!
trap 'kill $server 2>/dev/null' EXIT
dotnet run --project example -- "$@"

#!/usr/bin/env bash
# Starts the server stand-in and the game together; type commands into the game (see README).
set -e
cd "$(dirname "$0")"
dotnet build host/host.csproj -v q --nologo > /dev/null
dotnet build stubs/GameServer/GameServer.csproj -v q --nologo > /dev/null
# The server keeps its account in a file beside the game's local files.
export UNITY_PERSISTENT="${UNITY_PERSISTENT:-/tmp/unity-persistent}"
export GAME_SERVER_STATE="${GAME_SERVER_STATE:-$UNITY_PERSISTENT/server-state.json}"
dotnet stubs/GameServer/bin/Debug/net10.0/GameServer.dll "$@" > /tmp/gameserver.log &
server=$!
trap 'kill $server' EXIT
sleep 1
dotnet host/bin/Debug/net10.0/host.dll

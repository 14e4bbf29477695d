#!/usr/bin/env bash
# The start: builds the game, starts the server stand-ins, and plays the game headless,
# reading commands from standard input.
set -euo pipefail
cd "$(dirname "$0")"
grep -q "score.example" /etc/hosts || echo "127.0.0.1 score.example www.news-feed.example" >> /etc/hosts
for p in UnityPlayer ScoreServer; do dotnet build stubs/$p -v q -nologo > /dev/null; done
dotnet stubs/ScoreServer/bin/Debug/net10.0/ScoreServer.dll > /dev/null 2>&1 &
servers="$!"
trap 'kill $servers 2> /dev/null' EXIT
dotnet stubs/UnityPlayer/bin/Debug/net10.0/UnityPlayer.dll

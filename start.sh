#!/usr/bin/env bash
# The start: builds the game, starts the server stand-ins, and plays the game headless,
# reading commands from standard input.
set -euo pipefail
cd "$(dirname "$0")"
grep -q "score.example" /etc/hosts || echo "127.0.0.1 score.example www.news-feed.example" >> /etc/hosts
servers=""
for p in UnityPlayer ScoreServer NewsSite; do dotnet build stubs/$p -v q -nologo > /dev/null; done
for p in ScoreServer NewsSite; do
  dotnet stubs/$p/bin/Debug/net10.0/$p.dll > /dev/null 2>&1 &
  servers="$servers $!"
done
trap 'kill $servers 2> /dev/null' EXIT
for i in $(seq 50); do (exec 3<> /dev/tcp/127.0.0.1/80) 2> /dev/null && break; sleep 0.1; done
dotnet stubs/UnityPlayer/bin/Debug/net10.0/UnityPlayer.dll

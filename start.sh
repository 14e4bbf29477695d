#!/usr/bin/env bash
# The start: builds the game and plays it headless, reading commands from standard input.
set -euo pipefail
cd "$(dirname "$0")"
grep -q "score.example" /etc/hosts || echo "127.0.0.1 score.example www.news-feed.example" >> /etc/hosts
dotnet build stubs/UnityPlayer -v q -nologo > /dev/null
exec dotnet stubs/UnityPlayer/bin/Debug/net10.0/UnityPlayer.dll

#!/usr/bin/env bash
# Starts the program on its database, created and loaded only where it does not exist yet.
set -euo pipefail
cd "$(dirname "$0")"
bash db/preparar.sh galnelin
dotnet build src/Galnelin.Bodega.csproj
export MONO_IOMAP=all
if [ -n "${DISPLAY:-}" ]; then
	mono src/bin/Debug/net48/Galnelin.Bodega.exe
else
	xvfb-run -a -s "-screen 0 1280x1024x24" mono src/bin/Debug/net48/Galnelin.Bodega.exe
fi

#!/usr/bin/env bash
# Builds and runs the tests on a fresh test database.
set -euo pipefail
cd "$(dirname "$0")"
bash db/preparar.sh galnelin_test --nueva
dotnet build Galnelin.Bodega.sln
export MONO_IOMAP=all
xvfb-run -a -s "-screen 0 1280x1024x24" dotnet test tests/Galnelin.Bodega.Tests.csproj --no-build

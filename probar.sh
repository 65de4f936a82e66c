#!/usr/bin/env bash
# Builds and runs the tests on a fresh test database (galnelin_test, or the one GALNELIN_BD_PRUEBAS names).
set -euo pipefail
cd "$(dirname "$0")"
base="${GALNELIN_BD_PRUEBAS:-galnelin_test}"
bash db/preparar.sh "$base" --nueva
dotnet build Galnelin.Bodega.sln
sed -i "s/Database=[a-z_0-9]*;/Database=$base;/" tests/bin/Debug/net48/Galnelin.Bodega.Tests.dll.config
export MONO_IOMAP=all
xvfb-run -a -s "-screen 0 1280x1024x24" dotnet test tests/Galnelin.Bodega.Tests.csproj --no-build "$@"

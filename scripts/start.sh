#!/usr/bin/env bash
# Builds and starts the program.
set -e
cd "$(dirname "$0")/.."
. scripts/env.sh
dotnet build src/NSFConverter.csproj
exec mono src/bin/Debug/net48/NSFConverter.exe

#!/usr/bin/env bash
# Runs the host's part, example/GeometryHost, under mono (building it first when needed):
#   ./start.sh <folder> <name> [command]      headless: xvfb-run -a ./start.sh ...
set -euo pipefail
root="$(cd "$(dirname "$0")" && pwd)"
exe="$root/example/GeometryHost/bin/Debug/net48/GeometryHost.exe"
if [ ! -f "$exe" ] || [ -n "$(find "$root/src" "$root/stubs" "$root/example" -newer "$exe" \( -name '*.cs' -o -name '*.csproj' \) | head -1)" ]; then
    dotnet build "$root/example/GeometryHost/GeometryHost.csproj" -nologo -v q >&2
fi
MONO_IOMAP=all exec mono "$exe" "$@"

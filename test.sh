#!/usr/bin/env bash
# Builds the solution and runs the xunit tests under mono (inside Xvfb for the WinForms parts).
set -euo pipefail
cd "$(dirname "$0")"
dotnet build Geometry.sln -nologo -v q
export MONO_IOMAP=all
runner="$HOME/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
log=$(mktemp)
set +e
xvfb-run -a mono "$runner" tests/Geometry.Tests/bin/Debug/net48/Geometry.Tests.dll -noshadow -parallel none "$@" | tee "$log"
status=${PIPESTATUS[0]}
# plain closing line: N passed, N failed
sed -n 's/.*Total: \([0-9]*\), Errors: \([0-9]*\), Failed: \([0-9]*\), Skipped: \([0-9]*\).*/\1 \2 \3 \4/p' "$log" |
    awk '{ print $1 - $2 - $3 - $4 " passed, " $2 + $3 " failed, " $4 " skipped" }'
rm -f "$log"
exit "$status"

#!/usr/bin/env bash
# Builds the solution and runs the xunit tests under mono (inside Xvfb for the WinForms parts).
set -euo pipefail
cd "$(dirname "$0")"
dotnet build Geometry.sln -nologo -v q
export MONO_IOMAP=all
runner="$HOME/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
xvfb-run -a mono "$runner" tests/Geometry.Tests/bin/Debug/net48/Geometry.Tests.dll -noshadow -parallel none "$@"

#!/usr/bin/env bash
# Builds everything and runs the tests under Mono, in Xvfb where there is no display.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build tests/PELDEBEX.Tests.csproj -c Release -nologo -v q
out=tests/bin/Release/net48
run=(mono "$out/runner/xunit.console.exe" "$out/PELDEBEX.Tests.dll" "$@")
if [ -n "${DISPLAY:-}" ]; then "${run[@]}"; else xvfb-run -a "${run[@]}"; fi

#!/usr/bin/env bash
# Builds the program, the module stand-in and the tests, runs the tests under mono and Xvfb, and
# prints "N passed, N failed".
set -euo pipefail
cd "$(dirname "$0")/.."
dotnet build tests/WF2KUtility.Tests -nologo -v q
packages=$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')
out=$(mktemp)
display=$(mktemp)
# Xvfb picks a free display itself and writes its number once it takes connections.
Xvfb -displayfd 3 -nolisten tcp 3>"$display" &
xvfb=$!
trap 'kill $xvfb || true; rm -f "$out" "$display"' EXIT
for _ in $(seq 100); do [ -s "$display" ] && break; sleep 0.1; done
export DISPLAY=:$(head -n 1 "$display")
status=0
mono "$packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" \
    tests/WF2KUtility.Tests/bin/Debug/net48/WF2KUtility.Tests.dll -parallel none | tee "$out" || status=$?
summary=$(grep -o 'Total: [0-9]*, Errors: [0-9]*, Failed: [0-9]*, Skipped: [0-9]*' "$out" | tail -n 1 | tr -dc '0-9 ' || true)
read -r total errors failed skipped <<< "${summary:-1 1 0 0}"
echo "$((total - errors - failed - skipped)) passed, $((errors + failed)) failed"
exit $status

#!/usr/bin/env bash
# Builds the program, the module stand-in and the tests, runs the tests under mono and Xvfb, and
# prints "N passed, N failed".
set -euo pipefail
cd "$(dirname "$0")/.."
dotnet build tests/WF2KUtility.Tests -nologo -v q
packages=$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')
out=$(mktemp)
status=0
xvfb-run -a mono "$packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" \
    tests/WF2KUtility.Tests/bin/Debug/net48/WF2KUtility.Tests.dll -parallel none | tee "$out" || status=$?
summary=$(grep -o 'Total: [0-9]*, Errors: [0-9]*, Failed: [0-9]*, Skipped: [0-9]*' "$out" | tail -n 1 | tr -dc '0-9 ' || true)
read -r total errors failed skipped <<< "${summary:-1 1 0 0}"
echo "$((total - errors - failed - skipped)) passed, $((errors + failed)) failed"
rm -f "$out"
exit $status

#!/usr/bin/env bash
# Builds everything (assemblies, native stand-ins, tests) and runs all tests under Mono and Xvfb.
# Ends with the line "N passed, N failed".
set -uo pipefail
root=$(cd "$(dirname "$0")" && pwd)
cd "$root"
. "$root/env.sh"
dotnet build Welnetix.sln -nologo -v q || exit 1
runner=$(ls -d ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe)
log=$(mktemp)
# A fresh home: Mono keeps the file dialogs' last folder there (~/.mono), which may since be gone.
HOME=$(mktemp -d) xvfb-run -a mono "$runner" "$OUT/Welnetix.Tests.dll" -noshadow -parallel none 2>&1 | tee "$log"
rc=${PIPESTATUS[0]}
line=$(grep -E "Total: [0-9]+, Errors: [0-9]+, Failed: [0-9]+" "$log" | tail -1)
total=$(sed -E 's/.*Total: ([0-9]+).*/\1/' <<<"$line"); failed=$(sed -E 's/.*Failed: ([0-9]+).*/\1/' <<<"$line")
skipped=$(sed -E 's/.*Skipped: ([0-9]+).*/\1/' <<<"$line")
[ -n "$line" ] || { echo "0 passed, 1 failed"; exit 1; }
echo "$((total - failed - skipped)) passed, $failed failed"
exit $rc

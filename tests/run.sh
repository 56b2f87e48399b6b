#!/bin/sh
# Builds the program with Mono's xbuild, builds the NUnit tests, and runs them under Mono.
set -e
cd "$(dirname "$0")/.."
xbuild /nologo /verbosity:minimal renvinix.csproj
dotnet build tests/Tests.csproj --nologo -v q
rc=0
mono "${NUGET_PACKAGES:-$HOME/.nuget/packages}/nunit.consolerunner/3.22.0/tools/nunit3-console.exe" \
	tests/bin/Tests.dll --inprocess --noresult > tests/bin/result.txt || rc=$?
cat tests/bin/result.txt
# The closing line that CI reads: "N passed, N failed".
sed -n 's/.*Test Count: [0-9]*, Passed: \([0-9]*\), Failed: \([0-9]*\),.*/\1 passed, \2 failed/p' tests/bin/result.txt
exit $rc

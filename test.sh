#!/usr/bin/env bash
# Builds both programs, the stand-ins and the tests, then runs the xunit tests under Mono on a
# virtual X display with a window manager (forms get their Activated event from it). Prints
# "N passed, N failed" last.
set -uo pipefail
cd "$(dirname "$0")"
export MONO_IOMAP=all PATH="$PWD/stubs/bin:$PATH"
dotnet build tests/CYBETIA.Tests.csproj -nologo -v:q || exit 1
runner=$(ls ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe)
xvfb-run -a -s "-screen 0 1280x900x24" sh -c "openbox & mono '$runner' tests/bin/Debug/net48/CYBETIA.Tests.dll" | tee /tmp/cybetia-tests.log
status=${PIPESTATUS[0]}
grep -o "Total: [0-9]*, Errors: [0-9]*, Failed: [0-9]*" /tmp/cybetia-tests.log | tail -1 | awk -F'[:,] *' '{print ($2-$4-$6) " passed, " ($4+$6) " failed"}'
exit $status

#!/usr/bin/env bash
# Builds Marathon and its tests, then runs every test under Mono in a virtual display.
set -euo pipefail
root=$(cd "$(dirname "$0")/.." && pwd)
dotnet build "$root/tests/Marathon.Tests/Marathon.Tests.csproj" -nologo -v q
# The device's \Windows folder with its sounds (stand-in in stubs/Windows).
[ -e /Windows ] || ln -s "$root/stubs/Windows" /Windows
cd "$root/001_MarathonMobile/bin/Debug"
runner=$HOME/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe
# Each run is a first start on a new phone: its own settings folder and registry (the trial's).
export HOME=$(mktemp -d)
export XDG_CONFIG_HOME=$HOME/.config MONO_IOMAP=all
export ALSA_CONFIG_PATH=/usr/share/alsa/alsa.conf:$root/stubs/alsa.conf
set +e
timeout 2400 xvfb-run -a -s "-screen 0 800x700x24" mono "$runner" \
  Marathon.Tests.dll -noshadow -noappdomain -parallel none "$@" | tee /tmp/marathon-tests.log
status=${PIPESTATUS[0]}
set -e
summary=$(grep -E "Total: [0-9]+, Errors: [0-9]+, Failed: [0-9]+" /tmp/marathon-tests.log | tail -1)
total=$(sed -E 's/.*Total: ([0-9]+).*/\1/' <<<"$summary")
failed=$(sed -E 's/.*Failed: ([0-9]+).*/\1/' <<<"$summary")
errors=$(sed -E 's/.*Errors: ([0-9]+).*/\1/' <<<"$summary")
echo "$((total - failed)) passed, $((failed + errors)) failed"
exit "$status"

#!/usr/bin/env bash
# Builds every project and runs every test under Mono (with an Xvfb display for the tests that open windows).
# Usage: bash test.sh
set -eu
cd "$(dirname "$0")"
dotnet build Toutatis.sln -nologo -v quiet -clp:NoSummary
export MONO_IOMAP=all
export ALSA_CONFIG_PATH=/usr/share/alsa/alsa.conf:$PWD/stubs/alsa/asound.conf  # the sound device stand-in
export MONO_REGISTRY_PATH=$(mktemp -d)  # the instrument's registry (device name) for this run alone, not the machine's shared by every run
if [ -z "${DISPLAY:-}" ]; then
  export DISPLAY=:99
  if ! xdpyinfo -display :99 >/dev/null 2>&1; then
    (Xvfb :99 -screen 0 800x600x24 >/dev/null 2>&1 &)
    for _ in $(seq 50); do xdpyinfo -display :99 >/dev/null 2>&1 && break; sleep 0.2; done
  fi
fi
runner=~/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe
status=0; passed=0; failed=0
for dll in tests/*/bin/Debug/net48/*.Tests.dll; do
  out=$(timeout 900 mono "$runner" "$dll" -noappdomain -parallel none 2>&1) || status=1
  echo "$out"
  read -r total errors fails < <(echo "$out" | sed -n 's/.*Total: \([0-9]*\), Errors: \([0-9]*\), Failed: \([0-9]*\).*/\1 \2 \3/p' | tail -1) || failed=$((failed + 1))  # no summary: the run died
  passed=$((passed + ${total:-0} - ${errors:-0} - ${fails:-0})); failed=$((failed + ${errors:-0} + ${fails:-0}))
done
echo "$passed passed, $failed failed"
exit $status

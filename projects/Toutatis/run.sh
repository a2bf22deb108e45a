#!/usr/bin/env bash
# Starts the instrument program off the device with its balance: in its program folder (as README's start), with
# the balance port (COM5) answered by the final test's balance peer (projects/EmbeddedFinalTest/run.sh balance: a
# stable weight line "G +  100.000 g" twice a second; it takes in what the remote debugger's graph port, bound to COM5
# too, writes during analyses) on a socat pseudo-terminal linked under that port name, and the serial-line stand-in
# preloaded into Mono. Needs DISPLAY (e.g. Xvfb :99); the other settings come from the
# environment as in README (TOUTATIS_PCLINK_PORT, COREDLL_KEYS_DOWN, ...).
set -u
peer=$(cd "$(dirname "$0")/../EmbeddedFinalTest" && pwd)/run.sh
cd "$(dirname "$0")/bin/Debug/net48"
rm -f COM5  # a link an earlier run left would name another terminal
socat pty,link=COM5,raw,echo=0 EXEC:"bash $peer balance" &
trap 'kill $(jobs -p) 2>/dev/null; rm -f COM5' EXIT
sleep 1
ALSA_CONFIG_PATH=/usr/share/alsa/alsa.conf:$(cd ../../../../../stubs/alsa && pwd)/asound.conf \
  LD_PRELOAD=$PWD/libptyserial.so MONO_IOMAP=all mono Toutatis.exe

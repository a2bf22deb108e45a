#!/usr/bin/env bash
# Starts EmbeddedFinalTest off the device as a user would: in its program folder (where \IFLASH\Toutatis and
# "Hard Disk" resolve), with its serial devices answered by peers on socat pseudo-terminals linked under the port
# names the program opens (Mono opens a port name as a path), and the serial-line stand-in preloaded into Mono.
#   bash run.sh            build output: bin/Debug/net48 beside this script; needs DISPLAY (e.g. Xvfb :99)
#   bash run.sh balance    the balance peer (COM0): a stable weight line "G +  100.000 g" twice a second, whatever
#                          it is sent; it takes in all it is sent at once, and a line of digits alone (the program's
#                          echo of each delivery, in mL) is added as water, 0.997 g/mL
#   bash run.sh sampler    the sample changer peer (COM5), ID 2: N -> "2s"; 2S -> "2S*" while moving, else "2S00P"
#                          (top) or "2S00D" (bottom); 2P / 2D / 2Lnnnn are echoed, a move takes about a second
set -u
case "${1:-}" in
balance)
    weight=100000 due=${EPOCHREALTIME//[^0-9]/} begun=  # mg; when the next weight line is due (µs); a line's start
    while :; do
        # Takes in all that comes until the weight line is due; a line of digits alone is a delivery's echo.
        while wait=$((due - ${EPOCHREALTIME//[^0-9]/})); [ "$wait" -gt 0 ]; do
            printf -v wait '%d.%06d' $((wait / 1000000)) $((wait % 1000000))
            IFS= read -r -t "$wait" line
            case $? in
            0) line=$begun${line%$'\r'} begun=
               [[ $line =~ ^[0-9]+$ ]] && weight=$((weight + 10#$line * 997)) ;;
            1) exit ;;
            *) begun+=$line ;;
            esac
        done
        # A line that no one takes in (the terminal full while the port is closed or unread) is lost, as on a serial line.
        timeout 0.1 printf 'G + %4d.%03d g\r\n' $((weight / 1000)) $((weight % 1000))
        due=$((due + 500000))
    done ;;
sampler)
    position=P; target=P; arrival=0
    while IFS= read -r -d $'\r' command; do
        command=${command//$'\n'/}
        now=$(date +%s%N)
        case "$command" in
            N) printf '2s\r' ;;
            2S) if [ "$now" -lt "$arrival" ]; then printf '2S*\r'; else position=$target; printf '2S00%s\r' "$position"; fi ;;
            2P|2D) target=${command:1:1}; arrival=$((now + 1000000000)); printf '%s\r' "$command" ;;
            2L*) printf '%s\r' "$command" ;;
            *) printf '?\r' ;;
        esac
    done ;;
*)
    script=$(cd "$(dirname "$0")" && pwd)/run.sh
    cd "$(dirname "$script")/bin/Debug/net48"
    socat pty,link=COM0,raw,echo=0 EXEC:"bash $script balance" &
    socat pty,link=COM5,raw,echo=0 EXEC:"bash $script sampler" &
    trap 'kill $(jobs -p) 2>/dev/null' EXIT
    sleep 1
    LD_PRELOAD=$PWD/libptyserial.so MONO_IOMAP=all mono EmbeddedFinalTest.exe ;;
esac

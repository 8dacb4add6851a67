#!/bin/bash
# Starts RobowiiL from its output folder with the stand-ins for its devices (see README.md): the
# Wii remote reads the reports that WIIMOTE_INPUT names; the predator and the prey NXT bricks
# (NxtBrick.exe) sit behind the pseudo-terminals COM12 and COM32, each started as hit when its
# argument is "hit"; ptymodem.so is preloaded so that Mono's SerialPort opens those terminals.
# Usage, after `dotnet build`: WIIMOTE_INPUT=reports.txt stubs/start.sh [hit|miss] [hit|miss]
set -e
root=$(cd "$(dirname "$0")/.." && pwd)
gcc -shared -fPIC -o "$root/stubs/ptymodem.so" "$root/stubs/ptymodem.c" -ldl
brick="mono $root/stubs/NxtBrick/bin/Debug/net48/NxtBrick.exe"
cd "$root/src/bin/Debug/net48"
socat pty,link=COM12,raw,echo=0 EXEC:"$brick predator ${1:-miss}" &
socat pty,link=COM32,raw,echo=0 EXEC:"$brick prey ${2:-miss}" &
trap 'kill $(jobs -p) 2>/dev/null' EXIT
while [ ! -e COM12 ] || [ ! -e COM32 ]; do sleep 0.1; done
LD_PRELOAD="$root/stubs/ptymodem.so" mono RobowiiL.exe

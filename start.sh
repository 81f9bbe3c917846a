#!/bin/sh
# Builds the updater and starts it on this desktop with the serial console stand-in (stubs/)
# on COM3. What the console receives lands in src/bin/Debug/net48/console.txt.
set -e
cd "$(dirname "$0")"
dotnet build src
mkdir -p stubs/bin
gcc -shared -fPIC -O2 -o stubs/bin/modemlines.so stubs/modemlines.c -ldl
cd src/bin/Debug/net48
../../../../stubs/console.sh COM3 console.txt &
trap "kill $!" EXIT
sleep 1
LD_PRELOAD=../../../../stubs/bin/modemlines.so mono SerialConsoleUpdater.exe

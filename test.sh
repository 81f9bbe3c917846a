#!/bin/sh
# Builds the updater and its tests and runs the tests under Mono, with the modem-line library
# of the serial console stand-in (stubs/) preloaded. With no DISPLAY set, it runs them on
# Xvfb with openbox, since the updater reads Form1.ActiveForm.
set -e
cd "$(dirname "$0")"
mkdir -p stubs/bin
gcc -shared -fPIC -O2 -o stubs/bin/modemlines.so stubs/modemlines.c -ldl
run='LD_PRELOAD="$PWD/stubs/bin/modemlines.so" dotnet test tests'
if [ -n "$DISPLAY" ]; then
    sh -c "$run"
else
    xvfb-run -a -s "-screen 0 1024x768x24" sh -c "openbox & sleep 1; $run"
fi

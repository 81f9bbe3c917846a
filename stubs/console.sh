#!/bin/sh
# Stand-in for the serial console, which is a device: the console's end of the cable.
# socat makes a pseudo-terminal linked at PORT in the working directory (Mono opens a port
# name such as COM3 as a path relative to it) and writes every byte that arrives to RECORD.
# It keeps running when the program closes the port, so one start serves several updates.
# Usage: stubs/console.sh [PORT [RECORD]]   (defaults: COM3 console.txt)
exec socat -u PTY,link="${1:-COM3}",rawer,ignoreeof OPEN:"${2:-console.txt}",creat,trunc

#!/bin/sh
# Run as root: puts stubs/cmd.exe, the stand-in for Windows' cmd.exe, where Mono looks for C:\WINDOWS\system32\cmd.exe.
# Run (no shell execute) finds the literal name on PATH and runs it with slashes for backslashes, through the C: link;
# RunAs (shell execute) strips the drive letter and runs /WINDOWS/system32/cmd.exe.
set -e
install -D -m 755 "$(dirname "$0")/cmd.exe" /WINDOWS/system32/cmd.exe
ln -sf /WINDOWS/system32/cmd.exe '/usr/local/bin/C:\WINDOWS\system32\cmd.exe'
ln -sfn / '/usr/local/bin/C:'

#!/bin/sh
# Starts the updater with every stand-in: builds it, serves stubs/firmware on 127.0.0.1:8765 with the
# firmware-server stand-in, points FW_REMOTE_URL and FW_RESET_REMOTE_URL at it, and runs the program
# with mono in run/, which holds the flasher stand-in and pnp_devices.txt listing the headset at the
# firmware version given (10090 when none is). The server stops when the program ends.
set -e
repo=$(cd "$(dirname "$0")/.." && pwd)
dotnet build "$repo/src" -c Release -nologo -v q -clp:ErrorsOnly
mkdir -p "$repo/run"
cp "$repo/stubs/upgrade.bat" "$repo/run/"
printf 'USB\\VID_0A12&PID_4007\\%s\n' "${1:-10090}" > "$repo/run/pnp_devices.txt"
python3 "$repo/stubs/firmware_server.py" 8765 &
server=$!
trap 'kill $server' EXIT
export FW_REMOTE_URL=http://127.0.0.1:8765/panda_firmware
export FW_RESET_REMOTE_URL=http://127.0.0.1:8765/headphones/panda/d0/DORRENIA_Panda_v1.0.0.90.bin
cd "$repo/run"
mono "$repo/src/bin/Release/net48/Dorrenia.exe"

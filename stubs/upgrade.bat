#!/bin/sh
# Stand-in for upgrade.bat, the headset maker's flasher, which no machine here has (MainForm starts
# it from the working directory; Mono runs it as a shell script). It reads the answer MainForm
# writes first, then, while pnp_devices.txt lists a PID_4007 device, goes through DORRENIA_Panda.bin
# in steps printing "N% completed" and then "upgradebin succeeded"; once the device is gone it says
# that the device is not responding. It ends as a batch file ending in pause does.
read answer

finish() {
  echo pause
  printf 'Press any key to continue . . . '
  read key
  exit 0
}

if [ ! -f DORRENIA_Panda.bin ]; then
  echo "DORRENIA_Panda.bin not found"
  finish
fi
size=$(wc -c < DORRENIA_Panda.bin)
chunk=$(( (size + 24) / 25 ))
done_bytes=0
while [ "$done_bytes" -lt "$size" ]; do
  if ! grep -q 'PID_4007' pnp_devices.txt 2>/dev/null; then
    echo "Error running upgradebin command: Device is not responding (reset the device and retry)"
    finish
  fi
  sleep 0.3
  done_bytes=$(( done_bytes + $(tail -c +$((done_bytes + 1)) DORRENIA_Panda.bin | head -c "$chunk" | wc -c) ))
  echo "$(( done_bytes * 100 / size ))% completed"
done
sleep 2
echo "upgradebin succeeded"
finish

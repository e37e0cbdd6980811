#!/bin/bash
# Starts the stand-in farm agent and PDB servers (stubs/StandInServers, data in stubs/FarmData.json),
# the web application under mono-fastcgi-server4 (FastCGI on 127.0.0.1:9000) and nginx in front of
# it on 127.0.0.1:8080. Build first with the README's command. Logs: /tmp/pritatia-*.log.
set -euo pipefail
cd "$(dirname "$0")"
nohup mono stubs/StandInServers/bin/Debug/net48/StandInServers.exe > /tmp/pritatia-standin.log 2>&1 &
nohup fastcgi-mono-server4 --applications=/:"$PWD/PritaTia" --socket=tcp:127.0.0.1:9000 > /tmp/pritatia-fastcgi.log 2>&1 &
nginx -p "$PWD/PritaTia/" -c nginx.conf
for attempt in $(seq 1 30); do
    grep -q ready /tmp/pritatia-standin.log && break
    sleep 1
done
grep -q ready /tmp/pritatia-standin.log || { echo "The stand-in servers did not start: see /tmp/pritatia-standin.log"; exit 1; }
echo "PritaTia is served on http://127.0.0.1:8080/"

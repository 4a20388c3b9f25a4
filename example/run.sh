#!/usr/bin/env bash
# Starts the service stand-in and the example together: bash example/run.sh [outlook-version] [port]
# Under the current display where there is one, else under Xvfb.
set -e
cd "$(dirname "$0")/.."
version=${1:-16.0}
port=${2:-8765}
dotnet build stubs/Service/Service.csproj -nologo -v q
dotnet build example/Example.csproj -nologo -v q
mono stubs/Service/bin/Debug/net48/SmsService.exe "$port" &
service=$!
trap 'kill $service' EXIT
sleep 1
run="mono example/bin/Debug/net48/Example.exe $version http://127.0.0.1:$port/service/"
if [ -n "${DISPLAY:-}" ]; then $run; else xvfb-run -a $run; fi

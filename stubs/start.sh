#!/bin/bash
# Builds the add-in, the Word window stand-in and the server stand-in, starts the server in the
# background as the add-in's HTTP proxy, and opens the sample (or the document named) in the Word
# window stand-in, as Word would load the add-in. The server stops with the window.
# Without a display: xvfb-run -a stubs/start.sh
set -e
cd "$(dirname "$0")/.."
dotnet build stubs/WordHost/WordHost.csproj -nologo -v q
dotnet build stubs/CpServer/CpServer.csproj -nologo -v q
export MONO_IOMAP=all
port=${CP_PORT:-8765}
mono stubs/CpServer/bin/Debug/net48/CpServer.exe "$port" stubs/CpServer/data &
trap "kill $!" EXIT
http_proxy=http://127.0.0.1:$port mono stubs/WordHost/bin/Debug/net48/WordHost.exe "${1:-stubs/WordHost/sample.txt}"

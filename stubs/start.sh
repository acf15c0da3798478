#!/bin/bash
# Builds the add-in and the Word window stand-in, and starts it on the sample (or on the document
# named), as Word would load the add-in. Without a display: xvfb-run -a stubs/start.sh
set -e
cd "$(dirname "$0")/.."
dotnet build stubs/WordHost/WordHost.csproj -nologo -v q
export MONO_IOMAP=all
mono stubs/WordHost/bin/Debug/net48/WordHost.exe "${1:-stubs/WordHost/sample.txt}"

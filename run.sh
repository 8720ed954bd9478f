#!/usr/bin/env bash
# Starts YTDFiller under Mono on the current DISPLAY. Before it, this puts SunJ's station list
# (CountryData.cty) in place, makes AutoACJ's folder and starts the stand-in for the JMA hourly
# pages (stubs/jma), which YTDFiller reaches through http_proxy; the stand-in stops with YTDFiller.
#   JMA_OBSERVATIONS  observations file that the stand-in serves (default: its sample data)
#   JMA_PORT          loopback port of the stand-in (default 8931)
set -e
cd "$(dirname "$0")"
dotnet build -v q -nologo 002_YTDFiller/YTDFiller.csproj
dotnet build -v q -nologo stubs/jma/JmaStub.csproj

appdata="${XDG_CONFIG_HOME:-$HOME/.config}"
mkdir -p "$appdata/BrivoVia Lab/SunJ" "$appdata/Brivovia Lab/AutoACJ"
[ -f "$appdata/BrivoVia Lab/SunJ/CountryData.cty" ] || cp 002_YTDFiller/CountryData.cty "$appdata/BrivoVia Lab/SunJ/"

port="${JMA_PORT:-8931}"
mono stubs/jma/bin/Debug/net48/JmaStub.exe "$port" "${JMA_OBSERVATIONS:-stubs/jma/observations-sample.csv}" &
stub=$!
trap 'kill $stub 2>/dev/null' EXIT
MONO_IOMAP=all http_proxy="http://127.0.0.1:$port" mono 002_YTDFiller/bin/Debug/net48/YTDFiller.exe

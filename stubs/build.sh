#!/bin/sh
# Builds the native stand-ins into stubs/bin/ (git-ignored). The 003, 005 and 009 projects copy
# them next to their assemblies, where their .dll.config dllmaps find them.
set -e
cd "$(dirname "$0")"
mkdir -p bin
gcc -shared -fPIC -O2 -Wall -o bin/libkernel32shim.so kernel32_shim.c -ldl
gcc -shared -fPIC -O2 -Wall -o bin/libijplm.so ijplm_alm.c
gcc -shared -fPIC -O2 -Wall -o bin/libappanalyze4e.so appanalyze4e.c -lpthread
gcc -shared -fPIC -O2 -Wall -o bin/libcnwidss.so cnwidss.c -ldl

#!/bin/sh
# Test program (browser, installer, helper of the test world): writes its arguments, one a line,
# to <state folder>/record.log.
printf '%s\n' "$@" > "$SELNEVEL_STUB_STATE/record.log"

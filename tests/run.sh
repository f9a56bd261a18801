#!/usr/bin/env bash
# Builds wc24encrypt, then runs the built program as a user would and checks what it does.
cd "$(dirname "$0")/.." || exit 1
dotnet build -nologo -v q || exit 1
app="$PWD/bin/Debug/net10.0/wc24encrypt"
pass=0; fail=0
check() { if eval "$2"; then pass=$((pass + 1)); else fail=$((fail + 1)); echo "FAIL: $1"; fi; }

out=$("$app"); rc=$?
check "no arguments: usage line, exit 1" '[ $rc = 1 ] && grep -q "^Usage: wc24encrypt " <<<"$out"'

echo "$pass passed, $fail failed"
[ "$fail" = 0 ]
